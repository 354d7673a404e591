/*
 * A dirt spot that fades while a collider tagged Sponge overlaps it. Each decreaseAlpha call
 * lowers alpha by one step until it snaps to 0.
 */
using System;
using UnityEngine;

public class DirtScript7 : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public bool touched;
    public float alpha;
    private float decrease;

    void Start()
    {
        alpha = 1f;
        // The step is 0.0575 - 0.0075 × difficulty, which is 0.05 at difficulty 1. With that step,
        // 19 calls take alpha from 1 to about 0.05 and the 20th sets it to 0.
        decrease = 0.0575f - 0.0075f * GameManager.difficulty;
        int upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[GameManager.currentGameId - 1] - 48);
        if (upgradeLevel == 3)
        {
            decrease += decrease * 0.1f;
        }
        touched = false;
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Sponge"))
        {
            touched = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Sponge"))
        {
            touched = false;
        }
    }

    public void decreaseAlpha()
    {
        if (alpha > 0.078f)
        {
            alpha -= decrease;
        }
        else if (alpha <= 0.078f)
        {
            alpha = 0f;
        }
        spriteRenderer.color = new Color(1f, 1f, 1f, alpha);
    }
}
