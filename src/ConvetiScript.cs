/*
 * Plays the assigned audio, only when one is set and the KitchenSaga.SOUND_ON flag equals 1, then
 * starts the particle system.
 */
using UnityEngine;

public class ConvetiScript : MonoBehaviour {

    public ParticleSystem particleSystem;
    public AudioSource convetiSound;

    public void blastConveti(){
		if(convetiSound!=null && KitchenSaga.SOUND_ON == 1){
			convetiSound.Play ();
		}
        particleSystem.Play();
    }
}
