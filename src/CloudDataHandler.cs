using UnityEngine;

/// <summary>
/// Keeps one instance across scene loads, and a later duplicate removes only its own component.
/// </summary>
public class CloudDataHandler : MonoBehaviour
{	
	public static CloudDataHandler instance;
	public static string fileName = "PlayerDataCloud.dat";
	public static int cloudMode = 1;
	
	public void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(this);
			instance = this;
		} else if (instance != this) {
			Destroy(this);
		}
	}
	
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}
}
