/*
 * Menu box that shows a credits GUITexture on click and hides it on the next key press, while
 * easing the _A_Credits shader value toward its hover target.
 */
using UnityEngine;

public class CreditBox : MonoBehaviour {
	
	public ParticleSystem particles;
	public GUITexture credits;
	private bool debouncer;
	public float A_credit;

	void OnMouseEnter () {
		A_credit = 1.0f;
	}
	
	void OnMouseExit () {
		A_credit = 0.0f;
	}
	
	void OnMouseDown () {
		credits.enabled = true;
		debouncer = true;
	}

	// Update is called once per frame
	void Update () {
		particles.renderer.material.SetFloat("_A_Credits",
			Mathf.Lerp(particles.renderer.material.GetFloat("_A_Credits"), A_credit, Time.deltaTime * 6));
		// Skips the click's own frame, since anyKeyDown also fires for mouse buttons and would
		// hide the credits at once.
		if (debouncer) {
			debouncer = false;
		}	else if (Input.anyKeyDown) {
			credits.enabled = false;
		}
	}
}
