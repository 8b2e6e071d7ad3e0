/*
 * Handles the start menu's keyboard shortcuts. Escape quits. Keys 1 to 5, on the top row or the
 * keypad, lead to the "intro" scene, the "1" scene, save slots, controls or credits. Each choice
 * closes the menu through PauseMenu and plays a click. The two scene choices only set a flag, and
 * Update loads the scene on a later frame, once the start menu no longer reports itself displayed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class start_scene_controls : MonoBehaviour {

	KeyCode escKey = KeyCode.Escape;
	KeyCode alphaOne = KeyCode.Alpha1;
	KeyCode alphaTwo = KeyCode.Alpha2;
	KeyCode alphaThree = KeyCode.Alpha3;
	KeyCode alphaFour = KeyCode.Alpha4;
	KeyCode alphaFive = KeyCode.Alpha5;
	KeyCode keypadOne = KeyCode.Keypad1;
	KeyCode keypadTwo = KeyCode.Keypad2;
	KeyCode keypadThree = KeyCode.Keypad3;
	KeyCode keypadFour = KeyCode.Keypad4;
	KeyCode keypadFive = KeyCode.Keypad5;

	bool escKeyPressed;
	bool oneKeyPressed;
	bool twoKeyPressed;
	bool threeKeyPressed;
	bool fourKeyPressed;
	bool fiveKeyPressed;
	bool keyPressed;

	float timeSinceKeyPressed;
	float timeToReleaseKey = 0.25f;

	start_menu_controls startMenuControls;
	
	bool startGameFull;
	bool startGameLimited;

	AudioSource soundEffect;

	void Start () {
		startMenuControls = GameObject.Find ("start-menu").GetComponent<start_menu_controls> ();
		soundEffect = GameObject.Find ("menu_item_sound_effect").GetComponent<AudioSource> ();
	}
	
	void Update () {
		if (startGameFull) {
			if (!startMenuControls.startMenuDisplayed) {
				// LoadScene takes effect on a later frame, so the flag is cleared here to keep the
				// load from being issued again every frame.
				SceneManager.LoadScene ("intro");
				startGameFull = false;
			}
		} else if (startGameLimited) {
			if (!startMenuControls.startMenuDisplayed) {
				SceneManager.LoadScene ("1");
				startGameLimited = false;
			}
		}

		if (keyPressed) {
			// The timer counts from the first press, not the latest, and 0.25 s later it releases
			// every key latch at once.
			timeSinceKeyPressed += Time.deltaTime;
			if (timeSinceKeyPressed > timeToReleaseKey) {
				escKeyPressed = false;
				oneKeyPressed = false;
				twoKeyPressed = false;
				threeKeyPressed = false;
				fourKeyPressed = false;
				fiveKeyPressed = false;

				timeSinceKeyPressed = 0.0f;
				keyPressed = false;
			}
		}

		if (!escKeyPressed) {
			if (Input.GetKeyDown (escKey)) {
				// Quit is ignored in the editor, so the sound only plays there.
				Application.Quit ();
				soundEffect.Play ();
				escKeyPressed = true;
				keyPressed = true;
			}
		}

		if (!oneKeyPressed) {
			if (Input.GetKeyDown (alphaOne) || Input.GetKeyDown (keypadOne)) {
				// Menu keys act only while the menu is shown and not already pausing, so a press
				// made while the menu is closing is dropped.
				if (startMenuControls.startMenuDisplayed && !startMenuControls.isPausing) {
					// The scene load waits for the menu to finish closing; see the flag checks at
					// the top of Update.
					startGameFull = true;

					startMenuControls.PauseMenu ();
					soundEffect.Play ();
					
					oneKeyPressed = true;
					keyPressed = true;
				}
			}
		}

		if (!twoKeyPressed) {
			if (Input.GetKeyDown (alphaTwo) || Input.GetKeyDown (keypadTwo)) {
				if (startMenuControls.startMenuDisplayed && !startMenuControls.isPausing) {
					startGameLimited = true;

					startMenuControls.PauseMenu ();
					soundEffect.Play ();
					
					twoKeyPressed = true;
					keyPressed = true;
				}
			}
		}

		if (!threeKeyPressed) {
			if (Input.GetKeyDown (alphaThree) || Input.GetKeyDown (keypadThree)) {
				if (startMenuControls.startMenuDisplayed && !startMenuControls.isPausing) {
					startMenuControls.PauseMenu ();
					startMenuControls.StartSaveSlotsDisplay ();
					soundEffect.Play ();
					
					threeKeyPressed = true;
					keyPressed = true;
				}
			}
		}

		if (!fourKeyPressed) {
			if (Input.GetKeyDown (alphaFour) || Input.GetKeyDown (keypadFour)) {
				if (startMenuControls.startMenuDisplayed && !startMenuControls.isPausing) {
					startMenuControls.PauseMenu ();
					startMenuControls.StartControlsDisplay ();
					soundEffect.Play ();
					
					fourKeyPressed = true;
					keyPressed = true;
				}
			}
		}

		if (!fiveKeyPressed) {
			if (Input.GetKeyDown (alphaFive) || Input.GetKeyDown (keypadFive)) {
				if (startMenuControls.startMenuDisplayed && !startMenuControls.isPausing) {
					startMenuControls.PauseMenu ();
					startMenuControls.StartCreditsDisplay ();
					soundEffect.Play ();
					
					fiveKeyPressed = true;
					keyPressed = true;
				}
			}
		}
	}
}
