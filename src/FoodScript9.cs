/*
 * Lets the player drag one food item with the mouse or the first touch and drop it on another slot
 * to swap places. Pressing on the item's collider claims the shared foodTouch flag, so only one
 * item is dragged at a time. While dragging, trigger events with slot markers set up a pending
 * swap: the item in the hovered slot starts lerping toward the dragged item's slot, and both
 * scripts store their target slot in moveTo. Leaving that slot, or hovering another, undoes the
 * swap, and on release GlobalScript9.swapFood commits every pending move and checks the rack.
 */
using UnityEngine;

public class FoodScript9 : MonoBehaviour {

	public int colliderPointId;
	public int moveTo;
	public Renderer renderer;
	public Collider2D collider;

	bool touched;
	/// <summary>
	/// Restored on release; while the item is dragged it is drawn at sorting order 999, above the
	/// others.
	/// </summary>
	int originalSortingOrder;

	/// <summary>
	/// The slot marker whose swap is currently pending, or null when no swap is pending.
	/// </summary>
	GameObject collideWith;

	private GlobalScript9 globalScript;

	// Use this for initialization
	void Start () {
		touched = false;
		collideWith = null;

		originalSortingOrder = renderer.sortingOrder;

		globalScript = GameObject.Find ("GlobalScript").GetComponent<GlobalScript9> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.paused || GameManager.end || GameManager.tutorial || !GameManager.instructionShown) {
			return;
		}

