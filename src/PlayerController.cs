/*
 * First-person box handling: a left click picks up the box under the screen-centre ray or drops
 * the held one, holding the right button shakes it, and Return ends the game through Game. All
 * input and the crosshair stop once the game is finished.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public Texture2D crosshair;
	public LayerMask raycastLayers;
	public float boxRotationSpeed = 5.0f;
	public bool showCrosshair = true;
	private Rect crosshairRect;
	private Box pickedupBox;
	private float boxRotation;
	/// <summary>
	/// Found by tag in Awake so that Update and OnGUI can read gameIsFinished.
	/// </summary>
	private Game game;

	void Awake () {
		game = Helpers.GetObjectWithTag("Game").GetComponent<Game>();
	}

	void Start () {
		// Integer division centres the crosshair, e.g. an 800-wide screen and a 32-wide texture
		// give x = 384.
		crosshairRect = new Rect (
			(Screen.width - crosshair.width) / 2,
			(Screen.height - crosshair.height) / 2,
			crosshair.width,
			crosshair.height);
		pickedupBox = null;
	}

	void Update () {
		if (game.gameIsFinished) {
			return;
		}
		
		// The left click toggles between pick-up and drop; shaking is only checked in frames
		// without a left click.
		if (Input.GetMouseButtonDown(0)) {
			if (pickedupBox == null) {
				PickupBox ();
			}	else {
				DropBox ();
			}
		}	else if (Input.GetMouseButton(1)) {
			ShakeBox();
		}

		if (Input.GetKeyDown(KeyCode.Return)) {
			game.EndGame();
		}
	}

	private void PickupBox () {
		RaycastHit raycastHit;
		Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);

		// The ray follows the camera's forward direction for up to 1000 units on raycastLayers
		// only; a hit that is not tagged Box is ignored.
		if (Physics.Raycast(ray, out raycastHit, 1000, raycastLayers)) {
			GameObject objectDetected = raycastHit.collider.gameObject;
			if (Helpers.CheckObjectTag(objectDetected, "Box")) {
				pickedupBox = objectDetected.GetComponent<Box> ();
				pickedupBox.PickUp ();
			}
		}
	}

	private void DropBox () {
		// The box is released only if Drop reports success; otherwise it stays held and the next
		// click tries again.
		if (pickedupBox.Drop ()) {
			pickedupBox = null;
			boxRotation = 0.0f;
		}
	}

	private void ShakeBox () {
		if (pickedupBox != null) {
			pickedupBox.isShaking = true;
			pickedupBox.Shake();
		}
	}

	void OnGUI () {
		if (!game.gameIsFinished && showCrosshair) {
			GUI.DrawTexture (crosshairRect, crosshair);
		}
	}
}
