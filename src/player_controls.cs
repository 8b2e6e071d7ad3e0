using System.Collections; //for IEnumerators
using System.Collections.Generic; //for Lists
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Drives the player ship in a level: input, steering and firing, pause, death and restart, the
/// start and title effects, and the end-of-level score and rank. Restarting the same level resets
/// state here through Recycle rather than reloading the scene.
/// </summary>
public class player_controls : MonoBehaviour
{
	//GAMEPLAY EDIT MODE boolean
	public bool isGameplayEditMode;



	//LEVEL NUMBER
	public int currentLevel;



	//cached Time.deltaTime
	private float cachedDeltaTime=0.02f;



	//player object transform
	private Transform player;

	//player object movement variables
	private Vector3 startPosition;
	private Quaternion defaultRotation;
	private SpriteRenderer playerRenderer;
	private PolygonCollider2D playerColl;
	private float opacityChangeRate;
	private float decreaseAmount;
	private Color playerColor;
	private Color defaultPlayerColor;
	private bool freezeMovement=true;
	private float movementSpeed=6.2f;
	private float turnRadius=0.65f;
	private float radiusExtension=0.05f;

	//player particle fx banks
	private ParticleSystem playerParticles;
	private Transform playerParticlesTransform;
	private Vector3 playerParticlesStorageArea;



	//PAUSE MENU settings
	private GameObject pauseMenu;
	private Vector3 pauseMenuPosition=Vector3.zero;//Starting position for pause menu
	private float defaultVolume;
	private float pauseVolume;
	private AudioSource pauseSoundEffect;
	private float pauseSoundEffectPitch;//playback speed; 1 is normal speed, more than 1 is faster, less than 1 is slower
	private float unpauseSoundEffectPitch;
	private Vector3 impactPosition;



	//player movement booleans
	private bool deathEffectsPlayed;
	private bool rightKeyPressed;
	private bool leftKeyPressed;


	//player movement and fire booleans
	private bool spaceKeyPressed;
	private bool enterKeyPressed;


	//control escape key press for quitting app
	private bool escKeyPressed;


	//bullet, missile, level pause, and scene restart booleans
	private bool fireBulletsKeyPressed;
	public bool fireMissilesKeyPressed;
	private bool pauseKeyPressed;
	private bool unpauseKeyPressed;
	private bool restartKeyPressed;


	//cached booleans for main controls
	private bool cachedLeftKeyPressed;
	private bool cachedRightKeyPressed;
	private bool isSteeringSpacecraft;


	//booleans and key values for game steering capability
	private KeyCode leftKey=KeyCode.LeftArrow;
	private KeyCode rightKey=KeyCode.RightArrow;
	private KeyCode spaceKey=KeyCode.Space;
	private KeyCode enterKey=KeyCode.Return;
	private KeyCode escKey=KeyCode.Escape;
	private KeyCode fireBulletsKey=KeyCode.Space;
	private KeyCode fireMissilesKey=KeyCode.LeftShift;


	//booleans and key value for game pause
	private KeyCode pauseKey=KeyCode.P;
	private KeyCode restartKey=KeyCode.R;
	private bool isRestartingScene;
	public bool paused=false;


	//weapon slinging permissions
	public bool bulletFireEnabled=true;
	public bool missileFireEnabled=true;


	//regular update mode variables
	private float zero=0f;
	private float one=1f;
	private Vector3 tempVector3;


	//fire bullets script
	private player_projectiles_pool_controls playerProjPoolControls;
	private bool fireBullets=false;//reset to false once bullets are fired


	//fire missiles script
	private bool fireMissiles=false;//reset to false once missiles are fired


	//keep track of player spacecraft rotation
	private float rotationSpeed=125f;
	private float slowRotationSpeed=35f;
	private Vector3 defaultLeft;
	private Vector3 defaultRight;
	private Vector3 slowLeft;
	private Vector3 slowRight;
	private float localRotationZ;


	//levelComplete() variables
	private exit_portal_controls exitPortalControls;
	public bool enteredExitPortal;
	private float timeSinceEnteredExitPortal;
	private float exitPortalWaitTime=1f;
	private bool levelComplete;
	private bool completionActionsTaken;


	//changing light level of player's point light
	private Light pointLight;
	private float pointLightIntensity;
	private Color defaultPointLightColor;
	public bool fadeOutPointLight;
	private float fadeOutMultiplier=1.1f;
	private float defaultPointLightIntensity;
	private float minPointLightIntensity=0.5f;


	//player death actions flags
	public bool playerDied;
	private Color colorUponPlayerDeath;//set in Start()
	private bool deathActionsTaken;
	private bool collisionDetected;
	private float timeSinceCollision;
	private float smallIncrement=0.03f;


	//camera shake
	private camera_controls cameraControls;


	//scoring variables
	private GameObject scoreScene;
	public int baseAchievedScore;
	private int baseAchievableScore;
	private float time;
	private int playerRunAverage=28;//seconds...in future, perhaps make it dependant on each level's specified run avg
	private int maxQuickTimeValue=750;
	private int minQuickTimeValue=0;
	private int extraTimeNeededInt;//nearest whole number of extra time needed for player to meet run avg
	private int extraTimeNeededUnitPenalty=120;
	private int kills;
	private int numOfEnemies;
	private int coinsCollected;
	private int numOfCoins=5;//5 per level
	private int distanceInt;
	private int minEnemyValue=500;//base value per enemy killed
	private int maxEnemyValue=1800;//max per enemy killed
	private int distanceToEnemyUnitPenalty=80;
	private int baseCoinValue=500;
	private int bonusCoinValue=250;


	//Gameplay scoring finalized and display
	private Text gameplayScoreText;
	public bool enableScoreDisplay;
	public bool disableScoreDisplay;
	public int score;
	private int pointsToAdd;


	//rapid kill scoring
	public int rapidKillCount;
	private int cachedRapidKillCount;
	private float timeSinceLastRapidKill;
	private float maxRapidKillDelay=2.5f;//seconds
	private bool trackingRapidKills;
	private int numOfComboKillings;
	private int comboKillingBaseValue=175;
	private int newComboBonus;
	private int rapidKillCountMultiplier=2;
	public int comboPoints;


	//player maneuvering efficiency...again, in future, perhaps make it dependant on each level's specified base efficiency value
	public int efficiencyBonus;


	//deaths total--numOfDeaths local to every level, totalNumOfDeaths kept track of across all levels
	private int numOfDeaths;
	public int totalNumOfDeaths_EndOfLevel;//named this way as reminder to re-set totalDeaths to 0 at beginning of each new level loaded
	/// <summary>
	/// This is static, so it survives scene loads and restarts, while numOfDeaths is reset with the
	/// instance. It is copied out at level completion.
	/// </summary>
	private static int totalNumOfDeaths=0;//this total is held in this script and persists since static even though local to each level
	private int totalAchievableCoinValue=5750;
	private int deathTotalBonus;
	private int maxDeathTotalBonus=2000;
	private int deathPenalty=200;


	//total score initial calculation before status determination
	public int totalScore;


	//status determination (also takes into consideration if baseAchievedScore>=baseAchievableScore)
	public int assassinStatus;
	private int baseAchievableEnemyValue;
	private float pctOfCoinsCollected;
	private float pctOfEnemiesKilled;
	public int cleanSweepBonus;
	private int cleanSweepBonusValue=2500;
	public int goldenAssassinBonus;
	private int goldenAssassinBonusValue=1800;


	//place holder variables
	private int x;
	private int i;
	private int j;
	private int k;
	private int oneInt=1;

    private int numOfBulletsToFire=4;
    private AudioSource bulletFireSoundEffect;
    private float bulletFireDelay=0.05f;

    private AudioSource diePlayerSoundEffect;