		// A drag starts only when no other item holds foodTouch, so two items never follow the
		// pointer together.
		if (!touched && !globalScript.foodTouch) {
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) {
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				Vector2 pos = new Vector2(mousePos.x, mousePos.y);
				
				// The drag starts only if the collider found under the pointer is this item's own
				// collider.
				if (collider == Physics2D.OverlapPoint(pos)) {
					touched = true;
					globalScript.foodTouch = true;
					renderer.sortingOrder = 999;

					if(KitchenSaga.SOUND_ON == 1){
						globalScript.dragdrop.Play();
					}
				}
			}
		} else if (touched) {
			if (Input.GetMouseButton(0)) {
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				transform.position = mousePos;

				// ScreenToWorldPoint keeps the camera's z, so z is flattened to 0.
				Vector3 transformPos = transform.position;
				transformPos.z = 0.0f;
				transform.position = transformPos;
			} else if (Input.GetMouseButtonUp(0)) {
				// swapFood commits pending moves first, so the StartPosition read next is the new
				// slot when a swap was pending and the old slot otherwise.
				globalScript.swapFood();
				// The item's GameObject name is its food id, so index - 1 addresses its own entry
				// in food.
				int index = int.Parse(gameObject.name);
				globalScript.food[index - 1].Obj.transform.position = globalScript.food[index - 1].StartPosition;
				renderer.sortingOrder = originalSortingOrder;
				touched = false;
				globalScript.foodTouch = false;
				collideWith = null;
			}
		}
		
		//If touchcount is more than 0
		if(Input.touchCount > 0)
		{
			// The same logic as the mouse, using the first touch: Moved drags the item, and Ended
			// or Canceled drops it.
			if (!touched && !globalScript.foodTouch) {
				if(Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved){
					Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					
					Vector2 pos = new Vector2(mousePos.x, mousePos.y);
					
					if (collider == Physics2D.OverlapPoint(pos)) {
						touched = true;
						globalScript.foodTouch = true;
						renderer.sortingOrder = 999;

						if(KitchenSaga.SOUND_ON == 1){
							globalScript.dragdrop.Play();
						}
					}
				}
			} else if (touched) {
				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					transform.position = mousePos;

					Vector3 transformPos = transform.position;
					transformPos.z = 0.0f;
					transform.position = transformPos;
				} else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled){
					globalScript.swapFood();
					int index = int.Parse(gameObject.name);
					globalScript.food[index - 1].Obj.transform.position = globalScript.food[index - 1].StartPosition;
					renderer.sortingOrder = originalSortingOrder;
					touched = false;
					globalScript.foodTouch = false;
					collideWith = null;
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Reacts only while dragging and only to slot markers other than the item's own slot;
		// marker names are slot numbers.
		if(touched && other.gameObject.tag == "ColliderPoint" && colliderPointId != int.Parse(other.gameObject.name)){
			// When moving straight from one hovered slot to another, the earlier swap is undone
			// first: that slot's occupant lerps back (Forward false, from 1), and this item
			// targets its own slot again.
			if(collideWith != null && collideWith != other.gameObject){
				int preFood = int.Parse(collideWith.gameObject.name);
				int oriFood = globalScript.rackData[preFood - 1];
				int index = int.Parse(gameObject.name);

				// Slot s has column (s-1)%3 and row (s-1)/3; for example, s = 5 gives x = 0, y =
				// startY + foodDistance = -2.55 and z = -1.
				globalScript.food[index - 1].EndPosition = new Vector3(((colliderPointId - 1) % 3 - 1) * globalScript.rackDistance,globalScript.startY + ((colliderPointId - 1) / 3) * globalScript.foodDistance,-1.0f);

				globalScript.food[oriFood - 1].LerpValue = 1.0f;
				globalScript.food[oriFood - 1].StartLerping = true;
				globalScript.food[oriFood - 1].Forward = false;

				moveTo = 0;
				FoodScript9 food = globalScript.food[oriFood - 1].Obj.GetComponent<FoodScript9>();
				food.moveTo = 0;
				collideWith = null;
			}

			collideWith = other.gameObject;

			// rackData gives the food id resting in each slot, so this finds the item that will be
			// displaced.
			int preIndex = int.Parse(other.gameObject.name);
			int preOriFood = globalScript.rackData[preIndex - 1];
			int index2 = int.Parse(gameObject.name);
			FoodScript9 preOriFoodScript = globalScript.food[preOriFood - 1].Obj.GetComponent<FoodScript9>();
			// This item's target becomes the displaced item's current slot; the value is used when
			// swapFood copies EndPosition into StartPosition.
			globalScript.food[index2 - 1].EndPosition = new Vector3(((preOriFoodScript.colliderPointId - 1) % 3 - 1) * globalScript.rackDistance,globalScript.startY + ((preOriFoodScript.colliderPointId - 1) / 3) * globalScript.foodDistance,-1.0f);
			
			// The displaced item animates from 0 toward this item's slot, stepped by
			// GlobalScript9.Update.
			globalScript.food[preOriFood - 1].LerpValue = 0.0f;
			globalScript.food[preOriFood - 1].StartLerping = true;
			globalScript.food[preOriFood - 1].Forward = true;

			globalScript.food[preOriFood - 1].EndPosition = new Vector3(((colliderPointId - 1) % 3 - 1) * globalScript.rackDistance,globalScript.startY + ((colliderPointId - 1) / 3) * globalScript.foodDistance,-1.0f);
			
			// Both items record their target slot, and swapFood applies them on release.
			moveTo = int.Parse(other.gameObject.name);
			preOriFoodScript.moveTo = colliderPointId;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		// Leaving the hovered slot cancels its pending swap, the same way switching to another
		// slot does.
		if(touched && other.gameObject.tag == "ColliderPoint" && colliderPointId != int.Parse(other.gameObject.name) && collideWith != null && collideWith == other.gameObject){

			int index = int.Parse(other.gameObject.name);

			int preIndex = globalScript.rackData[index - 1];

			int index2 = int.Parse(gameObject.name);
			globalScript.food[index2 - 1].EndPosition = new Vector3(((colliderPointId - 1) % 3 - 1) * globalScript.rackDistance,globalScript.startY + ((colliderPointId - 1) / 3) * globalScript.foodDistance,-1.0f);
			
			globalScript.food[preIndex - 1].LerpValue = 1.0f;
			globalScript.food[preIndex - 1].StartLerping = true;
			globalScript.food[preIndex - 1].Forward = false;
			
			moveTo = 0;
			FoodScript9 food = globalScript.food[preIndex - 1].Obj.GetComponent<FoodScript9>();
			food.moveTo = 0;
			collideWith = null;
		}
	}
}
