/*
 * Menu box that quits the application on click and eases the shader's _A_Exit value toward 1 while
 * hovered and toward 0 otherwise.
 */
using UnityEngine;

public class CloseBox : MonoBehaviour {

	public ParticleSystem particles;
	private float A_exit;

	void OnMouseEnter () {
		A_exit = 1.0f;
	}

	void OnMouseExit () {
		A_exit = 0.0f;
	}

	void OnMouseDown () {
		Application.Quit();
	}

	// Update is called once per frame
	void Update () {
		// Lerp with deltaTime*6 moves a fraction of the remaining gap each frame, e.g. about 10%
		// per frame at 60 fps.
		particles.renderer.material.SetFloat("_A_Exit",
			Mathf.Lerp(particles.renderer.material.GetFloat("_A_Exit"), A_exit, Time.deltaTime * 6));
	}
}