	//floatingPoints text variables
	private Text floatingPoints1Text;
	private Text floatingPoints2Text;
	private Text floatingPoints3Text;
	private bool floatingPoints1TextActive;
	private bool floatingPoints2TextActive;
	private bool floatingPoints3TextActive;
	private RectTransform floatingPoints1TextRectTransform;
	private RectTransform floatingPoints2TextRectTransform;
	private RectTransform floatingPoints3TextRectTransform;
	private Vector2 floatingPoints1StartingPivotPoints;
	private Vector2 floatingPoints2StartingPivotPoints;
	private Vector2 floatingPoints3StartingPivotPoints;
	private Vector2 floatingPoints1CurrentPivotPoints;
	private Vector2 floatingPoints2CurrentPivotPoints;
	private Vector2 floatingPoints3CurrentPivotPoints;
	private float pivotPointHorizRateChange;
	private float pivotPointVertRateChange;
	private float floatingsPointsFadeOutRate=3.3f;
	private float timeToFadeOutFloatingPoints=0.8f;
	private float timeSinceFloatingPoints1Active;
	private float timeSinceFloatingPoints2Active;
	private float timeSinceFloatingPoints3Active;
	private Color tempColor1;
	private Color tempColor2;
	private Color tempColor3;
	private string plus="+";
	private string pts="pts";
	private int pt=1;
	private float pointsDelay=0.01f;
	private int numOfPtsToApplyIncrementFx=30;


	//startText UI variables
	private GameObject start;
	private bool startEnabled;
	private float timeSinceStartEnabled;
	private float startFlashTimer;
	private float timeToFlashStart=0.1f;//seconds
	private Text startText;
	private bool startTextOn;
	private bool startTextOff;
	private Color startDefaultColor;
	private Color startCurrentColor;
	private float timeToStartGameplay=1.5f;
	private bool gameplayStarted;


	//restartHelpText UI variables
	private Text restartHelpText;
	private bool restartHelpFlashing;
	private float restartHelpFlashTimer;
	private float flashTextTimeToChangeHue=0.05f;
	private Color restartHelpDefaultColor;
	private Color restartHelpCurrentColor;
	private Shadow restartHelpTextShadow;
	private Color restartHelpShadowStartColor;
	private Color restartHelpShadowCurrentColor;


	//graduated colors array for flashing text effect
	private int numOfGraduatedFloats;
	private float[] graduatedFloats;
	private float hueIncrement;
	private float tempFloat;
	private bool hueGoingUp;
	private bool hueGoingDown;


	//titleText
	private Text titleText;
	private Shadow titleTextShadow;
	private Color titleTextCurrentColor;
	private Color titleTextShadowCurrentColor;
	private Color titleTextDefaultColor;
	private Color titleTextShadowDefaultColor;
	private float titleFadeOffset=0.01f;
	private float titleFadeRate=98f;
	private bool fadeOutTitle;
	private bool titleFadedOut;
	private bool isDisplayingTitle=true;
	private float titleTextFlashTimer;
	private bool titleTextHueGoingUp=true;
	private bool titleTextHueGoingDown;
	private int titleTextGraduatedFloatsIndex;
	private float currentTitleTextGraduatedFloat;


	//levelTitles
	private int numOfLevels;
	private string[] levelTitles;
	private string[] alt; //alt level titles, chosen randomly


	//scripts
	//achievement_controls
	private GameObject[] assassinCoins;
	//enemy-related
	private GameObject[] enemies;
	private string enemySlider="enemy_slider";
	private string enemyPinky="enemy_pinky";
	private string enemyFalcon="enemy_falcon";
	private string enemyBeatCop="enemy_beat_cop";

	//lists of enemy types
	private List<GameObject> sliderEnemies=new List<GameObject>();
	private List<GameObject> pinkyEnemies=new List<GameObject>();
	private List<GameObject> falconEnemies=new List<GameObject>();
	private List<GameObject> beatCopEnemies=new List<GameObject>();

	//scripts
	private background_parallax_controls backgroundSection1Controls;
	private background_parallax_controls backgroundSection2Controls;
	private midground_parallax_controls midgroundSection1Controls;
	private midground_parallax_controls midgroundSection2Controls;
	private space_rocks_controls spaceRocksControls;
	private bool isRecycling;

