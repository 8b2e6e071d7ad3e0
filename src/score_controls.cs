/*
 * Runs the end-of-level score screen: it builds label strings from player_controls and types them
 * out one character at a time with coroutines, then shows a status line or, on the last level,
 * total deaths. Update is a frame-driven state machine whose flags advance in order, from
 * displayDataPrepared through scoreDisplayComplete, scoreDisplayReset, statusDisplayed,
 * statusDisplayComplete and scoreSceneComplete. Each coroutine clears stepInProgress to let the
 * next step start. On other levels it then shows the save menu and waits for an A, B or C key. It
 * loads or creates that slot in PlayerPrefs as a "level,score,deaths" string, writes the updated
 * totals and calls Recycle, which resets the screen, starts the next level and deactivates this
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class score_controls : MonoBehaviour {
	
	private player_controls playerControls;
	private int totalScore;
	private string displayTotal;
	
	/// <summary>
	/// Shared empty string used to blank texts and labels.
	/// </summary>
	private string empty = string.Empty;
	
	private Text scoreTitleText;
	private Text comboPointsTitleText;
	private Text efficiencyBonusTitleText;
	private Text cleanSweepBonusTitleText;
	private Text goldenAssassinBonusTitleText;
	private Text totalScoreTitleText;
	private Text assassinStatusTitleText;
	
	/// <summary>
	/// Seven labels in display order: score, combo, efficiency, clean sweep, golden assassin,
	/// total, status. Each '*' marks where typing pauses longer and prints a space.
	/// </summary>
	private string[] labels;
	
	private bool displayScore;
	
	private float typingDelay;
	private float typingDelayLong;
	
	/// <summary>
	/// Pauses between typing steps; the long one is the pause before the score lines are cleared.
	/// </summary>
	private float timeToWaitBetweenSteps = 1.4f;
	private float timeToWaitBetweenStepsLong = 2.6f;
	
	private char seperatorChar;
	private char space;
	
	/// <summary>
	/// Per-label character arrays read by the Display coroutines, which replace each '*' with a
	/// space in place.
	/// </summary>
	private char[] scoreChars;
	private char[] comboPointsChars;
	private char[] efficiencyBonusChars;
	private char[] cleanSweepBonusChars;
	private char[] goldenAssassinBonusChars;
	private char[] totalChars;
	private char[] statusChars;
	private char[] totalDeathsChars;
	
	private float zero = 0.0f;
	
	/// <summary>
	/// x is the character cursor shared by every typing coroutine, and i is the step index of
	/// Update's switch. Since x is shared, only the stepInProgress gate keeps two typing runs from
	/// overlapping.
	/// </summary>
	private int x = 0;
	private int i = 0;
	
	private string[] assassinStatuses;
	private int numOfAssassinStatuses;
	
	private int randomChance;
	
	private float stepTimer;
	
	private bool displayDataPrepared;
	private bool stepInProgress;
	private bool statusDisplayed;
	private bool statusDisplayComplete;
	private float timeSinceStatusDisplayComplete;
	private bool scoreDisplayComplete;
	private bool scoreDisplayReset;
	private bool scoreSceneComplete;
	
	private float exitTimer = 0.0f;
	
	private bool scoreSceneExited;
	
	/// <summary>
	/// Seeded so the first frame has a value; Update overwrites it each frame.
	/// </summary>
	private float cachedDeltaTime = 0.02f;

	private string saveData;
	/// <summary>
	/// Final level number: it switches the status line to total deaths, and SaveData stops
	/// advancing the saved level here.
	/// </summary>
	private int numOfLevels = 21;
	private char comma = ',';
	private int numOfDataFigures;
	private string[] saveDataArray;
	private int totalNumOfDeaths_EndOfLevel;
	private int grandTotalDeaths;
	private string grandTotalDeathsDisplay;
	
	private int retrievedTotalNumOfDeaths;
	private int retrievedTotalScore;
	private int retrievedCurrentLevel;
	
	private int newTotalNumOfDeaths;
	private int newTotalScore;
	private int newCurrentLevel;
	
	private int dataFigure_1;
	private int dataFigure_2;
	private int dataFigure_3;
	
	private bool saveMenuDisplayed;
	/// <summary>
	/// Static, so the chosen slot is shared by all instances and outlives any one of them; Start
	/// falls back to the "cs" key when it is empty.
	/// </summary>
	private static string selectedSaveSlot;
	public bool saveSlotSelected;
	private bool saveDataRetrieved;
	private bool saveDataConcurrent;
	
	private bool isFinalLevel;
	
	/// <summary>
	/// Slot names used both as PlayerPrefs keys and as the value stored under "cs".
	/// </summary>
	private string a = "a";
	private string b = "b";
	private string c = "c";
	
	private KeyCode aKey = KeyCode.A;
	private KeyCode bKey = KeyCode.B;
	private KeyCode cKey = KeyCode.C;
	
	private string currentSaveSlot;
	
	private bool isRecycling;
	
	// Use this for initialization
	void Start () {
		playerControls = GameObject.Find("player_pivot_point").GetComponent<player_controls>();
		scoreTitleText = GameObject.Find("score_title_text").GetComponent<Text>();
		comboPointsTitleText = GameObject.Find("combo_points_title_text").GetComponent<Text>();
		efficiencyBonusTitleText = GameObject.Find("efficiency_bonus_title_text").GetComponent<Text>();
		cleanSweepBonusTitleText = GameObject.Find("clean_sweep_bonus_title_text").GetComponent<Text>();
		goldenAssassinBonusTitleText = GameObject.Find("golden_assassin_bonus_title_text").GetComponent<Text>();
		totalScoreTitleText = GameObject.Find("total_score_title_text").GetComponent<Text>();
		assassinStatusTitleText = GameObject.Find("assassin_status_title_text").GetComponent<Text>();
		
		scoreTitleText.text = empty;
		comboPointsTitleText.text = empty;
		efficiencyBonusTitleText.text = empty;
		cleanSweepBonusTitleText.text = empty;
		goldenAssassinBonusTitleText.text = empty;
		totalScoreTitleText.text = empty;
		assassinStatusTitleText.text = empty;
		
		typingDelay = 0.08f;
		typingDelayLong = 0.8f;
		
		seperatorChar = '*';
		space = ' ';
		
		// Blank until Update builds them from the player's figures.
		labels = new string[7];
		labels[0] = empty;
		labels[1] = empty;
		labels[2] = empty; 
		labels[3] = empty; 
		labels[4] = empty;
		labels[5] = empty;
		labels[6] = empty;
		
		// Indexed by playerControls.assassinStatus; entry 9 is filled with a randomly chosen label
		// below.
		numOfAssassinStatuses = 10;
		assassinStatuses = new string[numOfAssassinStatuses];
		assassinStatuses[0] = "Bad";
		assassinStatuses[1] = "Poor";
		assassinStatuses[2] = "Grasshopper";
		assassinStatuses[3] = "Accidentally Dangerous";
		assassinStatuses[4] = "Slightly Lethal";
		assassinStatuses[5] = "Not Bad";
		assassinStatuses[6] = "Talented";
		assassinStatuses[7] = "Lethal";
		assassinStatuses[8] = "Expert";
		
		// The int overload of Random.Range excludes the maximum, so this is 1 to 10. Values 6 to
		// 10 each pick a label, and 1 to 5 (half the outcomes) take the last one.
		randomChance = Random.Range(1, 11);

		if(randomChance == 10){
			assassinStatuses[9] = "Fok Julle Naaiers";
		}else if(randomChance == 9){
			assassinStatuses[9] = "Veins on Juice";
		}else if(randomChance == 8){
			assassinStatuses[9] = "Wet Boy";
		}else if(randomChance == 7){
			assassinStatuses[9] = "Comziwi Killer";
		}else if(randomChance == 6){
			assassinStatuses[9] = "Space Cowboy";
		}else{
			assassinStatuses[9] = "Ace On Lace";
		}
		
		displayScore = true;
		
		// Three fields per slot: level, total score, total deaths.
		numOfDataFigures = 3;
		saveDataArray = new string[numOfDataFigures];
		
		// Restores the slot chosen in an earlier session only if none is set yet.
		if(string.IsNullOrEmpty(selectedSaveSlot) && PlayerPrefs.HasKey("cs")){
			selectedSaveSlot = PlayerPrefs.GetString("cs");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isRecycling){
		
			cachedDeltaTime = Time.deltaTime;
			
			if(displayScore){
			
				// Built once per score screen; Recycle clears displayDataPrepared so the labels
				// are rebuilt.
				if(!displayDataPrepared){
					
					labels[0] = "SCORE:*" + 
								playerControls.baseAchievedScore.ToString();
					
					labels[1] = "COMBO POINTS:*" +
								playerControls.comboPoints.ToString();
								
					labels[2] = "EFFICIENCY BONUS:*" +
								playerControls.efficiencyBonus.ToString();
					
					labels[3] = "CLEAN SWEEP BONUS:*" +
								playerControls.cleanSweepBonus.ToString();
								
					labels[4] = "GOLDEN ASSASSIN BONUS:*" +
								playerControls.goldenAssassinBonus.ToString();
					
					totalScore = playerControls.totalScore;
					
					// Level 1, or no slot, shows only this level's score; otherwise the slot's
					// stored total is added. For example, a stored 1200 plus 300 this level types
					// "TOTAL: 1500".
					if(playerControls.currentLevel == 1 || string.IsNullOrEmpty(selectedSaveSlot)){
						displayTotal = totalScore.ToString();
					}else{
						displayTotal = (GetCurrentTotalScore(selectedSaveSlot) + totalScore).ToString();
					}
					
					labels[5] = "TOTAL:*" + displayTotal;
					
					// assassinStatus must be 0 to 9 to index the ten statuses.
					labels[6] = "STATUS:*" +
								assassinStatuses[playerControls.assassinStatus];

					totalNumOfDeaths_EndOfLevel = playerControls.totalNumOfDeaths_EndOfLevel;

					// On level 21 the status line is replaced by total deaths, read from the slot
					// named under "cs". The stored level must be 21 or 20, or the line reads
					// UNAVAILABLE. isFinalLevel keeps this from running twice.
					if(!isFinalLevel && playerControls.currentLevel == numOfLevels){
						
						GetSaveData(GetCurrentSaveSlot());
						
						if(retrievedCurrentLevel == numOfLevels || retrievedCurrentLevel == (numOfLevels - 1)){
							
							grandTotalDeaths = retrievedTotalNumOfDeaths + totalNumOfDeaths_EndOfLevel;
							
							grandTotalDeathsDisplay = "TOTAL DEATHS:*" + grandTotalDeaths.ToString();
							
						}else{
							grandTotalDeathsDisplay = "TOTAL DEATHS:*UNAVAILABLE";
						}
						
						totalDeathsChars = new char[grandTotalDeathsDisplay.Length];
						totalDeathsChars = grandTotalDeathsDisplay.ToCharArray();
						
						isFinalLevel = true;
					}
					
					scoreChars = new char[labels[0].Length];
					comboPointsChars = new char[labels[1].Length];
					efficiencyBonusChars = new char[labels[2].Length];
					cleanSweepBonusChars = new char[labels[3].Length];
					goldenAssassinBonusChars = new char[labels[4].Length];
					totalChars = new char[labels[5].Length];
					statusChars = new char[labels[6].Length];
					
					scoreChars = labels[0].ToCharArray();
					comboPointsChars = labels[1].ToCharArray();
					efficiencyBonusChars = labels[2].ToCharArray();
					cleanSweepBonusChars = labels[3].ToCharArray();
					goldenAssassinBonusChars = labels[4].ToCharArray();
					totalChars = labels[5].ToCharArray();
					statusChars = labels[6].ToCharArray();
					
					displayDataPrepared = true;
				}
				
				// The timer runs only between steps, so each wait starts when the previous label
				// has finished typing.
				if(!stepInProgress){
					
					stepTimer += cachedDeltaTime;
				}
				
				if(!scoreDisplayComplete && !stepInProgress && stepTimer > timeToWaitBetweenSteps){
					
					// Each case starts one label's coroutine and advances i; case 6 runs after all
					// six are typed, marks the score part done and restarts the timer for the long
					// pause.
					switch(i){
						
						case 0:
						StartCoroutine(DisplayScore());
						i++;
						stepTimer = zero;
						stepInProgress = true;
						break;
						
						case 1:
						StartCoroutine(DisplayComboPoints());
						i++;
						stepTimer = zero;
						stepInProgress = true;
						break;
						
						case 2:
						StartCoroutine(DisplayEfficiencyBonus());
						i++;
						stepTimer = zero;
						stepInProgress = true;
						break;
						
						case 3:
						StartCoroutine(DisplayCleanSweepBonus());
						i++;
						stepTimer = zero;
						stepInProgress = true;
						break;
						
						case 4:
						StartCoroutine(DisplayGoldenAssassinBonus());
						i++;
						stepTimer = zero;
						stepInProgress = true;
						break;
						
						case 5:
						StartCoroutine(DisplayTotal());
						i++;
						stepTimer = zero;
						stepInProgress = true;
						break;
						
						case 6:
						scoreDisplayComplete = true;
						stepTimer = zero;
						break;
					}
				}
				
				if(!statusDisplayed && scoreDisplayComplete) {
					
					// After 2.6 s the six score lines are blanked; 1.4 s later the status or
					// deaths line is typed into the status text.
					if(!scoreDisplayReset && stepTimer > timeToWaitBetweenStepsLong){
						
						scoreTitleText.text = empty;
						comboPointsTitleText.text = empty;
						efficiencyBonusTitleText.text = empty;
						cleanSweepBonusTitleText.text = empty;
						goldenAssassinBonusTitleText.text = empty;
						totalScoreTitleText.text = empty;
						
						stepTimer = zero;
						
						scoreDisplayReset = true;
					}
					
					if(scoreDisplayReset && !statusDisplayed && stepTimer > timeToWaitBetweenSteps){
						
						if(isFinalLevel){
							
							StartCoroutine(DisplayGrandTotalDeaths());
							
						}else{
						
							StartCoroutine(DisplayStatus());
						}
						
						// statusDisplayed keeps the coroutine from being started again; the
						// coroutine itself sets statusDisplayComplete on its last character.
						stepInProgress = true;
						statusDisplayed = true;
					}
				}
				
				if(!scoreSceneComplete && statusDisplayComplete){
					
					timeSinceStatusDisplayComplete += cachedDeltaTime;
					
					// 1.4 s after the status line completes, it is blanked and either the outro
					// starts or the save menu is shown after its own delay.
					if(timeSinceStatusDisplayComplete > timeToWaitBetweenSteps){
					
						assassinStatusTitleText.text = empty;
						
						if(isFinalLevel){
							playerControls.StartOutro();
						}else{
							StartCoroutine(DisplaySaveMenu());
						}
						 
						scoreSceneComplete = true;
					}
				}
				
				// Spread over several frames: wait for the menu, then a key, then load the slot on
				// a later frame, then save and recycle once both flags are set.
				if(scoreSceneComplete && !scoreSceneExited){
					
					exitTimer += cachedDeltaTime;
					
					if(exitTimer > timeToWaitBetweenSteps){
						
						if(saveSlotSelected && saveDataRetrieved){
							
							// Set before saving so this block cannot run again.
							scoreSceneExited = true;
							
							displayScore = false;
							SaveData(selectedSaveSlot);
							
							// Start the next level.
							Recycle();
							
						}else if(saveMenuDisplayed){
							
							if(!saveSlotSelected){
								
								// Only the first of A, B, C found this frame is taken, and the
								// choice is also stored under "cs" for the next session.
								if(Input.GetKeyDown(aKey)){
									
									selectedSaveSlot = a;
									
									PlayerPrefs.SetString("cs", a);
									
									saveSlotSelected = true;
									
								}else if(Input.GetKeyDown(bKey)){
									
									selectedSaveSlot = b;
									
									PlayerPrefs.SetString("cs", b);
									
									saveSlotSelected = true;
									
								}else if(Input.GetKeyDown(cKey)){
									
									selectedSaveSlot = c;
									
									PlayerPrefs.SetString("cs", c);
									
									saveSlotSelected = true;
								}
								
								if(saveSlotSelected){
									
									// Plays this object's audio as confirmation once a slot is
									// chosen.
									GetComponent<AudioSource>().Play();
								}
								
							}else if(!saveDataRetrieved){
								
								// A slot with no key starts as "0,0,0".
								if(!PlayerPrefs.HasKey(selectedSaveSlot)){
									CreateSaveFile(selectedSaveSlot);
								}
								
								// A slot is wiped to zeros and reread when GetSaveData returns
								// false, so SaveData then adds to zero totals. For example, a slot
								// saved at level 3 while playing level 5 is reset.
								saveDataConcurrent = GetSaveData(selectedSaveSlot);
								
								if(!saveDataConcurrent){
									ResetSaveData(selectedSaveSlot);
									GetSaveData(selectedSaveSlot);
								}
								
								saveDataRetrieved = true;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns every display flag, timer, cursor, label and text to its starting value and rerolls
	/// status entry 9. It then starts the next level and hides the screen.
	/// </summary>
	public void Recycle(){
		
		isRecycling = true;
		
		scoreTitleText.text = empty;
		comboPointsTitleText.text = empty;
		efficiencyBonusTitleText.text = empty;
		cleanSweepBonusTitleText.text = empty;
		goldenAssassinBonusTitleText.text = empty;
		totalScoreTitleText.text = empty;
		assassinStatusTitleText.text = empty;
		
		labels[0] = empty;
		labels[1] = empty;
		labels[2] = empty; 
		labels[3] = empty; 
		labels[4] = empty;
		labels[5] = empty;
		labels[6] = empty;
		
		x = 0;
		i = 0;
		
		displayDataPrepared = false;
		stepInProgress = false;
		stepTimer = zero;
		statusDisplayed = false;
		statusDisplayComplete = false;
		timeSinceStatusDisplayComplete = zero;
		scoreDisplayReset = false;
		scoreSceneComplete = false;
		scoreDisplayComplete = false;
		displayScore = true;
		
		exitTimer = zero;
		
		scoreSceneExited = false;
		
		randomChance = Random.Range(1, 11);

		if(randomChance == 10){
			assassinStatuses[9] = "Fuck Hitler";
		}else if(randomChance == 9){
			assassinStatuses[9] = "Veins on Juice";
		}else if(randomChance == 8){
			assassinStatuses[9] = "Wet Boy";
		}else if(randomChance == 7){
			assassinStatuses[9] = "Comziwi Killer";
		}else if(randomChance == 6){
			assassinStatuses[9] = "Space Cowboy";
		}else{
			assassinStatuses[9] = "Ace Assassin";
		}
		
		saveMenuDisplayed = false;
		
		// Reset data variables.
		dataFigure_1 = 0;
		dataFigure_2 = 0;
		dataFigure_3 = 0;
		saveSlotSelected = false;
		saveDataRetrieved = false;
		saveDataConcurrent = false;
		
		isRecycling = false;
		
		// Passes the next level number; once the object is inactive, Unity stops calling its
		// Update.
		playerControls.StartLevel(playerControls.currentLevel + 1);
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Waits 0.08 s before each character, or 0.8 s before a '*' (printed as a space), appending
	/// one per step. Finishing clears stepInProgress so Update's next step can begin.
	/// </summary>
	private IEnumerator DisplayScore() {
		
		x = 0;

		while(x < scoreChars.Length){
			
			if(scoreChars[x] == seperatorChar){
				scoreChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			scoreTitleText.text += scoreChars[x];
			x++;
		}
		
		stepInProgress = false;
	}
	
	/// <summary>
	/// Same typing loop as DisplayScore, for the combo label.
	/// </summary>
	private IEnumerator DisplayComboPoints() {
		
		x = 0;
		
		while(x < comboPointsChars.Length){
			
			if(comboPointsChars[x] == seperatorChar){
				comboPointsChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			comboPointsTitleText.text += comboPointsChars[x];
			x++;
		}
		
		stepInProgress = false;
	}
	
	/// <summary>
	/// Same typing loop, for the efficiency label.
	/// </summary>
	private IEnumerator DisplayEfficiencyBonus() {
		
		x = 0;
		
		while(x < efficiencyBonusChars.Length){
			
			if(efficiencyBonusChars[x] == seperatorChar){
				efficiencyBonusChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			efficiencyBonusTitleText.text += efficiencyBonusChars[x];
			x++;
		}
		
		stepInProgress = false;
	}
	
	/// <summary>
	/// Same typing loop, for the clean sweep label.
	/// </summary>
	private IEnumerator DisplayCleanSweepBonus() {
		
		x = 0;

		while(x < cleanSweepBonusChars.Length){
			
			if(cleanSweepBonusChars[x] == seperatorChar){
				cleanSweepBonusChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			cleanSweepBonusTitleText.text += cleanSweepBonusChars[x];
			x++;
		}
		
		stepInProgress = false;
	}
	
	/// <summary>
	/// Same typing loop, for the golden assassin label.
	/// </summary>
	private IEnumerator DisplayGoldenAssassinBonus() {
		
		x = 0;
		
		while(x < goldenAssassinBonusChars.Length){
			
			if(goldenAssassinBonusChars[x] == seperatorChar){
				goldenAssassinBonusChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			goldenAssassinBonusTitleText.text += goldenAssassinBonusChars[x];
			x++;
		}
		
		stepInProgress = false;
	}
	
	/// <summary>
	/// Same typing loop, for the total label.
	/// </summary>
	private IEnumerator DisplayTotal() {
		
		x = 0;
		
		while(x < totalChars.Length){
			
			if(totalChars[x] == seperatorChar){
				totalChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			totalScoreTitleText.text += totalChars[x];
			x++;
		}
		
		stepInProgress = false;
	}
	
	private IEnumerator DisplayStatus() {
		
		x = 0;
		
		while(x < statusChars.Length){
			
			if(statusChars[x] == seperatorChar){
				statusChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			assassinStatusTitleText.text += statusChars[x];
			
			// Set as the last character is appended, which starts Update's exit countdown.
			if(x == (statusChars.Length - 1)){
				statusDisplayComplete = true;
			}
			
			x++;
		}
		
		stepInProgress = false;
	}
	
	/// <summary>
	/// Types the deaths line into the status text in place of the status.
	/// </summary>
	private IEnumerator DisplayGrandTotalDeaths() {
		
		x = 0;
		
		while(x < totalDeathsChars.Length){
			
			if(totalDeathsChars[x] == seperatorChar){
				totalDeathsChars[x] = space;
				yield return new WaitForSeconds(typingDelayLong);
			}else{
				yield return new WaitForSeconds(typingDelay); 
			}
			
			assassinStatusTitleText.text += totalDeathsChars[x];
			
			if(x == (totalDeathsChars.Length - 1)){
				statusDisplayComplete = true;
			}
			
			x++;
		}
		
		stepInProgress = false;
	}
	
	/// <summary>
	/// Waits 1.8 s, then tells the object named "save-menu" to show itself; saveMenuDisplayed
	/// unlocks key input in Update.
	/// </summary>
	private IEnumerator DisplaySaveMenu(){
		
		yield return new WaitForSeconds(1.8f);
		
		GameObject.Find("save-menu").GetComponent<save_menu_controls>().DisplaySaveMenu();
		
		saveMenuDisplayed = true;
	}

	/// <summary>
	/// Writes "0,0,0" as the slot's level, score and deaths.
	/// </summary>
	private void CreateSaveFile(string saveSlot){
		
		dataFigure_1 = 0;
		dataFigure_2 = 0;
		dataFigure_3 = 0;
	
		saveData = dataFigure_1.ToString() + comma.ToString() + dataFigure_2.ToString() + comma.ToString() + dataFigure_3.ToString();
		
		PlayerPrefs.SetString(saveSlot, saveData);
	}
	
	/// <summary>
	/// The saved level is the next one to play, capped at 21; score and deaths are this level's
	/// values added to the retrieved ones. For example, level 4 with 500 points and 2 deaths on a
	/// slot holding 4,1200,7 saves "5,1700,9".
	/// </summary>
	private void SaveData(string saveSlot){
			
		if(playerControls.currentLevel == numOfLevels){
			newCurrentLevel = playerControls.currentLevel;
		}else{
			newCurrentLevel = playerControls.currentLevel + 1;
		}
		
		newTotalScore = playerControls.totalScore + retrievedTotalScore;
		
		newTotalNumOfDeaths = totalNumOfDeaths_EndOfLevel + retrievedTotalNumOfDeaths;
	
		dataFigure_1 = newCurrentLevel;
		dataFigure_2 = newTotalScore;
		dataFigure_3 = newTotalNumOfDeaths;
	
		saveData = dataFigure_1.ToString() + comma.ToString() + dataFigure_2.ToString() + comma.ToString() + dataFigure_3.ToString();
		
		PlayerPrefs.SetString(saveSlot, saveData);
	}
	
	private void SaveCurrentSaveSlot(string saveSlot){
		
		PlayerPrefs.SetString("cs", saveSlot);
	}
	
	/// <summary>
	/// Reads the slot name stored under "cs" afresh from PlayerPrefs.
	/// </summary>
	private string GetCurrentSaveSlot(){
		
		currentSaveSlot = PlayerPrefs.GetString("cs");
		
		return currentSaveSlot;
	}
	
	/// <summary>
	/// Parses the slot's "level,score,deaths" string into the retrieved fields, then reports
	/// whether it fits the current level: false on level 1 or when the stored level is lower.
	/// </summary>
	private bool GetSaveData(string file){
		
		saveData = PlayerPrefs.GetString(file);
		
		saveDataArray = saveData.Split(comma);
		
		dataFigure_1 = int.Parse(saveDataArray[0]);
		
		dataFigure_2 = int.Parse(saveDataArray[1]);
		
		dataFigure_3 = int.Parse(saveDataArray[2]);

		retrievedCurrentLevel = dataFigure_1;
		retrievedTotalScore = dataFigure_2;
		retrievedTotalNumOfDeaths = dataFigure_3;

		if(playerControls.currentLevel == 1){
			return false;
		}else if(retrievedCurrentLevel < playerControls.currentLevel){
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Same zeroed write as CreateSaveFile, used to discard a mismatched slot.
	/// </summary>
	private void ResetSaveData(string saveSlot){
		
		dataFigure_1 = 0;
		dataFigure_2 = 0;
		dataFigure_3 = 0;
	
		saveData = dataFigure_1.ToString() + comma.ToString() + dataFigure_2.ToString() + comma.ToString() + dataFigure_3.ToString();
		
		PlayerPrefs.SetString(saveSlot, saveData);
	}
	
	/// <summary>
	/// Reads only the second field, the stored total score.
	/// </summary>
	private int GetCurrentTotalScore(string file){
		
		saveData = PlayerPrefs.GetString(file);
		
		saveDataArray = saveData.Split(comma);
		
		return int.Parse(saveDataArray[1]);
	}
}
