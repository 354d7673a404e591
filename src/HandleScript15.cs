/*
 * Lets the player grab the shaving wheel by its handle. A touch that begins or rests on the
 * handle's collider sets the wheel's rotateAble, and lifting the finger clears it. While the
 * handle is idle, a coroutine pulses it between normal and 1.1 scale every half second.
 */
using System.Collections;
using UnityEngine;

public class HandleScript15 : MonoBehaviour
{

	public WheelScript15 wheelScript;

	public Collider2D collider;

	private bool twitch;

	private void Start()
	{
		StartCoroutine(twitchHandle());
		twitch = true;
	}

	private void OnGUI()
	{
	}

	private void Update()
	{
		if (!GameManager.paused)
		{
			if (GameManager.tutorial)
			{
				twitch = false;
			}
			if (GameManager.end)
			{
				twitch = false;
			}
			// twitch is recomputed every unpaused frame, so holding the handle clears it only on
			// frames whose touch rests on the collider.
			if (!GameManager.tutorial && !GameManager.end)
			{
				twitch = true;
			}
			if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					Vector2 touchPos = new Vector2(worldPos.x, worldPos.y);
					if (collider == Physics2D.OverlapPoint(touchPos))
					{
						wheelScript.rotateAble = true;
						twitch = false;
					}
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					// rotateAble stays set while the finger drags off the handle; only the end of
					// the touch clears it.
					wheelScript.rotateAble = false;
				}
			}
		}
		else
		{
			twitch = false;
		}
	}

	private IEnumerator twitchHandle()
	{
		Vector3 normalScale = Vector3.one;
		Vector3 twitchScale = new Vector3(1.1f, 1.1f, 1f);
		while (true)
		{
			if (!GameManager.paused)
			{
				if (twitch)
				{
					transform.localScale = normalScale;
					yield return new WaitForSeconds(0.5f);
					transform.localScale = twitchScale;
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					transform.localScale = normalScale;
					yield return 0;
				}
			}
			else
			{
				yield return 0;
			}
		}
	}
}
