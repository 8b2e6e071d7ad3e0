/*
 * Runs the start menu: Start caches the five option texts, three panel texts and their shadows,
 * hides them all and builds a ten-step colour ladder. After DisplayStartMenu, Update grows the
 * options in one by one and then cycles one colour channel of each text and shadow up and down the
 * ladder. PauseMenu shrinks the options away with a coroutine; once that has cleared
 * startMenuDisplayed, a flag set by StartControlsDisplay, StartCreditsDisplay or
 * StartSaveSlotsDisplay shows its panel for a timed period before DisplayStartMenuOptions grows
 * the options back. While the save-slot panel shows, keys a, b or c choose a PlayerPrefs slot and
 * load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class start_menu_controls : MonoBehaviour{

	/// <summary>
	/// display is set by DisplayStartMenu and never cleared; Update copies it into isDisplaying,
	/// which gates the grow-in and the colour cycling.
	/// </summary>
	private bool display;
	private bool isDisplaying;

	private Text startGameFullText;
	private Text startGameLimitedText;
	private Text loadSavedGameText;
	private Text viewControlsText;
	private Text viewCreditsText;
	private Text controlsText;
	private Text creditsText;
	private Text saveSlotsText;

	/// <summary>
	/// Summed frame time; it is set back to zero rather than reduced when it passes
	/// timeToChangeHue, so any overshoot is dropped.
	/// </summary>
	private float flashTimer;

	private Color startGameFullDefaultColor;
	private Color startGameFullCurrentColor;
	private Color startGameLimitedDefaultColor;
	private Color startGameLimitedCurrentColor;
	private Color loadSavedGameDefaultColor;
	private Color loadSavedGameCurrentColor;
	private Color viewControlsDefaultColor;
	private Color viewControlsCurrentColor;
	private Color viewCreditsDefaultColor;
	private Color viewCreditsCurrentColor;

	/// <summary>
	/// Shared by Start's ladder-building loop and, afterwards, as the current ladder index for the
	/// colour cycling.
	/// </summary>
	private int i;


	private Shadow startGameFullTextShadow;
	private Shadow startGameLimitedTextShadow;
	private Shadow loadSavedGameTextShadow;
	private Shadow viewControlsTextShadow;
	private Shadow viewCreditsTextShadow;

	private Color startGameFullShadowStartColor;
	private Color startGameFullShadowCurrentColor;
	private Color startGameLimitedShadowStartColor;
	private Color startGameLimitedShadowCurrentColor;
	private Color loadSavedGameShadowStartColor;
	private Color loadSavedGameShadowCurrentColor;
	private Color viewControlsShadowStartColor;
	private Color viewControlsShadowCurrentColor;
	private Color viewCreditsShadowStartColor;
	private Color viewCreditsShadowCurrentColor;

	/// <summary>
	/// Ladder of channel values that the colour cycling steps through; see Start for the values.
	/// </summary>
	private int numOfGraduatedFloats;
	private float[] graduatedFloats;
	private float hueIncrement;
	private float tempFloat;
	private bool hueGoingUp;
	private bool hueGoingDown;
	private float zero;

	private bool textSizeIncreased;
	/// <summary>
	/// True once all five options are at full size, false after ShrinkStartMenuOptions; panel
	/// requests are acted on only while it is false.
	/// </summary>
	public bool startMenuDisplayed;
	/// <summary>
	/// Keeps Update's grow-in and colour cycling off while a coroutine resizes the options.
	/// </summary>
	private bool paused;
	public bool isPausing;
	private bool displayControls;
	private bool displayCredits;
	private bool displaySaveSlots;
	private bool isDisplayingCredits;
	private bool isDisplayingControls;
	private bool isDisplayingSaveSlots;
	private float timeSinceDisplayingCredits;
	private float timeSinceDisplayingControls;
	private float timeSinceDisplayingSaveSlots;

	// SAVE STUFF
	private string saveData;
	private string[] saveDataArray;

	// SOUNDER
	private AudioSource soundEffect;

	/// <summary>
	/// Used until the first Update replaces it with Time.deltaTime.
	/// </summary>
	private float cachedDeltaTime = 0.02f;
	private float timeToChangeHue = 0.05f;
	private float one = 1f;
	private int fontSize = 24;
	private int textFontIncreaseStep = 1;
	private float stepInterval = 0.02f;
	/// <summary>
	/// The controls and save-slot panels stay up this long; credits stay twice as long.
	/// </summary>
	private float timeToDisplayHelpText = 6f;
	private char comma = ',';

	// SAVE SLOTS
	private string slotA = "a";
	private string slotB = "b";
	private string slotC = "c";

	// Use this for initialization
	void Start () 
	{
		// GameObject.Find returns null when no active object has the name, and the chained
		// GetComponent then throws, so every one of these objects must exist and be active at
		// start.
		startGameFullText = GameObject.Find("start-game-full-text").GetComponent<Text>();
		startGameLimitedText = GameObject.Find("start-game-limited-text").GetComponent<Text>();
		loadSavedGameText = GameObject.Find("load-saved-game-text").GetComponent<Text>();
		viewControlsText = GameObject.Find("view-controls-text").GetComponent<Text>();
		viewCreditsText = GameObject.Find("view-credits-text").GetComponent<Text>();

		controlsText = GameObject.Find("controls-text").GetComponent<Text>();
		creditsText = GameObject.Find("credits-text").GetComponent<Text>();
		saveSlotsText = GameObject.Find("save-slots-text").GetComponent<Text>();

		// Get the default color value for each text element.
		startGameFullDefaultColor = startGameFullText.color;
		startGameFullCurrentColor = startGameFullDefaultColor;

		startGameLimitedDefaultColor = startGameLimitedText.color;
		startGameLimitedCurrentColor = startGameLimitedDefaultColor;

		loadSavedGameDefaultColor = loadSavedGameText.color;
		loadSavedGameCurrentColor = loadSavedGameDefaultColor;

		viewControlsDefaultColor = viewControlsText.color;
		viewControlsCurrentColor = viewControlsDefaultColor;

		viewCreditsDefaultColor = viewCreditsText.color;
		viewCreditsCurrentColor = viewCreditsDefaultColor;

		// Shadows are cycled alongside the texts; each text needs a Shadow component or the
		// effectColor reads below throw.
		startGameFullTextShadow = startGameFullText.GetComponent<Shadow>();
		startGameLimitedTextShadow = startGameLimitedText.GetComponent<Shadow>();
		loadSavedGameTextShadow = loadSavedGameText.GetComponent<Shadow>();
		viewControlsTextShadow = viewControlsText.GetComponent<Shadow>();
		viewCreditsTextShadow = viewCreditsText.GetComponent<Shadow>();

		startGameFullShadowStartColor = startGameFullTextShadow.effectColor;
		startGameFullShadowCurrentColor = startGameFullShadowStartColor;

		startGameLimitedShadowStartColor = startGameLimitedTextShadow.effectColor;
		startGameLimitedShadowCurrentColor = startGameLimitedShadowStartColor;

		loadSavedGameShadowStartColor = loadSavedGameTextShadow.effectColor;
		loadSavedGameShadowCurrentColor = loadSavedGameShadowStartColor;

		viewControlsShadowStartColor = viewControlsTextShadow.effectColor;
		viewControlsShadowCurrentColor = viewControlsShadowStartColor;

		viewCreditsShadowStartColor = viewCreditsTextShadow.effectColor;
		viewCreditsShadowCurrentColor = viewCreditsShadowStartColor;

		// Ten values starting at 0.5 in steps of 0.05 give 0.5, 0.55, … 0.95 (subject to float
		// rounding).
		numOfGraduatedFloats = 10;
		graduatedFloats = new float[numOfGraduatedFloats];
		hueIncrement = 0.05f;
		tempFloat = 0.5f;

		for (i = 0; i < numOfGraduatedFloats; i++)
		{
			graduatedFloats[i] = tempFloat;
			tempFloat += hueIncrement;
		}

		// Applies ladder value 0 now and sets i to 1, so the first colour tick in Update uses
		// 0.55.
		i = 0;
		tempFloat = graduatedFloats[i];

		// Each text varies a single channel (blue, red, green, red, red) and every shadow varies
		// green, all from the same ladder value.
		startGameFullCurrentColor.b = tempFloat;
		startGameFullText.color = startGameFullCurrentColor;

		startGameLimitedCurrentColor.r = tempFloat;
		startGameLimitedText.color = startGameLimitedCurrentColor;

		loadSavedGameCurrentColor.g = tempFloat;
		loadSavedGameText.color = loadSavedGameCurrentColor;

		viewControlsCurrentColor.r = tempFloat;
		viewControlsText.color = viewControlsCurrentColor;

		viewCreditsCurrentColor.r = tempFloat;
		viewCreditsText.color = viewCreditsCurrentColor;


		startGameFullShadowCurrentColor.g = tempFloat;
		startGameFullTextShadow.effectColor = startGameFullShadowCurrentColor;

		startGameLimitedShadowCurrentColor.g = tempFloat;
		startGameLimitedTextShadow.effectColor = startGameLimitedShadowCurrentColor;

		loadSavedGameShadowCurrentColor.g = tempFloat;
		loadSavedGameTextShadow.effectColor = loadSavedGameShadowCurrentColor;

		viewControlsShadowCurrentColor.g = tempFloat;
		viewControlsTextShadow.effectColor = viewControlsShadowCurrentColor;

		viewCreditsShadowCurrentColor.g = tempFloat;
		viewCreditsTextShadow.effectColor = viewCreditsShadowCurrentColor;

		i += 1;

		hueGoingUp = true;

		// Everything starts hidden; the grow-in enables an option only when it sees its font size
		// at 1.
		startGameFullText.enabled = false;
		startGameLimitedText.enabled = false;
		loadSavedGameText.enabled = false;
		viewControlsText.enabled = false;
		viewCreditsText.enabled = false;
		controlsText.enabled = false;
		creditsText.enabled = false;
		saveSlotsText.enabled = false;

		startMenuDisplayed = false;

		soundEffect = GameObject.Find("menu_item_sound_effect").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		cachedDeltaTime = Time.deltaTime;

		// Latched once; isDisplaying is never cleared in this class.
		if (display && !isDisplaying)
		{
			isDisplaying = true;
		}

		// Panels are only handled while the options are shrunk away, so PauseMenu must finish
		// before a panel request takes effect.
		if (!startMenuDisplayed)
		{
			// At most one panel request starts per frame, with controls before credits before save
			// slots; the others stay set for a later frame.
			if (displayControls)
			{
				StartCoroutine(DisplayControls());
				displayControls = false;
			}
			else if (displayCredits)
			{
				StartCoroutine(DisplayCredits());
				displayCredits = false;
			}
			else if (displaySaveSlots)
			{
				StartCoroutine(DisplaySaveSlots());
				displaySaveSlots = false;
			}

			if (isDisplayingControls)
			{
				timeSinceDisplayingControls += cachedDeltaTime;

				// On timeout the panel is hidden and the options regrow; paused stays true so
				// Update does not grow or cycle them while the coroutine runs, and the coroutine
				// clears it.
				if (timeSinceDisplayingControls > timeToDisplayHelpText)
				{
					controlsText.enabled = false;
					StartCoroutine(DisplayStartMenuOptions(1));
					paused = true;
					timeSinceDisplayingControls = zero;
					isDisplayingControls = false;
				}
			}
			else if (isDisplayingCredits)
			{
				timeSinceDisplayingCredits += cachedDeltaTime;

				// Credits use twice the help time, 12 seconds with the current value.
				if (timeSinceDisplayingCredits > (timeToDisplayHelpText * 2))
				{
					creditsText.enabled = false;
					StartCoroutine(DisplayStartMenuOptions(1));
					paused = true;
					timeSinceDisplayingCredits = zero;
					isDisplayingCredits = false;
				}
			}
			else if (isDisplayingSaveSlots)
			{
				timeSinceDisplayingSaveSlots += cachedDeltaTime;

				if (timeSinceDisplayingSaveSlots > (timeToDisplayHelpText))
				{
					saveSlotsText.enabled = false;
					StartCoroutine(DisplayStartMenuOptions(1));
					paused = true;
					timeSinceDisplayingSaveSlots = zero;
					isDisplayingSaveSlots = false;
				}
				else if (Input.GetKeyDown("a"))
				{
					soundEffect.Play();

					// Records the chosen slot under "cs" before any scene load.
					PlayerPrefs.SetString("cs", slotA);

					// An existing record loads the scene named by its first field; with a record
					// of "3,0,0" the scene named "3" loads.
					if (PlayerPrefs.HasKey(slotA))
					{
						SceneManager.LoadScene(GetSavedLevel(slotA).ToString());
					}
					else
					{
						// A missing slot gets a fresh "1,0,0" record and scene "1" loads, the
						// string form of the float one.
						CreateSaveFile(slotA);
						SceneManager.LoadScene(one.ToString());
					}

				}
				else if (Input.GetKeyDown("b"))
				{
					soundEffect.Play();

					PlayerPrefs.SetString("cs", slotB);

					if (PlayerPrefs.HasKey(slotB))
					{
						SceneManager.LoadScene(GetSavedLevel(slotB).ToString());
					}
					else
					{
						CreateSaveFile(slotB);
						SceneManager.LoadScene(one.ToString());
					}

				}
				else if (Input.GetKeyDown("c"))
				{
					soundEffect.Play();

					PlayerPrefs.SetString("cs", slotC);

					if (PlayerPrefs.HasKey(slotC))
					{
						SceneManager.LoadScene(GetSavedLevel(slotC).ToString());
					}
					else
					{
						CreateSaveFile(slotC);
						SceneManager.LoadScene(one.ToString());
					}
					
				}
			}

			
		}

		
		// Runs after DisplayStartMenu until a pause or panel sets paused.
		if (!paused && isDisplaying)
		{
			if (!textSizeIncreased)
			{
				// textFontIncreaseStep (the field) picks which option grows; each frame adds one
				// point to that option, so from size 1 an option needs 23 frames to reach 24 and
				// one more frame to hand over to the next.
				if (textFontIncreaseStep == 1)
				{
					// An option is switched on only when seen at size 1, so this grow-in shows an
					// option only if it starts at that size.
					if (startGameFullText.fontSize == 1)
					{
						startGameFullText.enabled = true;
					}

					if (startGameFullText.fontSize < fontSize)
					{
						startGameFullText.fontSize += 1;
					}
					else
					{
						textFontIncreaseStep += 1;
					}
				}
				else if (textFontIncreaseStep == 2)
				{
					if (startGameLimitedText.fontSize == 1)
					{
						startGameLimitedText.enabled = true;
					}

					if (startGameLimitedText.fontSize < fontSize)
					{
						startGameLimitedText.fontSize += 1;
					}
					else
					{
						textFontIncreaseStep += 1;
					}
				}
				else if (textFontIncreaseStep == 3)
				{
					if (loadSavedGameText.fontSize == 1)
					{
						loadSavedGameText.enabled = true;
					}

					if (loadSavedGameText.fontSize < fontSize)
					{
						loadSavedGameText.fontSize += 1;
					}
					else
					{
						textFontIncreaseStep += 1;
					}
				}
				else if (textFontIncreaseStep == 4)
				{
					if (viewControlsText.fontSize == 1)
					{
						viewControlsText.enabled = true;
					}

					if (viewControlsText.fontSize < fontSize)
					{
						viewControlsText.fontSize += 1;
					}
					else
					{
						textFontIncreaseStep += 1;
					}
				}
				else if (textFontIncreaseStep == 5)
				{
					if (viewCreditsText.fontSize == 1)
					{
						viewCreditsText.enabled = true;
					}

					if (viewCreditsText.fontSize < fontSize)
					{
						viewCreditsText.fontSize += 1;
					}
					else
					{
						// Setting textSizeIncreased makes this per-frame grow-in run once; later
						// regrows go through DisplayStartMenuOptions.
						startMenuDisplayed = true;
						textSizeIncreased = true;
					}
				}
			}			
			
			// Colour cycling keeps running after the grow-in ends, as long as paused is false.
			flashTimer += cachedDeltaTime;

			if (flashTimer > timeToChangeHue)
			{
				flashTimer = zero;

				tempFloat = graduatedFloats[i];

				startGameFullCurrentColor.b = tempFloat;
				startGameFullText.color = startGameFullCurrentColor;

				startGameLimitedCurrentColor.r = tempFloat;
				startGameLimitedText.color = startGameLimitedCurrentColor;

				loadSavedGameCurrentColor.g = tempFloat;
				loadSavedGameText.color = loadSavedGameCurrentColor;

				viewControlsCurrentColor.r = tempFloat;
				viewControlsText.color = viewControlsCurrentColor;

				viewCreditsCurrentColor.r = tempFloat;
				viewCreditsText.color = viewCreditsCurrentColor;


				startGameFullShadowCurrentColor.g = tempFloat;
				startGameFullTextShadow.effectColor = startGameFullShadowCurrentColor;

				startGameLimitedShadowCurrentColor.g = tempFloat;
				startGameLimitedTextShadow.effectColor = startGameLimitedShadowCurrentColor;

				loadSavedGameShadowCurrentColor.g = tempFloat;
				loadSavedGameTextShadow.effectColor = loadSavedGameShadowCurrentColor;

				viewControlsShadowCurrentColor.g = tempFloat;
				viewControlsTextShadow.effectColor = viewControlsShadowCurrentColor;

				viewCreditsShadowCurrentColor.g = tempFloat;
				viewCreditsTextShadow.effectColor = viewCreditsShadowCurrentColor;

				// i ping-pongs over 0..9: rising to 9 flips to falling, reaching 0 flips back, so
				// a full cycle is 18 ticks, at least 0.9 seconds at 0.05 seconds per tick.
				if (hueGoingUp)
				{
					i += 1;

					if (i == (numOfGraduatedFloats - 1))
					{
						hueGoingUp = false;
						hueGoingDown = true;
					}
				}
				else if (hueGoingDown)
				{
					i -= 1;

					if (i == 0)
					{
						hueGoingDown = false;
						hueGoingUp = true;
					}
				}
			}
			
		}
	}

	public void DisplayStartMenu()
	{
		display = true;
	}

	/// <summary>
	/// Sets paused at once so Update stops growing and cycling while the shrink coroutine runs;
	/// isPausing is public and stays true until the shrink finishes.
	/// </summary>
	public void PauseMenu()
	{
		StartCoroutine(ShrinkStartMenuOptions(5));
		isPausing = true;
		paused = true;
	}

	/// <summary>
	/// The parameter hides the field of the same name, so this regrow has its own step count and
	/// leaves the field as it was; called with 1 it regrows all five options in order.
	/// </summary>
	IEnumerator DisplayStartMenuOptions(int textFontIncreaseStep)
	{
		while (textFontIncreaseStep < 6)
		{
			if (textFontIncreaseStep == 1)
			{
				// From size 1 the option climbs 1, 3, 5 … 23 by twos, one step per stepInterval
				// wait, then snaps to 24 and advances, about 12 waits per option.
				while ((startGameFullText.fontSize < (fontSize + 2)) && (textFontIncreaseStep == 1))
				{
					if (startGameFullText.fontSize == 1)
					{
						startGameFullText.enabled = true;
					}

					if (startGameFullText.fontSize < fontSize)
					{
						if (startGameFullText.fontSize == (fontSize - 1))
						{
							startGameFullText.fontSize = fontSize;
							textFontIncreaseStep += 1;
						}
						else
						{
							startGameFullText.fontSize += 2;
						}
						
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontIncreaseStep == 2)
			{
				while ((startGameLimitedText.fontSize < (fontSize + 2)) && (textFontIncreaseStep == 2))
				{
					if (startGameLimitedText.fontSize == 1)
					{
						startGameLimitedText.enabled = true;
					} 

					if (startGameLimitedText.fontSize < fontSize)
					{
						if (startGameLimitedText.fontSize == (fontSize - 1))
						{
							startGameLimitedText.fontSize = fontSize;
							textFontIncreaseStep += 1;
						}
						else
						{
							startGameLimitedText.fontSize += 2;
						}
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontIncreaseStep == 3)
			{
				while ((loadSavedGameText.fontSize < (fontSize + 2)) && (textFontIncreaseStep == 3))
				{
					if (loadSavedGameText.fontSize == 1)
					{
						loadSavedGameText.enabled = true;
					}

					if (loadSavedGameText.fontSize < fontSize)
					{
						if (loadSavedGameText.fontSize == (fontSize - 1))
						{
							loadSavedGameText.fontSize = fontSize;
							textFontIncreaseStep += 1;
						}
						else
						{
							loadSavedGameText.fontSize += 2;
						}
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontIncreaseStep == 4)
			{
				while ((viewControlsText.fontSize < (fontSize + 2)) && (textFontIncreaseStep == 4))
				{
					if (viewControlsText.fontSize == 1)
					{
						viewControlsText.enabled = true;
					}

					if (viewControlsText.fontSize < fontSize)
					{
						if (viewControlsText.fontSize == (fontSize - 1))
						{
							viewControlsText.fontSize = fontSize;
							textFontIncreaseStep += 1;
						}
						else
						{
							viewControlsText.fontSize += 2;
						}
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontIncreaseStep == 5)
			{
				while ((viewCreditsText.fontSize < (fontSize + 2)) && (textFontIncreaseStep == 5))
				{
					if (viewCreditsText.fontSize == 1)
					{
						viewCreditsText.enabled = true;
					}

					if (viewCreditsText.fontSize < fontSize)
					{
						if (viewCreditsText.fontSize == (fontSize - 1))
						{
							viewCreditsText.fontSize = fontSize;
							textFontIncreaseStep += 1;
						}
						else
						{
							viewCreditsText.fontSize += 2;
						}
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}

		}

		// Re-enables Update's colour cycling and marks the menu shown, which stops further panel
		// requests being acted on.
		paused = false;
		startMenuDisplayed = true;
	}

	/// <summary>
	/// Counts down from 5 so options shrink in the reverse of the display order, ending with the
	/// credits option.
	/// </summary>
	IEnumerator ShrinkStartMenuOptions(int textFontDecreaseStep)
	{
		while (textFontDecreaseStep > 0)
		{
			if (textFontDecreaseStep == 5)
			{
				while ((startGameFullText.fontSize > 0) && (textFontDecreaseStep == 5))
				{
					// From 24 the size drops 22, 20 … 2, then is set to 1, which advances to the
					// next option and disables this text; 12 waits per option.
					if (startGameFullText.fontSize > 2)
					{
						startGameFullText.fontSize -= 2;
					}
					else
					{
						startGameFullText.fontSize = 1;
						textFontDecreaseStep -= 1;
					}

					if (startGameFullText.fontSize == 1)
					{
						startGameFullText.enabled = false;
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontDecreaseStep == 4)
			{
				while ((startGameLimitedText.fontSize > 0) && (textFontDecreaseStep == 4))
				{
					if (startGameLimitedText.fontSize > 2)
					{
						startGameLimitedText.fontSize -= 2;
					}
					else
					{
						startGameLimitedText.fontSize = 1;
						textFontDecreaseStep -= 1;
					}

					if (startGameLimitedText.fontSize == 1)
					{
						startGameLimitedText.enabled = false;
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontDecreaseStep == 3)
			{
				while ((loadSavedGameText.fontSize > 0) && (textFontDecreaseStep == 3))
				{
					if (loadSavedGameText.fontSize > 2)
					{
						loadSavedGameText.fontSize -= 2;
					}
					else
					{
						loadSavedGameText.fontSize = 1;
						textFontDecreaseStep -= 1;
					}

					if (loadSavedGameText.fontSize == 1)
					{
						loadSavedGameText.enabled = false;
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontDecreaseStep == 2)
			{
				while ((viewControlsText.fontSize > 0) && (textFontDecreaseStep == 2))
				{
					if (viewControlsText.fontSize > 2)
					{
						viewControlsText.fontSize -= 2;
					}
					else
					{
						viewControlsText.fontSize = 1;
						textFontDecreaseStep -= 1;
					}

					if (viewControlsText.fontSize == 1)
					{
						viewControlsText.enabled = false;
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
			else if (textFontDecreaseStep == 1)
			{
				while ((viewCreditsText.fontSize > 0) && (textFontDecreaseStep == 1))
				{
					if (viewCreditsText.fontSize > 2)
					{
						viewCreditsText.fontSize -= 2;
					}
					else
					{
						viewCreditsText.fontSize = 1;
						textFontDecreaseStep -= 1;
					}

					if (viewCreditsText.fontSize == 1)
					{
						viewCreditsText.enabled = false;
					}

					yield return new WaitForSeconds(stepInterval);
				}
			}
		}

		// Clearing startMenuDisplayed lets Update act on panel requests.
		isPausing = false;
		startMenuDisplayed = false;
	}

	/// <summary>
	/// Only sets a flag; Update starts the panel on a later frame when startMenuDisplayed is false.
	/// </summary>
	public void StartControlsDisplay()
	{
		displayControls = true;
	}

	public void StartCreditsDisplay()
	{
		displayCredits = true;
	}

	public void StartSaveSlotsDisplay()
	{
		displaySaveSlots = true;
	}

	/// <summary>
	/// Shows the panel and starts Update's timer; the wait afterward has no effect because nothing
	/// follows it.
	/// </summary>
	IEnumerator DisplayControls()
	{
		controlsText.enabled = true;
		isDisplayingControls = true;
		yield return new WaitForSeconds(stepInterval);
	}

	IEnumerator DisplayCredits()
	{
		creditsText.enabled = true;
		isDisplayingCredits = true;
		yield return new WaitForSeconds(stepInterval);
	}

	IEnumerator DisplaySaveSlots()
	{
		saveSlotsText.enabled = true;
		isDisplayingSaveSlots = true;
		yield return new WaitForSeconds(stepInterval);
	}

	/// <summary>
	/// Writes a fresh record for the slot as comma-joined player, total_returns and
	/// current_returns, "1,0,0".
	/// </summary>
	private void CreateSaveFile(string saveSlot)
	{
		int player = 1;
		int total_returns = 0;
		int current_returns = 0;

		saveData = player.ToString() + comma.ToString() + total_returns.ToString() + comma.ToString() + current_returns.ToString();
		PlayerPrefs.SetString(saveSlot, saveData);
	}

	/// <summary>
	/// Returns the first comma field of the slot's record as an int; a missing key gives an empty
	/// string, and that or any non-integer first field makes int.Parse throw.
	/// </summary>
	private int GetSavedLevel(string file)
	{
		saveData = PlayerPrefs.GetString(file);
		saveDataArray = saveData.Split(comma);
		return int.Parse(saveDataArray[0]);
	}

}