	void Start()
	{
		//LEVEL NUMBER
		currentLevel=int.Parse(SceneManager.GetActiveScene().name);



		//PLAYER
		player=transform;
		startPosition=player.position;
		defaultRotation=player.rotation;
		playerRenderer=GameObject.Find("player_animations").GetComponent<Renderer>() as SpriteRenderer;
		playerColl=GetComponent<PolygonCollider2D>();
		opacityChangeRate=2.1f;
		playerColor=playerRenderer.color;
		defaultPlayerColor=playerColor;

		//PARTICLES
		playerParticlesTransform=GameObject.Find("player_particles").GetComponent<Transform>();
		// The particle object is parked 200 units down and left of the start position when idle.
		// Recycle returns it there.
		playerParticlesStorageArea=new Vector3(startPosition.x-200f, startPosition.y-200f, 0f);
		playerParticles=playerParticlesTransform.GetComponent<ParticleSystem>();
		playerParticlesTransform.position=playerParticlesStorageArea;



		//PAUSE MENU
		pauseMenu=GameObject.Find("pause_menu");
		pauseMenu.SetActive(false);
		defaultVolume=GameObject.Find("level_track").GetComponent<AudioSource>().volume;
		// The level track drops to one third of its volume while paused.
		pauseVolume=defaultVolume/3f;
		pauseSoundEffect=GameObject.Find("pause_sound_effect").GetComponent<AudioSource>();
		pauseSoundEffectPitch=0.7f;
		unpauseSoundEffectPitch=1f;



		//BULLETS & MISSLES
		playerProjPoolControls=GameObject.Find("player_projectiles_pool").GetComponent<player_projectiles_pool_controls>();



		//MAIN CONTROLS
		defaultLeft=new Vector3(0f, 0f, rotationSpeed);
		// These are turn rates in degrees per second; each steering frame turns by the rate times
		// the frame time. For example, at 50 fps 125*0.02 = 2.5 degrees, and the slow rate is
		// 35*0.02 = 0.7 degrees.
		defaultRight=new Vector3(0f, 0f, -rotationSpeed);
		slowLeft=new Vector3(0f, 0f, slowRotationSpeed);
		slowRight=new Vector3(0f, 0f, -slowRotationSpeed);



		//PORTAL
		exitPortalControls=GameObject.Find("exit_portal").GetComponent<exit_portal_controls>();



		//POINT LIGHT
		pointLight=GameObject.Find("player_point_light").GetComponent<Light>();
		defaultPointLightColor=pointLight.color;
		defaultPointLightIntensity=pointLight.intensity;
		colorUponPlayerDeath=new Color();
		// If parsing fails, colorUponPlayerDeath is left as the default color.
		ColorUtility.TryParseHtmlString("#553787FF", out colorUponPlayerDeath);



		//CAMERA SHAKE
		cameraControls=GameObject.Find("camera").GetComponent<camera_controls>();



		//SCORING
		//score_scene game object
		scoreScene=GameObject.Find("score_scene");
		scoreScene.SetActive(false);


		//score variables
		gameplayScoreText=GameObject.Find("gameplay_score_text").GetComponent<Text>();
		gameplayScoreText.text="0pts";


		//BULLET FIRE SOUND EFFECTS
		bulletFireSoundEffect=GetComponent<AudioSource>();


		//PLAYER DEATH SOUND EFFECT
		diePlayerSoundEffect=GameObject.Find("die_player_sound_effect").GetComponent<AudioSource>();


		//FLOATING POINTS
		floatingPoints1Text=GameObject.Find("floating_points_1_text").GetComponent<Text>();
		floatingPoints2Text=GameObject.Find("floating_points_2_text").GetComponent<Text>();
		floatingPoints3Text=GameObject.Find("floating_points_3_text").GetComponent<Text>();
		floatingPoints1Text.text=string.Empty;
		floatingPoints2Text.text=string.Empty;
		floatingPoints3Text.text=string.Empty;
		floatingPoints1TextRectTransform=floatingPoints1Text.GetComponent<RectTransform>();
		floatingPoints2TextRectTransform=floatingPoints2Text.GetComponent<RectTransform>();
		floatingPoints3TextRectTransform=floatingPoints3Text.GetComponent<RectTransform>();
		floatingPoints1StartingPivotPoints=new Vector2(floatingPoints1TextRectTransform.pivot.x, floatingPoints1TextRectTransform.pivot.y);
		floatingPoints2StartingPivotPoints=new Vector2(floatingPoints2TextRectTransform.pivot.x, floatingPoints2TextRectTransform.pivot.y);
		floatingPoints3StartingPivotPoints=new Vector2(floatingPoints3TextRectTransform.pivot.x, floatingPoints3TextRectTransform.pivot.y);
		floatingPoints1Text.enabled=false;
		floatingPoints2Text.enabled=false;
		floatingPoints3Text.enabled=false;
		pivotPointHorizRateChange=0.15f;
		pivotPointVertRateChange=5.5f;



		//START UI TEXT
		start=GameObject.Find("start");
		startEnabled=true;


		//startText UI text
		startText=GameObject.Find("start_text").GetComponent<Text>();
		startTextOn=true;


		//restartHelpText
		restartHelpText=GameObject.Find("restart_help_text").GetComponent<Text>();
		restartHelpDefaultColor=restartHelpText.color;
		restartHelpCurrentColor=restartHelpDefaultColor;
		restartHelpTextShadow=restartHelpText.GetComponent<Shadow>();
		restartHelpShadowStartColor=restartHelpTextShadow.effectColor;
		restartHelpShadowCurrentColor=restartHelpShadowStartColor;
		restartHelpText.enabled=false;


		//titleText
		titleText=GameObject.Find("title_text").GetComponent<Text>();
		titleTextShadow=titleText.GetComponent<Shadow>();
		titleTextCurrentColor=titleText.color;
		titleTextShadowCurrentColor=titleTextShadow.effectColor;
		titleTextDefaultColor=titleTextCurrentColor;
		titleTextShadowDefaultColor=titleTextShadowCurrentColor;
		isDisplayingTitle=true;


		//GRADUATED COLOR ARRAY FOR FLASHING TEXT EFFECT
		numOfGraduatedFloats=10;
		graduatedFloats=new float[numOfGraduatedFloats];
		hueIncrement=0.05f;
		tempFloat=0.5f;

		//get graduated hues for restart helper text
		for (i=0;i<numOfGraduatedFloats;i++)
		{
			// This fills graduatedFloats with 0.5, 0.55, ..., 0.95, ten steps of 0.05. The flash
			// effects sweep the text's red and the shadow's green back and forth across these
			// values.
			graduatedFloats[i]=tempFloat;
			tempFloat+=hueIncrement;
		}

		i=0;

		//set the first current color
		tempFloat=graduatedFloats[i];
		restartHelpCurrentColor.r=tempFloat;
		restartHelpText.color=restartHelpCurrentColor;
		restartHelpShadowCurrentColor.g=tempFloat;
		restartHelpTextShadow.effectColor=restartHelpShadowCurrentColor;
		// The first hue was just applied, so the restart flash continues from index 1.
		i++;

		hueGoingUp=true;


		//set current title text
		currentTitleTextGraduatedFloat=graduatedFloats[titleTextGraduatedFloatsIndex];
		titleTextCurrentColor.r=currentTitleTextGraduatedFloat;
		titleText.color=titleTextCurrentColor;
		titleTextShadowCurrentColor.g=currentTitleTextGraduatedFloat;
		titleTextShadow.effectColor=titleTextShadowCurrentColor;



		//LEVEL TITLES
		numOfLevels=21;
		// The arrays are sized one larger so a level number can index them directly, and slot 0
		// stays unused. A currentLevel outside 1 to 21 throws below.
		levelTitles=new string[numOfLevels+1];
		alt=new string[numOfLevels+1];
		levelTitles[1]="Fornax";
		levelTitles[2]="Magellan";
		levelTitles[3]="Berenices";
		levelTitles[4]="Reticulum";
		levelTitles[5]="Laevens";
		levelTitles[6]="Venatici";
		levelTitles[7]="Phoenix";
		levelTitles[8]="Tucana";
		levelTitles[9]="Cetus";
		levelTitles[10]="Hydra";
		levelTitles[11]="Pictoris";
		levelTitles[12]="Grus";
		levelTitles[13]="Indus";
		levelTitles[14]="Pegasus";
		levelTitles[15]="Triangulum";
		levelTitles[16]="Columba";
		levelTitles[17]="Horologium";
		levelTitles[18]="Segue";
		levelTitles[19]="Ursa";
		levelTitles[20]="Leo";
		levelTitles[21]="Virgo";



		//ALT LEVEL TITLES
		if (UnityEngine.Random.Range(1,101)!=33)
		{
			titleText.text=levelTitles[currentLevel];
		}
		else
		{
			alt[1]="Mainila Shells";
			alt[2]="Katyn";
			alt[3]="Tpajax";
			alt[4]="Kurcha";
			alt[5]="Iguala Mass";
			alt[6]="Northwoods";
			alt[7]="Rastanski Lozja";
			alt[8]="Reichstag";
			alt[9]="Susannah";
			alt[10]="Nero's Burning";
			alt[11]="Gleiwitz";
			alt[12]="Ryazan";
			alt[13]="Remember the Maine";
			alt[14]="Masada";
			alt[15]="Puumala Outpost";
			alt[16]="Diaz Pascoli";
			alt[17]="Soacha Positives";
			alt[18]="Tonkin";
			alt[19]="Piazza Fontana";
			alt[20]="Gladio";
			alt[21]="Mukden";
			titleText.text=alt[currentLevel];
		}



		//GAMEPLAY SCORING
		//assassin coins
		assassinCoins=GameObject.FindGameObjectsWithTag("Achievement");

		//enemies
		enemies=GameObject.FindGameObjectsWithTag("Enemy");
		numOfEnemies=enemies.Length;

		//*YOU'RE STILL ONLY EXPECTED TO ELIMINATE ABOUT 80% OF ENEMIES FOR HIGHEST SCORE
		baseAchievableEnemyValue=numOfEnemies*((minEnemyValue+maxEnemyValue)/2);

		//place each enemy into list of its type
		foreach(GameObject enemy in enemies)
		{
			if (enemy.name==enemySlider)
			{
				sliderEnemies.Add(enemy);
			}
			else if (enemy.name==enemyPinky)
			{
				pinkyEnemies.Add(enemy);
			}
			else if (enemy.name==enemyFalcon)
			{
				falconEnemies.Add(enemy);
			}
			else if (enemy.name==enemyBeatCop)
			{
				beatCopEnemies.Add(enemy);
			}
		}



		//CACHE SCRIPTS
		//parallax_controls
		backgroundSection1Controls=GameObject.FindGameObjectWithTag("BgSection1").GetComponent<background_parallax_controls>();
		backgroundSection2Controls=GameObject.FindGameObjectWithTag("BgSection2").GetComponent<background_parallax_controls>();
		midgroundSection1Controls=GameObject.FindGameObjectWithTag("MgSection1").GetComponent<midground_parallax_controls>();
		midgroundSection2Controls=GameObject.FindGameObjectWithTag("MgSection2").GetComponent<midground_parallax_controls>();
		//space_rocks_controls
		spaceRocksControls=GameObject.Find("space_rocks").GetComponent<space_rocks_controls>();



		//GAMEPLAY EDIT MODE
		if (isGameplayEditMode)
		{
			SetLevelEditMode();
		}
	}



