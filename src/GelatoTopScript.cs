/*
 * Top collider of a gelato: while its parent falls, touching the cone or a gelato already in the
 * cone knocks it sideways with gravity on, and the drop area sets the result to -1.
 */
using UnityEngine;

public class GelatoTopScript : MonoBehaviour
{

	private GelatoScript parentScript;

	private Rigidbody2D parentRigid;

	private void setGelatoParent()
	{
		parentScript = transform.parent.gameObject.GetComponent<GelatoScript>();
		parentRigid = transform.parent.gameObject.GetComponent<Rigidbody2D>();
	}

	private void Start()
	{
		setGelatoParent();
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		// The parent references are fetched lazily in case a collision arrives before Start.
		if (parentScript == null)
		{
			setGelatoParent();
		}
		if (parentScript.moving)
		{
			string otherName = other.collider.gameObject.name.ToLower();
			if (otherName.Contains("cone") || (otherName.Contains("gelato") && other.gameObject.GetComponent<GelatoScript>().inCone))
			{
				float x = (transform.position.x > other.gameObject.transform.position.x ? 1 : -1) * 6;
				parentRigid.AddForce(new Vector2(x, -3f), ForceMode2D.Impulse);
				parentRigid.gravityScale = 1f;
			}
			else if (otherName.Contains("droparea"))
			{
				Camera.main.GetComponent<GlobalScript16>().gameResult = -1;
			}
		}
	}
}
