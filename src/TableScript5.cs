/*
 * When an object named Fruit hits the table during play, this stops the fruit's motion and spin
 * and reports a loss to GlobalScript5.
 */
using UnityEngine;

public class TableScript5 : MonoBehaviour {
    public GlobalScript5 globalScript;
    public Rigidbody2D fruitRigid;


	void OnCollisionEnter2D(Collision2D other)
    {
        if (!GameManager.end && !GameManager.tutorial)
        {
            if (other.gameObject.name.Equals("Fruit"))
            {
                fruitRigid.velocity = Vector3.zero;
                fruitRigid.angularVelocity = 0;
                globalScript.progressToResult(false);
                
            }
        }
    }
}
