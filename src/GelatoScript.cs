/*
 * Holds a gelato's falling state. initGelato sets its draw order and starts a constant downward
 * velocity. stickGelato, called from the bottom collider, freezes it as kinematic, swaps in the
 * cone sprite and parents it under the object named Cone, then asks the main camera's
 * GlobalScript16 to slow the others.
 */
using UnityEngine;

public class GelatoScript : MonoBehaviour
{

	public Sprite gelatoDrop;

	public Sprite gelatoCone;

	public float gelatoSpeed;

	public bool moving;

	public bool inCone;

	public SpriteRenderer spriteRenderer;

	public Rigidbody2D rigidBody;

	public AudioSource audio;

	private GameObject coneObject;

	public void initGelato(int index, float speed)
	{
		// The Cone object must exist when initGelato runs, because stickGelato later parents to
		// it.
		coneObject = GameObject.Find("Cone");
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sortingOrder = index;
		gelatoSpeed = speed;
		moving = true;
		inCone = false;
		enableGelato();
	}

	public void disableGelato()
	{
		rigidBody.velocity = Vector2.zero;
		rigidBody.isKinematic = true;
	}

	public void stopGelato()
	{
		rigidBody.velocity = new Vector2(0f, 0f);
	}

	public void enableGelato()
	{
		rigidBody.velocity = new Vector2(0f, -gelatoSpeed);
	}

	public void stickGelato(GameObject other)
	{
		if (KitchenSaga.SOUND_ON == 1)
		{
			audio.Play();
		}
		moving = false;
		inCone = true;
		disableGelato();
		spriteRenderer.sprite = gelatoCone;
		transform.parent = coneObject.transform;
		Vector3 localPosition = transform.localPosition;
		localPosition.x = 0f;
		transform.localPosition = localPosition;
		transform.localRotation = Quaternion.identity;
		// Turning off the collider that was landed on means later gelatos can no longer stick to
		// it.
		other.GetComponent<Collider2D>().enabled = false;
		Camera.main.GetComponent<GlobalScript16>().reduceOtherGelatoSpeed();
	}
}