	void Update()
	{

		//non paused only unpause-triggering activity
		if (!isGameplayEditMode)
		{
			//main controls
			if (!playerDied && !levelComplete && !isRecycling)
			{
				//pause triggering activity
				if (!paused)
				{
					// Pause input is read only while the ship is alive and the level is not
					// complete. Pause and unpause themselves are applied after the gameplay block,
					// even while paused.
					if (Input.GetKeyDown(pauseKey))
					{
						pauseKeyPressed=true;
					}
				}
				//unpause triggering activity
				else
				{
					if (Input.GetKeyDown(pauseKey))
					{
						unpauseKeyPressed=true;
					}
				}
			}



			//only when not paused
			if (!paused && !isRecycling)
			{
				//cache Time.deltaTime referenced multiple times in controls below
				cachedDeltaTime=Time.deltaTime;



				//incrementer for time until point of recycling
				time+=cachedDeltaTime;



				//enable/disable score display handlers
				if (enableScoreDisplay)
				{
					gameplayScoreText.enabled=true;
					enableScoreDisplay=false;
				}
				if (disableScoreDisplay)
				{
					gameplayScoreText.enabled=false;
					disableScoreDisplay=false;
				}



				//allow gameplay after a period of time
				if (startEnabled && !gameplayStarted)
				{
					//adjust timeSinceStartEnabled for start()
					timeSinceStartEnabled+=cachedDeltaTime;

					//after the flashing for the start text is activated
					if (timeSinceStartEnabled>timeToStartGameplay)
					{
						// After 1.5 s the start prompt hides, the ship is released, and the exit
						// portal is recycled. gameplayStarted keeps this from repeating.
						start.SetActive(false);
						startEnabled=false;

						//get the ship moving, allow player to move ship
						freezeMovement=false;

						//launch exitPortal relative quick time area dot
						exitPortalControls.Recycle();

						gameplayStarted=true;
					}


					//flashing of the start text
					startFlashTimer+=cachedDeltaTime;
					// The start text toggles every 0.1 s, so it shows and hides about fifteen
					// times before play begins.
					if (startFlashTimer>timeToFlashStart)
					{
						if (startTextOn)
						{
							startText.enabled=false;
							startTextOn=false;
							startTextOff=true;
						}
						else if (startTextOff)
						{
							startText.enabled=true;
							startTextOff=false;
							startTextOn=true;
						}
						startFlashTimer=zero;
					}


					//fade out title on startScene
					if (!titleFadedOut && !fadeOutTitle)
					{
						// The title fade starts 0.01 s before gameplay begins, so it overlaps the
						// hand-off.
						if (timeSinceStartEnabled>(timeToStartGameplay-titleFadeOffset))
						{
							fadeOutTitle=true;
						}
					}
				}



				//flashing title text
				if (isDisplayingTitle)
				{
					titleTextFlashTimer+=cachedDeltaTime;
					//change color of title only once per flashTextTimeToChangeHue...otherwise too fast
					if (titleTextFlashTimer>flashTextTimeToChangeHue)
					{
						//reset titleTextFlashTimer for use in the next iteration
						titleTextFlashTimer=zero;

						//set current title colors
						currentTitleTextGraduatedFloat=graduatedFloats[titleTextGraduatedFloatsIndex];
						titleTextCurrentColor.r=currentTitleTextGraduatedFloat;
						titleText.color=titleTextCurrentColor;
						titleTextShadowCurrentColor.g=currentTitleTextGraduatedFloat;
						titleTextShadow.effectColor=titleTextShadowCurrentColor;

						//prepare next iteration
						//set hue going up or down
						//flag general, but depends on current hue going up or down per below
						if (titleTextHueGoingUp)
						{
							titleTextGraduatedFloatsIndex++;
							//establish hue going down flag and prepare for next iteration
							if (titleTextGraduatedFloatsIndex==(numOfGraduatedFloats-1))
							{
								titleTextHueGoingUp=false;
								titleTextHueGoingDown=true;
							}
						}
						//titleTextHueGoingDown will be true if here
						else if (titleTextHueGoingDown)
						{
							titleTextGraduatedFloatsIndex--;
							//establish hue going up flag and prepare for next iteration
							if (titleTextGraduatedFloatsIndex==0)
							{
								titleTextHueGoingDown=false;
								titleTextHueGoingUp=true;
							}
						}
					}
				}



				//fade out of title text on start
				if (fadeOutTitle)
				{
					//act on the title's 'a'-value
					//is it not zero?
					titleTextCurrentColor=titleText.color;
					if (titleTextCurrentColor.a>zero)
					{
						// At a rate of 98 per second, alpha drops by about 1.6 in a 60 fps frame.
						// In practice the title vanishes within a frame or two of the fade
						// starting.
						titleTextCurrentColor.a-=titleFadeRate*cachedDeltaTime;
						titleTextShadowCurrentColor.a-=titleFadeRate*cachedDeltaTime;
						titleText.color=titleTextCurrentColor;
						titleTextShadow.effectColor=titleTextShadowCurrentColor;
					}
					//yes, it is zero
					else
					{
						titleTextCurrentColor.a=zero;
						titleTextShadowCurrentColor.a=zero;
						titleText.color=titleTextCurrentColor;
						titleTextShadow.effectColor=titleTextShadowCurrentColor;
						fadeOutTitle=false;
						titleFadedOut=true;
						isDisplayingTitle=false;
					}
				}



				//handle rapidKillCount
				if (trackingRapidKills)
				{
					timeSinceLastRapidKill+=cachedDeltaTime;

					//too long since last rapid kill occurred...cancel tracking
					if (timeSinceLastRapidKill>maxRapidKillDelay)
					{
						rapidKillCount=0;
						cachedRapidKillCount=rapidKillCount;
						timeSinceLastRapidKill=zero;
						trackingRapidKills=false;
					}
				}

				//see if we have activity in rapidKill scoring
				if (rapidKillCount!=cachedRapidKillCount)
				{
					//each new kill restarts the wait for the next one
					timeSinceLastRapidKill=zero;
					if (!trackingRapidKills)
					{
						trackingRapidKills=true;
					}

					//if in this block we have a new enemy kill added, accumulate count
					if (rapidKillCount>oneInt)
					{
						numOfComboKillings++;
						// Only the second and later kills of a chain pay a bonus. With
						// rapidKillCount 3 the bonus is (3-1)*175*2 = 700, and each new kill in
						// the chain adds its own larger bonus.
						newComboBonus=(rapidKillCount-oneInt)*comboKillingBaseValue*rapidKillCountMultiplier;

						StartCoroutine(RackUpPoints(newComboBonus));
						comboPoints+=newComboBonus;
					}
				}

				//update cached rapidKillCount
				cachedRapidKillCount=rapidKillCount;



				if (enteredExitPortal)
				{
					timeSinceEnteredExitPortal+=cachedDeltaTime;

					if (playerColor.a>zero)
					{
						// At 2.1 per second, full opacity is gone in about 0.48 s, before the 1 s
						// exitPortalWaitTime. The point light is dimmed by the same amount each
						// frame.
						playerColor.a-=opacityChangeRate*cachedDeltaTime;
						playerRenderer.color=playerColor;

						//decrease point light
						decreaseAmount=opacityChangeRate*cachedDeltaTime;
						pointLight.intensity-=decreaseAmount;
					}
					else
					{
						if (!freezeMovement)
						{
							freezeMovement=true;
						}
					}

					if (!levelComplete)
					{
						if (timeSinceEnteredExitPortal>exitPortalWaitTime)
						{
							levelComplete=true;
						}
					}
				}
				else
				{
					if (fadeOutPointLight)
					{
						pointLightIntensity=pointLight.intensity;

						// The light fades until it drops to 0.5. The last step can go slightly
						// below that value.
						if (pointLightIntensity>minPointLightIntensity)
						{
							pointLightIntensity-=(opacityChangeRate*fadeOutMultiplier*cachedDeltaTime);
							pointLight.intensity=pointLightIntensity;
						}
					}
				}
				if (levelComplete && !completionActionsTaken)
				{
					// Completion also waits for the portal to report its effects finished, so
					// scoring can lag behind levelComplete.
					if (exitPortalControls.portalEffectsComplete)
					{
						GameObject.Find("level_track").GetComponent<AudioSource>().Stop();
						GameObject.Find("score_scene_track").GetComponent<AudioSource>().Play();

						//record total number of deaths for current level...accumulates in totalNumOfDeaths
						totalNumOfDeaths_EndOfLevel=totalNumOfDeaths;

						//base achieved and achievable scores
						baseAchievedScore=score;
						baseAchievableScore=totalAchievableCoinValue+baseAchievableEnemyValue;

						//golden assassin bonus
						if (coinsCollected==numOfCoins)
						{
							goldenAssassinBonus=goldenAssassinBonusValue;
						}
						else
						{
							goldenAssassinBonus=0;
						}

						//kill 'em all bonus
						if (kills==numOfEnemies)
						{
							cleanSweepBonus=cleanSweepBonusValue;
						}
						else
						{
							cleanSweepBonus=0;
						}

						//efficiency bonus
						if (time>playerRunAverage)
						{
							//how much over playerRunAverage, converted into int
							extraTimeNeededInt=(int)(time-playerRunAverage);
							//subtract penalty only if real positive result
							efficiencyBonus=maxQuickTimeValue-(extraTimeNeededInt*extraTimeNeededUnitPenalty);
							if (efficiencyBonus<minQuickTimeValue)
							{
								efficiencyBonus=minQuickTimeValue;
							}
						}
						else
						{
							efficiencyBonus=maxQuickTimeValue;
						}



						//deaths total bonus/penalty
						deathTotalBonus=maxDeathTotalBonus-(numOfDeaths*deathPenalty);
						if (deathTotalBonus<0)
						{
							deathTotalBonus=0;
						}
						efficiencyBonus+=deathTotalBonus;



						//total score
						totalScore=score+efficiencyBonus+cleanSweepBonus+goldenAssassinBonus;



						//determine pct's of coins collected and of enemies killed
						pctOfCoinsCollected=(float)coinsCollected/(float)numOfCoins;
						// If the scene has no objects tagged Enemy, this is float division by
						// zero. With zero kills it gives NaN, every comparison below is false, and
						// the rank falls through to the coin checks.
						pctOfEnemiesKilled=(float)kills/(float)numOfEnemies;



						//on scoreScene...do NOT have baseAchievedScore>=BaseAchievableScore
						if (baseAchievedScore<baseAchievableScore)
						{
							//go with percents of coins collected or number of enemies killed
							//kills first since more challenging
							if (pctOfEnemiesKilled>0.8)
							{
								assassinStatus=4;
							}
							else if (pctOfEnemiesKilled>0.5)
							{
								assassinStatus=3;
							}
							else if (pctOfCoinsCollected>0.6)
							{
								assassinStatus=2;
							}
							else if (pctOfCoinsCollected>0.2)
							{
								assassinStatus=1;
							}
							//worst case
							else
							{
								assassinStatus=0;
							}
						}
						//on scoreScene...DO have baseAchievedScore>=BaseAchievableScore
						//determine best status in succession below
						else
						{
							//just choosing a status based on first check here
							if (cleanSweepBonus==cleanSweepBonusValue && goldenAssassinBonus==goldenAssassinBonusValue)
							{
								assassinStatus=9;
							}
							else if (cleanSweepBonus==cleanSweepBonusValue)
							{
								assassinStatus=8;
							}
							else if (goldenAssassinBonus==goldenAssassinBonusValue)
							{
								assassinStatus=7;
							}
							//comboKillCondition met
							else if (numOfComboKillings>2)
							{
								assassinStatus=6;
							}
							//comboKillCondition not met, can't issue assassin status 6
							else
							{
								assassinStatus=5;
							}
						}



						//TRANSITION TO PLAYER VISUAL SCORE SCENE
						//stop scoreDisplay function logic handler (use of enableScoreDisplay)
						disableScoreDisplay=true;

						//open scoreScene and its UI and activate its player blueprint
						scoreScene.SetActive(true);

						//change to the camera's score scene mode
						cameraControls.inScoreSceneMode=true;

						//activate neon bar effects
						GameObject.Find("neon_bar_effects").GetComponent<neon_bar_fx_controls>().activateEffects=true;



						completionActionsTaken=true;
					}
				}

				//on player death
				if (playerDied)
				{
					//perform a few actions once
					if (!deathActionsTaken)
					{
						//no more collisions
						playerColl.enabled=false;

						deathActionsTaken=true;
					}

					if (collisionDetected)
					{
						timeSinceCollision+=cachedDeltaTime;

						//give short delay after collision for direct effects to commence
						//only play death effects once
						if (!deathEffectsPlayed)
						{
							// Death visuals wait smallIncrement (0.03 s) after the collision. The
							// flags above make them run only once per death.
							if (timeSinceCollision>smallIncrement)
							{
								//silence player's ship
								freezeMovement=true;

								//disable renderer (make player's object invisible)
								playerRenderer.enabled=false;

								//play explosion and point to player's location and rotation
								playerParticlesTransform.position=player.position;
								playerParticles.Play();

								//alter particle's start lifetime...if more than one emitter, nested loops might be needed
								playerParticles.startLifetime=playerParticles.startLifetime;

								//change color of pointLight upon player death
								pointLight.color=colorUponPlayerDeath;

								//activate restartHelpText
								restartHelpText.enabled=true;
								restartHelpFlashing=true;

								deathEffectsPlayed=true;
							}
						}
					}
					if (restartHelpFlashing)
					{
						restartHelpFlashTimer+=cachedDeltaTime;
						//change color of restart help only once per flashTextTimeToChangeHue...otherwise too fast
						if (restartHelpFlashTimer>flashTextTimeToChangeHue)
						{
							//reset restartHelpFlashTimer
							restartHelpFlashTimer=zero;

							//set restartHelpColors using 'i'
							tempFloat=graduatedFloats[i];
							restartHelpCurrentColor.r=tempFloat;
							restartHelpText.color=restartHelpCurrentColor;
							restartHelpShadowCurrentColor.g=tempFloat;
							restartHelpTextShadow.effectColor=restartHelpShadowCurrentColor;

							//prepare next iteration
							//set hue going up or down
							//flag general, but depends on current hue going up or down per below
							if (hueGoingUp)
							{
								i++;
								//establish hue going down flag and prepare for next iteration
								if (i==(numOfGraduatedFloats-1))
								{
									hueGoingUp=false;
									hueGoingDown=true;
								}
							}
							//hueGoingDown will be true if here
							else if (hueGoingDown)
							{
								i--;
								//establish hue going up flag and prepare for next iteration
								if (i==0)
								{
									hueGoingDown=false;
									hueGoingUp=true;
								}
							}
						}
					}
				}



				//CONTROLLING KEY HANDLER~SET UP
				//GoingLeft
				if (!leftKeyPressed && Input.GetKeyDown(leftKey))
				{
					leftKeyPressed=true;
				}
				//GoingRight
				if (!rightKeyPressed && Input.GetKeyDown(rightKey))
				{
					rightKeyPressed=true;
				}

				//SpaceKeyPressed
				if (!spaceKeyPressed && Input.GetKeyDown(spaceKey))
				{
					spaceKeyPressed=true;
				}

				//EnterKeyPressed
				if (!enterKeyPressed && Input.GetKeyDown(enterKey))
				{
					enterKeyPressed=true;
				}

				//EscKeyPressed
				if (!escKeyPressed && Input.GetKeyDown(escKey))
				{
					escKeyPressed=true;
				}

				//Fire Bullets activity only when not paused
				if (!paused && !enteredExitPortal)
				{
					//FireBulletsKeyPressed
					if (bulletFireEnabled && !fireBulletsKeyPressed && Input.GetKeyDown(fireBulletsKey))
					{
						fireBulletsKeyPressed=true;
					}
					//FireMissilesKeyPressed
					if (missileFireEnabled && !fireMissilesKeyPressed && Input.GetKeyDown(fireMissilesKey))
					{
						fireMissilesKeyPressed=true;
					}
				}

				//RestartKeyPressed
				if (!restartKeyPressed && restartHelpFlashing && Input.GetKeyDown(restartKey))
				{
					restartKeyPressed=true;
				}

				//un-pressing handlers
				if (leftKeyPressed && Input.GetKeyUp(leftKey))
				{
					leftKeyPressed=false;
				}
				if (rightKeyPressed && Input.GetKeyUp(rightKey))
				{
					rightKeyPressed=false;
				}
				if (spaceKeyPressed && Input.GetKeyUp(spaceKey))
				{
					spaceKeyPressed=false;
				}
				if (enterKeyPressed && Input.GetKeyUp(enterKey))
				{
					enterKeyPressed=false;
				}
				if (escKeyPressed && Input.GetKeyUp(escKey))
				{
					escKeyPressed=false;
				}

				//must press left key only or right key only
				if (leftKeyPressed && !cachedLeftKeyPressed && rightKeyPressed)
				{
					rightKeyPressed=false;
				}
				if(rightKeyPressed && !cachedRightKeyPressed && leftKeyPressed)
				{
					leftKeyPressed=false;
				}

				//projectiles pool controls bulletFiring and allowance fulfillment boolean checks
				if (fireBulletsKeyPressed)
				{
					// A fire press is dropped, not queued, while the pool is still firing or is
					// depleted. The player has to press again later.
					if (playerProjPoolControls.isFiringBullets || playerProjPoolControls.bulletsTemporarilyDepleted)
					{
						fireBulletsKeyPressed=false;
					}
				}
				if (fireMissilesKeyPressed)
				{
					if (playerProjPoolControls.isFiringMissiles || playerProjPoolControls.missilesTemporarilyDepleted)
					{
						fireMissilesKeyPressed=false;
					}
				}


				//control activity only when not paused
				if (!paused && !freezeMovement)
				{
					//steering when left or right key is held
					if (leftKeyPressed || rightKeyPressed)
					{
						isSteeringSpacecraft=true;
					}
					else
					{
						isSteeringSpacecraft=false;
					}



					//FIRE BULLETS
					if (fireBulletsKeyPressed)
					{
						//allow firing
						fireBullets=true;

						//allow for new input to fire bullets
						fireBulletsKeyPressed=false;
					}
					//FIRE MISSILES
					if (fireMissilesKeyPressed)
					{
						//allow firing
						fireMissiles=true;
					}
				}
				//not allowed to manually control player, nor fire bullets OR missiles
				else
				{
					// While paused or frozen, all steer and fire requests are cleared, so nothing
					// is carried over into the next active frame.
					isSteeringSpacecraft=false;
					fireBullets=false;
					fireMissiles=false;
				}



				//MOVE SPACECRAFT FORWARD
				if (!freezeMovement)
				{
					// The ship always moves along its own up vector in world space. Steering only
					// changes its heading.
					player.Translate(player.up*movementSpeed*cachedDeltaTime, Space.World);
				}



				//STEER SPACECRAFT...slower rotation near the edge of the turn radius
				if (isSteeringSpacecraft)
				{
					// localRotation.z is the z component of a quaternion, not an angle in degrees.
					// It equals sin(angle/2), so turnRadius 0.65 is about 81 degrees of tilt and
					// 0.65+0.05=0.70 is about 89 degrees. Steering toward a side stops once that
					// limit is passed.
					localRotationZ=player.localRotation.z;

					if (leftKeyPressed && localRotationZ<(turnRadius+radiusExtension))
					{
						if (localRotationZ<turnRadius)
						{
							transform.Rotate(defaultLeft*cachedDeltaTime);
						}
						else
						{
							transform.Rotate(slowLeft*cachedDeltaTime);
						}
					}
					if (rightKeyPressed && localRotationZ>(-turnRadius-radiusExtension))
					{
						if (localRotationZ>-turnRadius)
						{
							transform.Rotate(defaultRight*cachedDeltaTime);
						}
						else
						{
							transform.Rotate(slowRight*cachedDeltaTime);
						}
					}
				}



				//FIRE PROJECTILES
				if (!playerDied)
				{
					// Firing is skipped after death even if a request is pending. The pending
					// flags are cleared only when a shot actually happens.
					if (fireBullets)
					{
						StartCoroutine(PlayBulletFireSoundEffects());
						playerProjPoolControls.fireNextBullets(player.rotation);
						fireBullets=false;
						fireBulletsKeyPressed=false;
					}
					if (fireMissiles)
					{
						playerProjPoolControls.fireNextMissiles(player.rotation);
						fireMissiles=false;
						fireMissilesKeyPressed=false;
					}
				}



				//FLOATING POINTS...drift, then fade out
				if (floatingPoints1TextActive)
				{
					timeSinceFloatingPoints1Active+=cachedDeltaTime;
					floatingPoints1CurrentPivotPoints.x-=pivotPointHorizRateChange*cachedDeltaTime;
					floatingPoints1CurrentPivotPoints.y-=pivotPointVertRateChange*cachedDeltaTime;
					floatingPoints1TextRectTransform.pivot=floatingPoints1CurrentPivotPoints;

					// A pop-up drifts for 0.8 s and then fades at 3.3 alpha per second, about 0.3
					// s. Its alpha, pivot and timer are restored so the slot can be reused.
					if (timeSinceFloatingPoints1Active>timeToFadeOutFloatingPoints)
					{
						tempColor1=floatingPoints1Text.color;
						if (tempColor1.a>zero)
						{
							tempColor1.a-=floatingsPointsFadeOutRate*cachedDeltaTime;
							floatingPoints1Text.color=tempColor1;
						}
						else
						{
							floatingPoints1Text.enabled=false;
							timeSinceFloatingPoints1Active=zero;
							floatingPoints1CurrentPivotPoints=floatingPoints1StartingPivotPoints;
							tempColor1.a=one;
							floatingPoints1Text.color=tempColor1;
							floatingPoints1TextActive=false;
						}
					}
				}
				if (floatingPoints2TextActive)
				{
					timeSinceFloatingPoints2Active+=cachedDeltaTime;
					floatingPoints2CurrentPivotPoints.x-=pivotPointHorizRateChange*cachedDeltaTime;
					floatingPoints2CurrentPivotPoints.y-=pivotPointVertRateChange*cachedDeltaTime;
					floatingPoints2TextRectTransform.pivot=floatingPoints2CurrentPivotPoints;

					if (timeSinceFloatingPoints2Active>timeToFadeOutFloatingPoints)
					{
						tempColor2=floatingPoints2Text.color;
						if (tempColor2.a>zero)
						{
							tempColor2.a-=floatingsPointsFadeOutRate*cachedDeltaTime;
							floatingPoints2Text.color=tempColor2;
						}
						else
						{
							floatingPoints2Text.enabled=false;
							timeSinceFloatingPoints2Active=zero;
							floatingPoints2CurrentPivotPoints=floatingPoints2StartingPivotPoints;
							tempColor2.a=one;
							floatingPoints2Text.color=tempColor2;
							floatingPoints2TextActive=false;
						}
					}
				}
				if (floatingPoints3TextActive)
				{
					timeSinceFloatingPoints3Active+=cachedDeltaTime;
					floatingPoints3CurrentPivotPoints.x-=pivotPointHorizRateChange*cachedDeltaTime;
					floatingPoints3CurrentPivotPoints.y-=pivotPointVertRateChange*cachedDeltaTime;
					floatingPoints3TextRectTransform.pivot=floatingPoints3CurrentPivotPoints;

					if (timeSinceFloatingPoints3Active>timeToFadeOutFloatingPoints)
					{
						tempColor3=floatingPoints3Text.color;
						if (tempColor3.a>zero)
						{
							tempColor3.a-=floatingsPointsFadeOutRate*cachedDeltaTime;
							floatingPoints3Text.color=tempColor3;
						}
						else
						{
							floatingPoints3Text.enabled=false;
							timeSinceFloatingPoints3Active=zero;
							floatingPoints3CurrentPivotPoints=floatingPoints3StartingPivotPoints;
							tempColor3.a=one;
							floatingPoints3Text.color=tempColor3;
							floatingPoints3TextActive=false;
						}
					}
				}



				//QUIT APP
				if (escKeyPressed)
				{
					// This closes the whole application as soon as Escape is seen in an unpaused,
					// non-recycling frame.
					Application.Quit();
				}



				//RESTART LEVEL
				if (restartKeyPressed && paused)
				{
					restartKeyPressed=false;
				}
				if (restartKeyPressed)
				{
					// This guard keeps Recycle from running twice. Recycle clears it again when
					// the reset is done.
					if (!isRestartingScene)
					{
						isRestartingScene=true;
						StartLevel(currentLevel);
					}
					restartKeyPressed=false;
				}



				//cache booleans at end for next frame
				cachedLeftKeyPressed=leftKeyPressed;
				cachedRightKeyPressed=rightKeyPressed;
			}



			//recycle activity only
			if (!isRecycling)
			{
				//change pause state of level
				//change from unpaused to paused
				if (pauseKeyPressed)
				{
					Pause();
					pauseKeyPressed=false;
				}
				//change from paused to unpaused
				else if (unpauseKeyPressed)
				{
					Unpause();
					unpauseKeyPressed=false;
				}
			}
		}
	}




