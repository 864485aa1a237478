/*
 * Menu box that loads the Scene_FCLighting scene on click and eases the _A_Move shader value
 * toward 1 while hovered and toward 0 otherwise.
 */
using UnityEngine;

public class MoveBox : MonoBehaviour {
	
	public ParticleSystem particles;
	public float A_move;

	void OnMouseEnter () {
		A_move = 1.0f;
	}
	
	void OnMouseExit () {
		A_move = 0.0f;
	}

	void OnMouseDown () {
		Application.LoadLevel("Scene_FCLighting");
	}

	// Update is called once per frame
	void Update () {
		// The frame-rate-scaled lerp gives a smooth fade rather than a jump.
		particles.renderer.material.SetFloat("_A_Move",
			Mathf.Lerp(particles.renderer.material.GetFloat("_A_Move"), A_move, Time.deltaTime * 6));
	}
}
