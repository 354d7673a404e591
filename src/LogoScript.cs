using UnityEngine;

public class LogoScript : MonoBehaviour {

	public MainMenuScript mainMenuScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Meant to be called at the end of the logo animation; mainMenuScript must be assigned or this
	/// call fails.
	/// </summary>
	public void logoFinishedAnimating()
	{
		mainMenuScript.onLogoFinishedAnimating ();
	}
}