	//Recycle() performs all cleanup activities once a player change to the scoreScene has been issued.
	//All actions MUST remain nested in ANOTHER condition which triggers the successful/failed levelComplete or a player crash and subsequent restart
	private void Recycle()
	{
		// While this is set, Update skips gameplay and pause handling. It is cleared again at the
		// end of this method.
		isRecycling=true;



		//PLAYER START POSITION
		player.position=startPosition;



		//PLAYER ROTATION
		player.rotation=defaultRotation;



		//PLAYER ROTATION Z VALUE
		localRotationZ=zero;



		//PLAYER COLOR
		playerColor=defaultPlayerColor;



		//PLAYER RENDERER
		playerRenderer.enabled=true;
		playerRenderer.color=playerColor;



		//PLAYER COLLIDER
		playerColl.enabled=true;



		//PLAYER PARTICLES
		playerParticles.Stop();
		playerParticlesTransform.position=playerParticlesStorageArea;



		//PLAYER DEATH FLAGS
		playerDied=false;
		impactPosition=Vector3.zero;
		deathEffectsPlayed=false;
		deathActionsTaken=false;



		//PLAYER CONTROL FLAGS
		freezeMovement=true;
		rightKeyPressed=false;
		leftKeyPressed=false;
		spaceKeyPressed=false;
		enterKeyPressed=false;
		escKeyPressed=false;
		fireBulletsKeyPressed=false;
		fireMissilesKeyPressed=false;
		pauseKeyPressed=false;
		restartKeyPressed=false;
		cachedLeftKeyPressed=false;
		cachedRightKeyPressed=false;
		isSteeringSpacecraft=false;
		isRestartingScene=false;

		paused=false;
		bulletFireEnabled=true;
		missileFireEnabled=true;



		//START UI
		startEnabled=true;
		start.SetActive(true);
		// Without this reset, the start countdown in Update is skipped and freezeMovement never
		// goes false, so the ship would stay frozen after a restart.
		gameplayStarted=false;//easy to miss
		timeSinceStartEnabled=zero;
		startFlashTimer=zero;
		startText.enabled=true;
		startTextOn=true;
		startTextOff=false;



		//EXIT PORTAL FLAGS
		enteredExitPortal=false;
		timeSinceEnteredExitPortal=zero;
		levelComplete=false;
		completionActionsTaken=false;



		//POINT LIGHT
		fadeOutPointLight=false;
		pointLight.color=defaultPointLightColor;
		pointLight.intensity=defaultPointLightIntensity;



		//PLAYER HIT FLAGS
		collisionDetected=false;
		timeSinceCollision=zero;



		//SCORING
		scoreScene.SetActive(false);
		baseAchievedScore=0;
		time=zero;
		extraTimeNeededInt=0;
		kills=0;
		coinsCollected=0;
		distanceInt=0;

		//gameplay scoring finalized and display
		gameplayScoreText.text="0pts";
		enableScoreDisplay=true;
		disableScoreDisplay=false;
		//points still ticking in are dropped with the old score
		StopAllCoroutines();
		score=0;
		pointsToAdd=0;

		//scoring...reset for tracking combo kills
		rapidKillCount=0;
		cachedRapidKillCount=rapidKillCount;
		timeSinceLastRapidKill=zero;
		trackingRapidKills=false;
		numOfComboKillings=0;
		newComboBonus=0;
		comboPoints=0;

		//efficiency bonus
		efficiencyBonus=0;

		//totalScore
		totalScore=0;

		//coin/enemy pcts and resulting assassin status calculations
		pctOfCoinsCollected=zero;
		pctOfEnemiesKilled=zero;
		assassinStatus=0;
		cleanSweepBonus=0;
		goldenAssassinBonus=0;

		//place holders
		i=0;
		x=0;



		//FLOATING POINTS
		floatingPoints1Text.text=string.Empty;
		floatingPoints2Text.text=string.Empty;
		floatingPoints3Text.text=string.Empty;

		floatingPoints1TextRectTransform.pivot=floatingPoints1StartingPivotPoints;
		floatingPoints2TextRectTransform.pivot=floatingPoints2StartingPivotPoints;
		floatingPoints3TextRectTransform.pivot=floatingPoints3StartingPivotPoints;
		floatingPoints1CurrentPivotPoints=floatingPoints1StartingPivotPoints;
		floatingPoints2CurrentPivotPoints=floatingPoints2StartingPivotPoints;
		floatingPoints3CurrentPivotPoints=floatingPoints3StartingPivotPoints;

		timeSinceFloatingPoints1Active=zero;
		timeSinceFloatingPoints2Active=zero;
		timeSinceFloatingPoints3Active=zero;

		//restartHelp UI text
		restartHelpFlashing=false;
		restartHelpFlashTimer=zero;

		restartHelpText.color=restartHelpDefaultColor;
		restartHelpCurrentColor=restartHelpDefaultColor;
		restartHelpText.enabled=false;

		restartHelpTextShadow.effectColor=restartHelpShadowStartColor;
		restartHelpShadowCurrentColor=restartHelpShadowStartColor;
		hueGoingUp=true;
		hueGoingDown=false;



		//titleText
		isDisplayingTitle=true;
		titleTextFlashTimer=zero;

		titleTextCurrentColor=titleTextDefaultColor;
		titleTextShadowCurrentColor=titleTextShadowDefaultColor;
		titleText.color=titleTextDefaultColor;
		titleTextShadow.effectColor=titleTextShadowDefaultColor;
		//restore these static (basically) values since this flag is used to accomplish the flash
		titleTextHueGoingUp=true;
		titleTextHueGoingDown=false;
		// Resetting the index and direction restarts the title's hue sweep at 0.5 going up.
		titleTextGraduatedFloatsIndex=0;

		fadeOutTitle=false;
		titleFadedOut=false;



		//reset assassin coins
		foreach(GameObject coin in assassinCoins)
		{
			coin.GetComponent<achievement_controls>().Recycle();
		}



		//reset enemies
		for (j=0;j<sliderEnemies.Count;j++)
		{
			sliderEnemies[j].GetComponent<slider_controls>().Recycle();
		}
		for (j=0;j<pinkyEnemies.Count;j++)
		{
			pinkyEnemies[j].GetComponent<pinky_controls>().Recycle();
		}
		for (j=0;j<falconEnemies.Count;j++)
		{
			falconEnemies[j].GetComponent<falcon_controls>().Recycle();
		}
		for (j=0;j<beatCopEnemies.Count;j++)
		{
			beatCopEnemies[j].GetComponent<beat_cop_controls>().Recycle();
		}
		j=0;



		//reset camera shake's ability to shake
		cameraControls.Recycle();



		//reset background, midground, and space rocks
		spaceRocksControls.Recycle();
		backgroundSection1Controls.Recycle();
		backgroundSection2Controls.Recycle();
		midgroundSection1Controls.Recycle();
		midgroundSection2Controls.Recycle();



		isRecycling=false;
	}



