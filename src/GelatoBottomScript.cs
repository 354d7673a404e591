/*
 * Handles a gelato's bottom collider while the parent gelato is falling. Landing on the cone, or
 * on the top collider of a gelato already in the cone, sticks it there. Hitting a stacked gelato's
 * body or bottom knocks it aside, and touching the drop area sets the result to -1.
 */
using UnityEngine;

public class GelatoBottomScript : MonoBehaviour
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
		// Fetching the parent references here covers a collision reported before Start has run.
		if (parentScript == null)
		{
			setGelatoParent();
		}
		if (parentScript.moving)
		{
			string otherName = other.collider.gameObject.name.ToLower();
			if (otherName.Contains("cone") || (otherName.Contains("gelatotopcollider") && other.gameObject.GetComponent<GelatoScript>().inCone))
			{
				parentScript.stickGelato(other.collider.gameObject);
			}
			else
			{
				if (otherName.Contains("gelato ") || otherName.Contains("gelatobottomcollider"))
				{
					if (other.gameObject.GetComponent<GelatoScript>().inCone)
					{
						// The gelato is pushed away from the other gelato: at x 2 against x 1 the
						// impulse is (6, -3), and turning gravity on makes it fall.
						float x = (transform.position.x > other.gameObject.transform.position.x ? 1 : -1) * 6;
						parentRigid.AddForce(new Vector2(x, -3f), ForceMode2D.Impulse);
						parentRigid.gravityScale = 1f;
						return;
					}
				}
				if (otherName.Contains("droparea"))
				{
					Camera.main.GetComponent<GlobalScript16>().gameResult = -1;
				}
			}
		}
	}
}
