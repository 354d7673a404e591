/*
 * Holds the data for one rack food item: its id, the spawned GameObject, its resting and target
 * positions, and the progress, direction and on/off flag of its move between them. GlobalScript9
 * and FoodScript9 both read and write these fields.
 */
using UnityEngine;

public class FoodClass9 {
	private int id;
	private GameObject obj;
	private Vector3 startPosition;
	private Vector3 endPosition;
	/// <summary>
	/// 0 means the item is at StartPosition and 1 means it is at EndPosition.
	/// </summary>
	private float lerpValue;
	private  bool forward;
	private bool startLerping;

	public FoodClass9(){
		
	}

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public GameObject Obj {
		get { return obj; }
		set { obj = value; }
	}

	public Vector3 StartPosition {
		get { return startPosition; }
		set { startPosition = value; }
	}

	public Vector3 EndPosition {
		get { return endPosition; }
		set { endPosition = value; }
	}

	public float LerpValue {
		get { return lerpValue; }
		set { lerpValue = value; }
	}

	public bool Forward {
		get { return forward; }
		set { forward = value; }
	}

	public bool StartLerping {
		get { return startLerping; }
		set { startLerping = value; }
	}
}
