using UnityEngine;

/// <summary>
/// Empty component with only the default Unity callbacks.
/// </summary>
public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
