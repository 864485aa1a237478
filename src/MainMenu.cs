/*
 * Immediate-mode main menu that switches between the main and credits screens through boolean
 * flags and redraws its buttons on every OnGUI call; Start Game loads the level named by
 * newGameLevel.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	/// <summary>
	/// OnGUI checks these flags in order, so the main menu wins if more than one is set.
	/// </summary>
	private bool inMainMenu,
				 inCreditsMenu, 
				 inLevelSelectionMenu;
	private int halfWidth;
	public string newGameLevel = "placeBoxes";
	public Texture creditsTexture;

	void Start () {
		inMainMenu = true;
		inCreditsMenu = false;
		inLevelSelectionMenu = false;
		// Cached once, so a later resolution change does not move the buttons.
		halfWidth = Screen.width / 2;
	}
	
	void OnGUI () {
		if (inMainMenu) {
			DrawMainMenu();
		}	else if (inCreditsMenu) {
			DrawCreditsMenu();
		}	else if (inLevelSelectionMenu) {
			DrawLevelSelectionMenu();
		}
	}

	void DrawMainMenu () {
		// Buttons sit at fifths of the screen height, with their left edge rather than their
		// centre at halfWidth.
		if (GUI.Button(new Rect(halfWidth, Screen.height/5, 100, 25), "Start Game")) {
			Application.LoadLevel(newGameLevel);
		}

		if (GUI.Button(new Rect(halfWidth, (Screen.height/5)*2, 100, 25), "Credits")) {
			inMainMenu = false;
			inCreditsMenu = true;
		}

		if (GUI.Button(new Rect(halfWidth, (Screen.height/5)*3, 100, 25), "Exit Game")) {
			Application.Quit();
		}
	}

	void DrawCreditsMenu () {
		// Centred horizontally by shifting left by half the texture width, starting a tenth of the
		// way down.
		GUI.DrawTexture(new Rect(halfWidth - creditsTexture.width/2, Screen.height/10, creditsTexture.width, creditsTexture.height), creditsTexture);

		if (GUI.Button(new Rect(halfWidth, (Screen.height/5)*4, 100, 25), "Back")) {
			inCreditsMenu = false;
			inMainMenu = true;
		}
	}

	void DrawLevelSelectionMenu () {

	}
}
