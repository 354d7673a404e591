/*
 * Persistent singleton whose first AudioSource serves as game music. The static helpers throw if
 * instance is unset or the object has no AudioSource.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{	
	public static AudioManager instance = null;
	
	public void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(this);
			instance = this;
		} else if (instance != this) {
			Destroy(this);
		}
	}
	
	public static void setPitch(float value) {
		instance.GetComponents<AudioSource>()[0].pitch = value;
	}
	
	public static void addPitch(float value) {
		instance.GetComponents<AudioSource>()[0].pitch += value;
	}
	
	public static AudioSource getGameMusic() {
		return instance.GetComponents<AudioSource>()[0];
	}
}
