/*
 * Replays the hint animation on request. A coroutine polls the Animator each frame and sets the
 * Animation bool true only once layer 0 is in Hint-Idle, keeping it false until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintTextScript8 : MonoBehaviour {

    public void setAnimatorTrue()
    {
        StartCoroutine(SetAnimatorTrueFunction());
    }
    private IEnumerator SetAnimatorTrueFunction()
    {
        while (true)
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hint-Idle"))
            {
                GetComponent<Animator>().SetBool("Animation", true);
                break;
            }
            else
            {
                GetComponent<Animator>().SetBool("Animation", false);
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