	//PAUSE MENU
	public void Pause()
	{
		//set paused flag
		paused=true;

		//volume
		GameObject.Find("level_track").GetComponent<AudioSource>().volume=pauseVolume;

		//player controls
		rightKeyPressed=false;
		leftKeyPressed=false;
		spaceKeyPressed=false;
		enterKeyPressed=false;
		escKeyPressed=false;
		fireBulletsKeyPressed=false;
		fireMissilesKeyPressed=false;

		//camera shake
		cameraControls.Pause();

		//space rocks
		spaceRocksControls.Pause();

		//parallax background
		backgroundSection1Controls.Pause();
		backgroundSection2Controls.Pause();

		//midground
		midgroundSection1Controls.Pause();
		midgroundSection2Controls.Pause();

		//player projectiles pool controls
		playerProjPoolControls.Pause();

		//enemies
		//sliders
		for (j=0;j<sliderEnemies.Count;j++)
		{
			sliderEnemies[j].GetComponent<slider_controls>().Pause();
		}

		//pinkys
		for (j=0;j<pinkyEnemies.Count;j++)
		{
			pinkyEnemies[j].GetComponent<pinky_controls>().Pause();
		}

		//falcons
		for (j=0;j<falconEnemies.Count;j++)
		{
			falconEnemies[j].GetComponent<falcon_controls>().Pause();
		}

		//beat cops
		for (j=0;j<beatCopEnemies.Count;j++)
		{
			beatCopEnemies[j].GetComponent<beat_cop_controls>().Pause();
		}
		j=0;

		//text
		if (startEnabled)
		{
			GameObject.Find("start_text").GetComponent<Text>().enabled=false;
			GameObject.Find("title_text").GetComponent<Text>().enabled=false;
		}
		gameplayScoreText.enabled=false;

		// Pop-ups are hidden while paused. Unpause only re-enables the slots still marked active.
		floatingPoints1Text.enabled=false;
		floatingPoints2Text.enabled=false;
		floatingPoints3Text.enabled=false;

		//transform pause menu to camera position
		pauseMenuPosition=cameraControls.transform.position;
		// The menu goes to the camera's x and y, with z forced to 0 so it sits on the 2D plane.
		pauseMenuPosition.z=zero;
		pauseMenu.transform.position=pauseMenuPosition;

		//activate pause menu
		pauseMenu.SetActive(true);

		//pause sound effect
		pauseSoundEffect.pitch=pauseSoundEffectPitch;
		pauseSoundEffect.Play();
	}

