/*
 * When an object named Fruit enters the blender trigger, this plays the splash, reports a win to
 * GlobalScript5, hides the fruit and plays the blender sound if sound is on.
 */
using UnityEngine;


//blender
public class BlendDetectorScript5 : MonoBehaviour
{

    public AudioSource blenderSound;
  
    public ParticleSystem splashParticle;
    public GlobalScript5 globalScript;

    void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.gameObject.name.Equals("Fruit"))
        {
            splashParticle.Play();
            
            globalScript.progressToResult(true);
            other.gameObject.SetActive(false);
            if (KitchenSaga.SOUND_ON == 1)
            {
                blenderSound.Play();
            }

        }
    }

}
