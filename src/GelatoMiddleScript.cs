/*
 * Middle collider of a falling gelato: touching the cone or any gelato already in the cone bounces
 * it sideways under gravity instead of sticking, and the drop area sets the result to -1.
 */
using UnityEngine;

public class GelatoMiddleScript : MonoBehaviour
{

	public GelatoScript gelatoScript;

	public Rigidbody2D rigid;

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (gelatoScript.moving)
		{
			string otherName = other.collider.gameObject.name.ToLower();
			if (otherName.Contains("cone") || (otherName.Contains("gelato") && other.gameObject.GetComponent<GelatoScript>().inCone))
			{
				float x = (transform.position.x > other.gameObject.transform.position.x ? 1 : -1) * 6;
				rigid.AddForce(new Vector2(x, -3f), ForceMode2D.Impulse);
				rigid.gravityScale = 1f;
			}
			else if (otherName.Contains("droparea"))
			{
				Camera.main.GetComponent<GlobalScript16>().gameResult = -1;
			}
		}
	}
}
