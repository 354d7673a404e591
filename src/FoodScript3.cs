/*
 * Slides a food sprite across the screen in two timed legs, publishing the next game state to the
 * shared GlobalScript3 when each leg ends. startAnim goes from the set start point to a fixed
 * middle point and sets SPICE_SHOW; endAnim goes from the middle point to the set end point, hides
 * the sprite and sets FOOD_IN. setStartPos and setEndPos must be called before the play methods,
 * because the coroutines read those fields on every frame.
 */
using UnityEngine;
using System.Collections;

public class FoodScript3 : MonoBehaviour 
{
	public GlobalScript3 globalScript3;
	public SpriteRenderer sprite;

	private Vector3 startPos;
	private Vector3 endPos;
	private Vector3 midPos;
	private float startTime;
	private float endTime;
	private float START_ANIM_TIME = 0.2f;
	private float END_ANIM_TIME = 0.2f;

	void Awake()
	{
		// For a digit character, the character code minus '0' gives its value. A level of 1 or
		// more halves both legs, from 0.2 s to 0.1 s.
		int upgradeLevel = System.Convert.ToInt32(DataHandler.playerData.GameUpgrade[2])-'0';
		if(upgradeLevel >= 1)
		{
			START_ANIM_TIME /= 2;
			END_ANIM_TIME /= 2;
		}
	}

	void Start()
	{
		// middle position of the game
		midPos = new Vector3(0f,-0.3f,0f);
	}

	public void setStartPos(Vector3 value)
	{
		startPos = value;
	}

	public void setEndPos(Vector3 value)
	{
		endPos = value;
	}

	public void playStartAnim()
	{
		startTime = 0;
		StartCoroutine(startAnim());
	}

	public void playEndAnim()
	{
		endTime = 0;
		StartCoroutine(endAnim());
	}

	IEnumerator startAnim()
	{
		sprite.enabled = true;
		while(startTime < START_ANIM_TIME)
		{
			transform.position = Vector3.Lerp(startPos, midPos, startTime/START_ANIM_TIME);
			startTime += Time.deltaTime;
			yield return null;
		}
		// Time advances by whole frame deltas, so the last lerp fraction stays below 1; this line
		// snaps the sprite exactly onto midPos.
		transform.position = midPos;
		globalScript3.gameState = GameState.SPICE_SHOW;
	}

	IEnumerator endAnim()
	{
		while(endTime < END_ANIM_TIME)
		{
			transform.position = Vector3.Lerp(midPos, endPos, endTime/END_ANIM_TIME);
			endTime += Time.deltaTime;
			yield return null;
		}
		sprite.enabled = false;
		globalScript3.gameState = GameState.FOOD_IN;
	}


}