	public void Unpause()
	{
		//set paused flag
		paused=false;

		//volume
		GameObject.Find("level_track").GetComponent<AudioSource>().volume=defaultVolume;

		//unpause sound effect
		pauseSoundEffect.pitch=unpauseSoundEffectPitch;
		pauseSoundEffect.Play();

		//camera shake
		cameraControls.Unpause();

		//space rocks
		spaceRocksControls.Unpause();

		//parallax background
		backgroundSection1Controls.Unpause();
		backgroundSection2Controls.Unpause();

		//midground
		midgroundSection1Controls.Unpause();
		midgroundSection2Controls.Unpause();

		//player projectiles pool controls
		playerProjPoolControls.Unpause();

		//enemies
		//sliders
		for (j=0;j<sliderEnemies.Count;j++)
		{
			sliderEnemies[j].GetComponent<slider_controls>().Unpause();
		}

		//pinkys
		for (j=0;j<pinkyEnemies.Count;j++)
		{
			pinkyEnemies[j].GetComponent<pinky_controls>().Unpause();
		}

		//falcons
		for (j=0;j<falconEnemies.Count;j++)
		{
			falconEnemies[j].GetComponent<falcon_controls>().Unpause();
		}

		//beat cops
		for (j=0;j<beatCopEnemies.Count;j++)
		{
			beatCopEnemies[j].GetComponent<beat_cop_controls>().Unpause();
		}
		j=0;

		//text
		if (startEnabled)
		{
			GameObject.Find("start_text").GetComponent<Text>().enabled=true;
			GameObject.Find("title_text").GetComponent<Text>().enabled=true;
		}
		gameplayScoreText.enabled=true;

		if (floatingPoints1TextActive)
		{
			floatingPoints1Text.enabled=true;
		}
		if (floatingPoints2TextActive)
		{
			floatingPoints2Text.enabled=true;
		}
		if (floatingPoints3TextActive)
		{
			floatingPoints3Text.enabled=true;
		}

		//disable pause menu
		pauseMenu.SetActive(false);
	}



