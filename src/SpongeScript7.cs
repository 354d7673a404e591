/*
 * Lets the player drag the sponge across the pan: a touch that begins on its collider grabs it,
 * and each later move puts it under the finger. A move of at least 0.1 units inside the pan counts
 * as scrubbing. Scrubbing fades touched dirt through globalScript, sometimes releases a bubble and
 * starts the brush sound. Once GlobalScript7 sets clean, the sponge stops following the finger and
 * is held at its starting position.
 */
using System;
using UnityEngine;

public class SpongeScript7 : MonoBehaviour
{
    /// <summary>
    /// Bubbles are used in turn and the index wraps at 10, so the pool needs at least ten entries.
    /// </summary>
    public GameObject[] bubbleObject;
    public PanScript7 panScript;
    public GlobalScript7 globalScript;
    public AudioSource brushSound;
    public Collider2D collider;
    public bool clean;

    private int bubbleIndex;
    private bool touched;
    private Vector3 prevPos;
    private Vector3 curPos;
    private Vector3 startPosition;

    private void Awake()
    {
        touched = false;
        bubbleIndex = 0;
        // Starting spot, recorded before any drag, that the sponge returns to once the round is
        // clean.
        startPosition = transform.position;
        clean = false;
    }

    void Update()
    {
        if (!GameManager.paused && GameManager.instructionShown)
        {
            if (!GameManager.end && !GameManager.tutorial)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        Vector2 touchPos = new Vector2(wp.x, wp.y);
                        if (collider == Physics2D.OverlapPoint(touchPos))
                        {
                            touched = true;
                            prevPos = wp;
                            curPos = wp;
                        }
                    }
                    else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        if (touched && !clean)
                        {
                            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                            Vector2 touchPos = new Vector2(wp.x, wp.y);
                            gameObject.transform.position = new Vector3(touchPos.x, touchPos.y, 0);
                            prevPos = curPos;
                            curPos = wp;

                            // Moves under 0.1 units, or outside the pan, only move the sponge.
                            if (Vector3.Distance(curPos, prevPos) >= 0.1f && panScript.inPan)
                            {
                                globalScript.checkCollision();

                                // Int Range gives 1 to 100, so a bubble appears on 20 of 100
                                // scrubbing moves, scaled 0.5 to 1.
                                float rand = UnityEngine.Random.Range(1, 101);
                                if (rand <= 20f)
                                {
                                    float scale = UnityEngine.Random.Range(0.5f, 1f);
                                    // Position is set before SetActive so the bubble's OnEnable
                                    // records its new starting point.
                                    bubbleObject[bubbleIndex].transform.position = transform.position;
                                    bubbleObject[bubbleIndex].transform.localScale = new Vector3(scale, scale, 1f);
                                    bubbleObject[bubbleIndex].SetActive(true);
                                    bubbleIndex++;
                                    bubbleIndex = bubbleIndex % 10;
                                }
                                // Started only when not already playing, so steady scrubbing does
                                // not restart the clip.
                                if (!brushSound.isPlaying)
                                {
                                    if (KitchenSaga.SOUND_ON == 1)
                                    {
                                        brushSound.Play();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Also runs after the round ends, as long as play is not paused, keeping the sponge at
            // its start.
            if (clean)
            {
                this.transform.position = startPosition;
            }
        }
    }
}
