/*
 * Floating score label. Init places it at a world point's screen position; it then rises 15 pixels
 * per second and fades by 0.5 alpha per second until it destroys itself after about two seconds.
 */
using UnityEngine;

public class PointText : MonoBehaviour {

	private int points;
	private Rect originalRect;
	private bool show;
	private float offset;
	private float alpha;
	private GUIStyle style;

	public void Init (Vector3 target, int points) {
		Vector3 screenPos = Camera.main.WorldToScreenPoint(target);
		// GUI y runs downward while screen y runs upward, hence Screen.height minus y; subtracting
		// 30 centres the 60-wide box.
		originalRect = new Rect(screenPos.x - 30, Screen.height - screenPos.y, 60, 60);
		this.points = points;
		offset = 0;
		show = true;

		style = new GUIStyle();
		style.fontSize = 26;
		style.normal.textColor = Color.white;

		alpha = 1.0F;
	}

	// Update is called once per frame
	void Update () {
		offset += 15 * Time.deltaTime;
		alpha -= 0.5f * Time.deltaTime;

		if (alpha < 0) {
			Destroy(gameObject);
		}
	}

	void OnGUI () {
		// show is set only in Init, so nothing is drawn before Init runs.
		if (!show) {
			return;
		}

		Color currentColor = style.normal.textColor;
		currentColor.a = alpha;
		style.normal.textColor = currentColor;

		Rect newRect = new Rect(
			originalRect.x,
			originalRect.y - (int)offset,
			originalRect.width,
			originalRect.height);


		// Positive values get a plus sign; zero and negatives show as they are, e.g. -20.
		GUI.Label(newRect, (points > 0 ? "+" : string.Empty) + points, style);
	}
}