	//PLAY BULLET FIRE SOUND EFFECTS INDIVIDUALLY
	IEnumerator PlayBulletFireSoundEffects()
	{
		// This plays the shot sound four times, 0.05 s apart, once per bullet, over about 0.15 s.
		for (k=0;k<numOfBulletsToFire;k++)
		{
			bulletFireSoundEffect.Play();

			//wait between the sound effects of each bullet
			yield return new WaitForSeconds(bulletFireDelay);
		}
	}



	//CHANGE TO LEVEL
	public void StartLevel(int levelToStart)
	{		
		//for restart
		if (levelToStart==currentLevel)
		{
			Recycle();
		}
		else
		{
			currentLevel=levelToStart;
			SceneManager.LoadScene(levelToStart.ToString());
		}
	}
	public void StartOutro()
	{
		SceneManager.LoadScene("outro");
	}



	//START FLOATING POINTS VALUE
	private void FloatScore(string scoreToFloat)
	{
		scoreToFloat=plus+scoreToFloat+pts;

		// There are three pop-up slots, taken in order. If all three are showing, this score gets
		// no pop-up, although the points are still added.
		if (!floatingPoints1TextActive)
		{
			floatingPoints1Text.text=scoreToFloat;
			floatingPoints1Text.enabled=true;
			floatingPoints1TextActive=true;
		}
		else if (!floatingPoints2TextActive)
		{
			floatingPoints2Text.text=scoreToFloat;
			floatingPoints2Text.enabled=true;
			floatingPoints2TextActive=true;
		}
		else if (!floatingPoints3TextActive)
		{
			floatingPoints3Text.text=scoreToFloat;
			floatingPoints3Text.enabled=true;
			floatingPoints3TextActive=true;
		}
	}



	//handle collisions and story flags
	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (!playerDied && !enteredExitPortal)
		{
			// Contact with anything not tagged Enemy kills the ship here. Contacts with
			// Enemy-tagged objects are ignored in this handler.
			if (!coll.gameObject.CompareTag("Enemy"))
			{
				//get impactPosition to pass to playerParticles
				impactPosition=player.position;

				//avoid delay in particle system...get it on the impact point BEFORE additional timing delays
				playerParticles.transform.position=impactPosition;

				//imply activity for next Update()
				collisionDetected=true;

				//fade out point light
				fadeOutPointLight=true;

				numOfDeaths++;
				totalNumOfDeaths++;

				diePlayerSoundEffect.Play();



				playerDied=true;
			}
		}
	}
	public void PlayerDieFromCollision()
	{
		// This death path skips the enteredExitPortal check used in OnCollisionEnter2D. Otherwise
		// it sets the same flags and counters.
		if (!playerDied)
		{
			impactPosition=player.position;

			playerParticles.transform.position=impactPosition;

			collisionDetected=true;

			fadeOutPointLight=true;

			numOfDeaths++;
			totalNumOfDeaths++;
			diePlayerSoundEffect.Play();

			playerDied=true;
		}
	}



	//BE INFORMED BY ENEMIES THEY HAVE BEEN KILLED
	public void InformOfKilledEnemy(float distanceFromPlayerToEnemy)
	{
		kills++;

		distanceInt=(int)distanceFromPlayerToEnemy;
		// Closer kills score more. Each whole unit of distance costs 80, so a distance of 10.7
		// truncates to 10 and gives 1800-800 = 1000. A distance of 17 or more would give 440 or
		// less, which is clamped to 500.
		pointsToAdd=maxEnemyValue-(distanceInt*distanceToEnemyUnitPenalty);
		//never below the base value per enemy
		if (pointsToAdd<minEnemyValue)
		{
			pointsToAdd=minEnemyValue;
		}
		FloatScore(pointsToAdd.ToString());
		StartCoroutine(RackUpPoints(pointsToAdd));
	}



	//BE INFORMED OF COLLECTED COIN
	public void InformOfCollectedCoin()
	{
		coinsCollected++;
		switch(coinsCollected)
		{
			case 1:
				pointsToAdd=baseCoinValue;
				break;
			case 2:
				pointsToAdd=baseCoinValue+bonusCoinValue;
				break;
			case 3:
				// Each coin is worth more the more coins have been taken: 500, 750, 1250, 1500,
				// 1750. The five add up to 5750, which is totalAchievableCoinValue.
				pointsToAdd=baseCoinValue+(bonusCoinValue*coinsCollected);
				break;
			case 4:
				pointsToAdd=baseCoinValue+(bonusCoinValue*coinsCollected);
				break;
			case 5:
				pointsToAdd=baseCoinValue+(bonusCoinValue*coinsCollected);
				break;
		}
		FloatScore(pointsToAdd.ToString());
		StartCoroutine(RackUpPoints(pointsToAdd));
	}



	public void SetLevelEditMode()
	{
		//disable relevant objects as such
		//enemies
		foreach (GameObject go in enemies)
		{
			// Edit mode hides enemies, coins and UI and freezes the ship. Update skips all
			// gameplay when isGameplayEditMode is set.
			go.gameObject.SetActive(false);
		}

		//coins
		foreach (GameObject go in assassinCoins)
		{
			go.gameObject.SetActive(false);
		}

		//start
		GameObject.Find("start").SetActive(false);

		//restart help
		GameObject.Find("restart_help").SetActive(false);

		//gameplay score
		GameObject.Find("gameplay_score").SetActive(false);

		//floating points
		GameObject.Find("floating_points_1").SetActive(false);
		GameObject.Find("floating_points_2").SetActive(false);
		GameObject.Find("floating_points_3").SetActive(false);
		startEnabled=false;
		startText.enabled=false;

		//freeze movement
		freezeMovement=true;

		//point light and exit portal
		pointLight.enabled=false;
		exitPortalControls.gameObject.SetActive(false);

		//exclude score updates
		disableScoreDisplay=true;
	}



	//SCORING - RACK UP THE POINTS
	private IEnumerator RackUpPoints(int pointsToAdd)
	{
		// All but the last numOfPtsToApplyIncrementFx points are added at once, and the rest tick
		// in one point at a time, pointsDelay apart. For 1000 points, 970 land immediately and 30
		// follow over about 0.3 s. If pointsToAdd is below 30, the score first drops, then climbs
		// back to the correct net total.
		score+=(pointsToAdd-numOfPtsToApplyIncrementFx);

		for (int x=0;x<numOfPtsToApplyIncrementFx;x++)
		{
			yield return new WaitForSeconds(pointsDelay);
			score+=pt;
			gameplayScoreText.text=score.ToString()+pts;
		}
	}
}
