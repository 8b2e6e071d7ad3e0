/*
 * Plays each job end to end through the Game helper. Every test starts with Game.Begin on a scene
 * name and then drives it with timed Hold calls, some with a key. It also uses Until polls whose
 * second argument bounds how long the test waits. It then checks transforms, UI text, lights,
 * PlayerPrefs and public flags on the game's own components. The menuOptions list is the only
 * field shared across tests. A few tests call Begin a second time to run another scenario from a
 * fresh start. The time windows in the asserts follow the game's own durations, so changing a
 * duration in a scene means retuning these numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played through the example's scenes and keys.</summary>
public class JobTests
{
	/// <summary>
	/// Text object names of the five menu entries in key order 1 to 5. Index 0 is checked as the
	/// first to enable; index 4 is checked as still collapsed when that happens.
	/// </summary>
	static readonly string[] menuOptions = {"start-game-full-text", "start-game-limited-text", "load-saved-game-text", "view-controls-text", "view-credits-text"};

	[Fact]
	public void TitleBlocksFlyInAndOutThenTheMenuGrowsIn()
	{
		Game.Begin("start");
		// The first child block of game_title is sampled 0.1 seconds in, as the reference for its
		// later movement.
		Game.Hold(0.1f);
		Transform block = Game.Find("game_title").transform.Cast<Transform>().First();
		Vector3 scattered = block.position;
		// By 8 seconds in (0.1 + 7.9), the block must be more than 40 units from where it was
		// sampled, and its sprite must be one of the four colour sprites.
		Game.Hold(7.9f);
		Assert.True(Vector3.Distance(block.position, scattered) > 40f);
		Sprite before = block.GetComponent<SpriteRenderer>().sprite;
		Assert.Contains(before.name, new[] {"color1", "color2", "color3", "color4"});
		// The light's red channel is read now so that a later comparison can show the area light
		// kept changing while the menu appeared.
		float lightRed = Game.Get<Light>("area_light").color.r;

		// Once the first option is enabled, the title and credit objects must be gone while the
		// last option is still at font size 1 or smaller. This shows the options do not reach full
		// size together.
		Assert.True(Game.Until(() => Game.Get<Text>(menuOptions[0]).enabled, 16f));
		Assert.Null(Game.Find("game_title"));
		Assert.Null(Game.Find("credit"));
		Assert.True(Game.Get<Text>(menuOptions[4]).fontSize <= 1);
		Assert.NotEqual(lightRed, Game.Get<Light>("area_light").color.r);
		// Only after startMenuDisplayed is set must every option be enabled at the full size of
		// 24.
		Assert.True(Game.Until(() => Game.Get<start_menu_controls>("start-menu").startMenuDisplayed, 3f));
		Assert.All(menuOptions, option => Assert.True(Game.Get<Text>(option).enabled && Game.Get<Text>(option).fontSize == 24));
	}

	[Fact]
	public void KeypadOneShrinksTheMenuThenLoadsTheIntro()
	{
		Game.Begin("start");
		Game.ChooseFromMenu(KeyCode.Keypad1);
		// Half a second after the choice, the scene is still start and the first option is
		// disabled, so the menu closes before the intro loads within a further 1.5 seconds.
		Game.Hold(0.5f);
		Assert.Equal("start", Game.Scene);
		Assert.False(Game.Get<Text>(menuOptions[0]).enabled);
		Assert.True(Game.Until(() => Game.Scene == "intro", 1.5f));
	}

	[Fact]
	public void KeyTwoStartsTheLimitedGameAtLevelOne()
	{
		Game.Begin("start");
		Game.ChooseFromMenu(KeyCode.Alpha2);
		// Key 2 must reach scene "1" within two seconds of the choice.
		Assert.True(Game.Until(() => Game.Scene == "1", 2f));
	}

	/// <summary>
	/// Slot strings read level,score,deaths. With no saved prefs, slot a comes out as level 1 with
	/// score 0 and deaths 0. With a=7,1200,3 stored, scene 7 loads and the slot string is
	/// unchanged.
	/// </summary>
	[Theory]
	[InlineData(new string[0], "1", "1,0,0")]
	[InlineData(new[] {"a=7,1200,3"}, "7", "7,1200,3")]
	public void KeyThreeShowsTheSlotsAndLoadsTheSlotsLevel(string[] prefs, string level, string slot)
	{
		Game.Begin("start", false, prefs);
		Game.ChooseFromMenu(KeyCode.Alpha3);
		Assert.True(Game.Until(() => Game.Get<Text>("save-slots-text").enabled, 2f));
		// Pressing A picks slot a, and cs records the chosen slot letter.
		Game.Hold(0.1f, KeyCode.A);
		Assert.Equal(level, Game.Scene);
		Assert.Equal("a", PlayerPrefs.GetString("cs"));
		Assert.Equal(slot, PlayerPrefs.GetString("a"));
	}

	[Fact]
	public void SlotsPanelWithNoKeyGivesBackTheMenu()
	{
		Game.Begin("start");
		Game.ChooseFromMenu(KeyCode.Alpha3);
		Assert.True(Game.Until(() => Game.Get<Text>("save-slots-text").enabled, 2f));
		// With no key pressed, the panel must hide within 6.2 seconds of showing and the menu must
		// return. The scene stays start and no cs key is written, so opening the panel alone
		// chooses no slot.
		Assert.True(Game.Until(() => !Game.Get<Text>("save-slots-text").enabled, 6.2f));
		Assert.True(Game.Until(() => Game.Get<start_menu_controls>("start-menu").startMenuDisplayed, 3f));
		Assert.Equal("start", Game.Scene);
		Assert.False(PlayerPrefs.HasKey("cs"));
	}

	/// <summary>
	/// Controls stay up for 6 seconds and credits for 12.
	/// </summary>
	[Theory]
	[InlineData(KeyCode.Alpha4, "controls-text", 6f)]
	[InlineData(KeyCode.Alpha5, "credits-text", 12f)]
	public void HelpPanelShowsForItsTimeThenTheMenuGrowsBack(KeyCode key, string panel, float seconds)
	{
		Game.Begin("start");
		Game.ChooseFromMenu(key);
		Assert.True(Game.Until(() => Game.Get<Text>(panel).enabled, 2f));
		// The panel must still be on 0.1 seconds before its time ends and off 0.1 seconds after.
		// The menu then regrows with every option back at 24.
		Game.Hold(seconds - 0.1f);
		Assert.True(Game.Get<Text>(panel).enabled);
		Game.Hold(0.2f);
		Assert.False(Game.Get<Text>(panel).enabled);
		Assert.True(Game.Until(() => Game.Get<start_menu_controls>("start-menu").startMenuDisplayed, 3f));
		Assert.All(menuOptions, option => Assert.Equal(24, Game.Get<Text>(option).fontSize));
	}

	[Theory]
	[InlineData("start")]
	[InlineData("1")]
	public void EscapeQuits(string scene)
	{
		Game.Begin(scene);
		// Two seconds without any key come first, to show that nothing but Escape raises
		// QuitRequested, in both the menu scene and a level.
		Game.Hold(2f);
		Assert.False(EngineHost.QuitRequested);
		Game.Hold(0.1f, KeyCode.Escape);
		Assert.True(EngineHost.QuitRequested);
	}

	/// <summary>
	/// Intro leads to level 1 and outro back to the start menu.
	/// </summary>
	[Theory]
	[InlineData("intro", "opening-text", "1")]
	[InlineData("outro", "closing-text", "start")]
	public void CrawlScrollsStopsFadesThenZoomsIntoTheNextScene(string scene, string crawl, string next)
	{
		Game.Begin(scene);
		Transform text = Game.Find(crawl).transform;
		float startY = text.position.y;
		Game.Hold(1f);
		// The crawl must rise during the first second. Once the camera's orthographic size drops
		// below 5 (plus 0.2 seconds), the crawl must not move over a further second.
		Assert.True(text.position.y > startY);
		Assert.True(Game.Until(() => Game.Get<Camera>("Main Camera").orthographicSize < 5f, 5f));
		Game.Hold(0.2f);
		float stoppedY = text.position.y;
		Game.Hold(1f);
		Assert.Equal(stoppedY, text.position.y);
		// After stopping, the crawl fades to alpha 0 within 8 seconds, and the next scene must
		// load within 20 more.
		Assert.True(Game.Until(() => Game.Get<Text>(crawl).color.a <= 0f, 8f));
		Assert.True(Game.Until(() => Game.Scene == next, 20f));
	}

	[Fact]
	public void LevelStartShowsItsTitleThenReleasesTheShip()
	{
		// Scene 2's title is Magellan and the score starts at 0pts.
		Game.Begin("2");
		Game.Hold(0.1f);
		Assert.Equal("Magellan", Game.Text("title_text"));
		Assert.Equal("0pts", Game.Text("gameplay_score_text"));
		HashSet<float> titleReds = new HashSet<float>();
		HashSet<bool> startTextShown = new HashSet<bool>();
		// Over 1.3 seconds, the title's red channel must take more than five distinct values, and
		// start_text must be seen both enabled and disabled, so both are animating.
		Game.Until(() =>
		{
			titleReds.Add(Game.Get<Text>("title_text").color.r);
			startTextShown.Add(Game.Get<Text>("start_text").enabled);
			return false;
		}, 1.3f);
		Assert.True(titleReds.Count > 5);
		Assert.Equal(2, startTextShown.Count);
		// The ship stays at y 0 through that time and is climbing 0.3 seconds later. By then the
		// start object is destroyed and the title fully faded.
		Assert.Equal(0f, Game.Ship.position.y);
		Game.Hold(0.3f);
		Assert.True(Game.Ship.position.y > 0f);
		Assert.Null(Game.Find("start"));
		Assert.True(Game.Get<Text>("title_text").color.a <= 0f);
	}

	[Fact]
	public void ArrowsTurnTheShipUpToItsLimit()
	{
		Game.Begin("1");
		// The 1.6 second wait lets the level start release the ship before any key is pressed.
		Game.Hold(1.6f);
		// 0.3 seconds of left arrow gives 35 to 40 degrees, about 125 degrees a second. At that
		// rate 0.9 seconds would give about 112, so the 85 to 92 window after 0.6 more seconds
		// shows a cap near 90.
		Game.Hold(0.3f, KeyCode.LeftArrow);
		Assert.InRange(Game.Heading, 35f, 40f);
		Game.Hold(0.6f, KeyCode.LeftArrow);
		Assert.InRange(Game.Heading, 85f, 92f);
		Vector3 before = Game.Ship.position;
		Game.Hold(0.1f);
		// A heading near 90 moves the ship left, so x falls.
		Assert.True(Game.Ship.position.x < before.x);
		Game.Hold(0.2f, KeyCode.RightArrow);
		Assert.InRange(Game.Heading, 35f, 80f);
	}

	[Fact]
	public void CameraFollowsStopsAtASeenGridEdgeAndSlowsForThePortal()
	{
		Game.Begin("1");
		Transform cam = Game.Find("camera").transform;
		Game.Hold(3f);
		// While climbing, the camera stays 1.5 to 3.5 units above the ship.
		Assert.InRange(cam.position.y - Game.Ship.position.y, 1.5f, 3.5f);
		Game.Hold(0.6f, KeyCode.LeftArrow);
		// After the ship passes x -8.5, the camera holds between -5 and -3 instead of following
		// further left.
		Assert.True(Game.Until(() => Game.Ship.position.x < -8.5f, 3f));
		Assert.InRange(cam.position.x, -5f, -3f);

		Game.Begin("1");
		Game.FlyStraightShootingTheSlider();
		// On the straight run, slowMove must come on and rock updates must stop before the portal
		// is entered.
		Assert.True(Game.Until(() => Game.Get<camera_controls>("camera").slowMove, 6f));
		Assert.False(Game.Get<space_rocks_controls>("space_rocks").spaceRockUpdatesEnabled);
		Assert.True(Game.Until(() => Game.Player.enteredExitPortal, 3f));
		// The camera starts 3.3 units above the ship, so this requires the ship to have closed at
		// least one unit of that gap at portal entry.
		Assert.True(Game.Ship.position.y - cam.position.y > -3.3f + 1f);
	}

	[Fact]
	public void StarRowsAndLayersFollowTheClimb()
	{
		Game.Begin("1");
		Game.Hold(0.1f);
		List<GameObject> tiles = Game.Find("stars").transform.Cast<Transform>().Select(t => t.gameObject).ToList();
		// The stars parent holds 17 * 32 = 544 tiles. At start, 8 rows of 17 (136 tiles) are
		// active, counting rows of 17 in child order.
		Assert.Equal(17 * 32, tiles.Count);
		Assert.Equal(8 * 17, tiles.Count(t => t.activeSelf));
		float camStart = Game.Find("camera").transform.position.y;
		Game.Hold(4f);
		// After 4 seconds of climbing, tile 0 from the first row is off and tile 136, the first
		// tile of row nine, is on.
		Assert.False(tiles[0].activeSelf);
		Assert.True(tiles[8 * 17].activeSelf);
		float climbed = Game.Find("camera").transform.position.y - camStart;
		// Parallax layers move by fixed fractions of the camera's climb: 0.8 for background, 0.5
		// for midground and 0.2 for the rocks, each allowed up to 0.3 below. The rocks are
		// measured from their 20 unit offset.
		Assert.InRange(Game.Find("background_1").transform.position.y, 0.8f * climbed - 0.3f, 0.8f * climbed);
		Assert.InRange(Game.Find("midground_1").transform.position.y, 0.5f * climbed - 0.3f, 0.5f * climbed);
		Assert.InRange(Game.Find("space_rocks").transform.position.y - 20f, 0.2f * climbed - 0.3f, 0.2f * climbed);

		Game.Hold(0.6f, KeyCode.RightArrow);
		Assert.True(Game.Until(() => Game.Player.playerDied, 3f));
		// Dying and then pressing R must turn the first row back on.
		Game.Hold(0.1f, KeyCode.R);
		Assert.True(tiles[0].activeSelf);
	}

	[Fact]
	public void SpaceFiresABurstOfFourFromAlternatingGunnersRecycledAfterTheirTime()
	{
		Game.Begin("1");
		Game.Hold(1.6f);
		// A single Space tap gives four active bullets after 0.3 seconds: two left and two right
		// of x 0, all above the ship.
		Game.Hold(0.1f, KeyCode.Space);
		Game.Hold(0.3f);
		player_projectiles_pool_controls pool = Game.Get<player_projectiles_pool_controls>("player_projectiles_pool");
		Assert.Equal(4, pool.numOfActiveBullets);
		List<Transform> bullets = pool.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name == "bullet(Clone)").ToList();
		Assert.Equal(2, bullets.Count(b => b.position.x < 0f));
		Assert.Equal(2, bullets.Count(b => b.position.x > 0f));
		Assert.True(bullets.All(b => b.position.y > Game.Ship.position.y));
		// 4.5 seconds later all have expired: the counter is back at 0 and no pool child is
		// active.
		Game.Hold(4.5f);
		Assert.Equal(0, pool.numOfActiveBullets);
		Assert.DoesNotContain(pool.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
	}

	[Fact]
	public void LeftShiftFiresAMirroredPairWithACooldown()
	{
		Game.Begin("1");
		Game.Hold(1.6f);
		// A 0.04 second Shift tap launches two missiles, and only the right-hand one has its
		// sprite flipped.
		Game.Hold(0.04f, KeyCode.LeftShift);
		player_projectiles_pool_controls pool = Game.Get<player_projectiles_pool_controls>("player_projectiles_pool");
		List<Transform> missiles = pool.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name == "missile(Clone)").ToList();
		Assert.Equal(2, missiles.Count);
		Assert.False(missiles.Single(m => m.position.x < 0f).GetComponent<SpriteRenderer>().flipX);
		Assert.True(missiles.Single(m => m.position.x > 0f).GetComponent<SpriteRenderer>().flipX);
		// After the direct fireNextMissiles call, a Shift press within 0.04 seconds leaves the
		// count at 2. After 0.4 seconds more, a press raises it to 4.
		pool.fireNextMissiles(Game.Ship.rotation);
		Game.Hold(0.02f);
		Game.Hold(0.02f, KeyCode.LeftShift);
		Assert.Equal(2, pool.numOfActiveMissiles);
		Game.Hold(0.4f);
		Game.Hold(0.02f, KeyCode.LeftShift);
		Game.Hold(0.02f);
		Assert.Equal(4, pool.numOfActiveMissiles);
	}

	[Fact]
	public void ShootingAnEnemyKillsItAndScoresByDistance()
	{
		Game.Begin("1");
		Game.FlyStraightShootingTheSlider();
		GameObject slider = Game.Find("enemy_slider");
		// Within a second of the straight run, the slider must hide its sprite, turn its collider
		// off, play its particles and play the death sound.
		Assert.True(Game.Until(() => !slider.GetComponent<SpriteRenderer>().enabled, 1f));
		Assert.False(slider.GetComponent<Collider2D>().enabled);
		Assert.True(slider.GetComponent<ParticleSystem>().isPlaying);
		Assert.Contains("die_enemy_sound_effect", EngineHost.SoundsPlayed);
		// Points are 1800 minus 80 per whole unit of distance. For example, a distance of 7.6
		// truncates to 7 and gives 1240. The amount must appear on one of the three floating
		// labels.
		int distance = (int)Vector3.Distance(Game.Ship.position, slider.transform.position);
		int points = 1800 - 80 * distance;
		Assert.Contains("+" + points + "pts", new[] {1, 2, 3}.Select(n => Game.Text("floating_points_" + n + "_text")));
		// The score label lags: 0.1 seconds later it must not yet show 5750 plus the kill points,
		// but it must 0.7 seconds after that. 5750 is the sum of the five coins on the same
		// straight path.
		Game.Hold(0.1f);
		Assert.NotEqual((5750 + points) + "pts", Game.Text("gameplay_score_text"));
		Game.Hold(0.6f);
		Assert.Equal((5750 + points) + "pts", Game.Text("gameplay_score_text"));
		Assert.All(Game.Find("player_projectiles_pool").transform.Cast<Transform>(), shot => Assert.True(shot.GetComponent<SpriteRenderer>().enabled));

		// Two damage must be enough to hide pinky's sprite at once.
		Game.Get<pinky_controls>("enemy_pinky").takeDamage(2);
		Assert.False(Game.Find("enemy_pinky").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void KillsWithinTwoAndAHalfSecondsAddComboPoints()
	{
		Game.Begin("1");
		// The ship turns left and shoots the beat cop, then turns right and shoots the slider.
		// Both kills land within 2.5 seconds, so comboPoints is 350.
		Game.Hold(4.4f);
		Game.Hold(0.3f, KeyCode.LeftArrow);
		Game.Hold(0.1f, KeyCode.Space);
		Game.Hold(0.3f);
		Game.Hold(0.3f, KeyCode.RightArrow);
		Game.Hold(0.2f);
		Game.Hold(0.18f, KeyCode.RightArrow);
		Game.Hold(0.1f, KeyCode.Space);
		Game.Hold(1f);
		Assert.False(Game.Find("enemy_beat_cop").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Game.Find("enemy_slider").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(350, Game.Player.comboPoints);
		// 6990pts combines both kills' points, the coins passed and the combo.
		Assert.Equal("6990pts", Game.Text("gameplay_score_text"));
	}

	[Fact]
	public void EnemiesMoveOnceSeenTurnAtWallsReturnWhenLongUnseenAndKillOnTouch()
	{
		Game.Begin("1");
		Transform pinky = Game.Find("enemy_pinky").transform;
		Transform falcon = Game.Find("enemy_falcon").transform;
		Transform drone = Game.Find("enemy_drone").transform;
		Vector3 droneStart = drone.position;
		Game.Hold(1f);
		// The drone must move more than 10 units down in the first second. Pinky at (-6,12) and
		// falcon at (7,18) must not have moved yet.
		Assert.True(drone.position.y < droneStart.y - 10f);
		Assert.Equal(new Vector3(-6f, 12f, 0f), pinky.position);
		Assert.Equal(new Vector3(7f, 18f, 0f), falcon.position);
		Game.Hold(3f);
		Assert.NotEqual(new Vector3(-6f, 12f, 0f), pinky.position);
		// The falcon first travels left, then reverses, and must reach within 0.2 of x 5.5.
		Assert.True(falcon.position.x < 7f);
		float leftmost = falcon.position.x;
		Assert.True(Game.Until(() => falcon.position.x > leftmost + 0.5f, 2f));
		Assert.True(falcon.position.x > 5.5f - 0.2f);
		Game.Hold(1.4f);
		Game.Hold(0.1f, KeyCode.Space);
		// The falcon must be back at its start within 6 seconds, and the ship must still be alive.
		Assert.True(Game.Until(() => Vector3.Distance(falcon.position, new Vector3(7f, 18f, 0f)) < 0.01f, 6f));
		Assert.False(Game.Player.playerDied);

		Game.Begin("1");
		// On a fresh run with no input, the ship dies within 8 seconds at a height between 30 and
		// 32.
		Assert.True(Game.Until(() => Game.Player.playerDied, 8f));
		Assert.InRange(Game.Ship.position.y, 30f, 32f);
	}

	[Fact]
	public void CoinsOnThePathScoreMoreEachTime()
	{
		Game.Begin("1");
		List<string> floated = new List<string>();
		// Each new non-empty text on any of the three labels is recorded once, in order, over 5.8
		// seconds.
		Game.Until(() =>
		{
			foreach (string slot in new[] {"floating_points_1_text", "floating_points_2_text", "floating_points_3_text"})
			{
				Text text = Game.Get<Text>(slot);
				if (text.enabled && text.text != "" && !floated.Contains(text.text))
				{
					floated.Add(text.text);
				}
			}
			return false;
		}, 5.8f);
		// The five coins pay rising amounts that sum to 5750, and every Achievement-tagged coin
		// ends hidden.
		Assert.Equal(new[] {"+500pts", "+750pts", "+1250pts", "+1500pts", "+1750pts"}, floated);
		Assert.Equal("5750pts", Game.Text("gameplay_score_text"));
		Assert.All(GameObject.FindGameObjectsWithTag("Achievement"), coin => Assert.False(coin.GetComponent<SpriteRenderer>().enabled));
	}

	[Fact]
	public void PPausesEverythingAndPAgainResumes()
	{
		Game.Begin("1");
		Game.Hold(2.5f);
		Game.Hold(0.1f, KeyCode.P);
		GameObject menu = Game.Find("pause_menu");
		Vector3 cam = Game.Find("camera").transform.position;
		// P puts the pause menu at the camera's x and y with z 0, and lowers the level track to
		// 0.3, checked to three digits.
		Assert.Equal(new Vector3(cam.x, cam.y, 0f), menu.transform.position);
		Assert.Equal(0.3f, Game.Get<AudioSource>("level_track").volume, 3);
		Vector3 ship = Game.Ship.position;
		Vector3 pinky = Game.Find("enemy_pinky").transform.position;
		Game.Hold(1f);
		// Ship and pinky must not move over a second of pause. A second P destroys the menu,
		// restores 0.9 volume, and lets the ship climb again.
		Assert.Equal(ship, Game.Ship.position);
		Assert.Equal(pinky, Game.Find("enemy_pinky").transform.position);
		Game.Hold(0.1f, KeyCode.P);
		Assert.Null(Game.Find("pause_menu"));
		Assert.Equal(0.9f, Game.Get<AudioSource>("level_track").volume, 3);
		Assert.True(Game.Ship.position.y > ship.y);
	}

	[Fact]
	public void HittingAWallKillsTheShipAndRPutsTheLevelBack()
	{
		Game.Begin("1");
		Game.Hold(1.6f);
		// 0.6 seconds of right arrow steers into a wall. After death the ship sprite hides, its
		// particles play, the point light takes the given colour, and the help text shows.
		Game.Hold(0.6f, KeyCode.RightArrow);
		Assert.True(Game.Until(() => Game.Player.playerDied, 3f));
		Game.Hold(0.5f);
		Assert.False(Game.Find("player_animations").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Game.Get<ParticleSystem>("player_particles").isPlaying);
		Assert.Equal(new Color(0x55 / 255f, 0x37 / 255f, 0x87 / 255f, 1f), Game.Get<Light>("player_point_light").color);
		Assert.True(Game.Get<Text>("restart_help_text").enabled);
		Color help = Game.Get<Text>("restart_help_text").color;
		// The help text colour must change within 0.06 seconds, so it is animating.
		Game.Hold(0.06f);
		Assert.NotEqual(help, Game.Get<Text>("restart_help_text").color);

		Game.Hold(0.1f, KeyCode.R);
		// R must restore the ship at the origin with heading 0 and a 0pts score, and put the
		// camera back at (0, 3.3, -10). It must also show the coins again, return pinky to its
		// start, put the background at the origin, recreate the start object, and release the ship
		// again within two seconds.
		Assert.Equal(Vector3.zero, Game.Ship.position);
		Assert.Equal(0f, Game.Heading);
		Assert.False(Game.Player.playerDied);
		Assert.Equal("0pts", Game.Text("gameplay_score_text"));
		Assert.Equal(new Vector3(0f, 3.3f, -10f), Game.Find("camera").transform.position);
		Assert.All(GameObject.FindGameObjectsWithTag("Achievement"), coin => Assert.True(coin.GetComponent<SpriteRenderer>().enabled));
		Assert.Equal(new Vector3(-6f, 12f, 0f), Game.Find("enemy_pinky").transform.position);
		Assert.Equal(Vector3.zero, Game.Find("background_1").transform.position);
		Assert.NotNull(Game.Find("start"));
		Assert.True(Game.Until(() => Game.Ship.position.y > 1f, 2f));
	}

	[Fact]
	public void PortalEndsTheLevelWithTheScoreScreenAndTheChosenSlotIsSaved()
	{
		Game.Begin("1");
		Game.FlyStraightShootingTheSlider();
		Assert.True(Game.Until(() => Game.Player.enteredExitPortal, 8f));
		Game.Hold(0.6f);
		// The ship has faded out 0.6 seconds after entering the portal.
		Assert.True(Game.Find("player_animations").GetComponent<SpriteRenderer>().color.a <= 0f);
		Assert.True(Game.Until(() => Game.Find("score_scene") != null, 3f));
		player_controls player = Game.Player;
		Assert.True(Game.Until(() => Game.Text("total_score_title_text") == "TOTAL: " + player.totalScore, 30f));
		Assert.Equal("SCORE: " + player.baseAchievedScore, Game.Text("score_title_text"));
		// These bonus values are fixed for the straight path. 2750 is the 750 + 2000 maximum
		// efficiency bonus, reached with no extra time and no deaths.
		Assert.Equal("COMBO POINTS: 0", Game.Text("combo_points_title_text"));
		Assert.Equal("EFFICIENCY BONUS: 2750", Game.Text("efficiency_bonus_title_text"));
		Assert.Equal("CLEAN SWEEP BONUS: 0", Game.Text("clean_sweep_bonus_title_text"));
		Assert.Equal("GOLDEN ASSASSIN BONUS: 1800", Game.Text("golden_assassin_bonus_title_text"));
		Assert.True(Game.Get<neon_bar_fx_controls>("neon_bar_effects").activateEffects);
		Assert.Contains(EngineHost.Live(), go => go.name.StartsWith("neon_bar_"));
		Assert.True(Game.Until(() => Game.Text("assassin_status_title_text") == "STATUS: Grasshopper", 10f));
		Assert.True(Game.Until(() => Game.Get<Text>("slot-a-text").color.a == 1f, 8f));
		// Pressing A once the slot label is fully opaque loads level 2 and writes "2,total,0" into
		// slot a.
		Game.Hold(0.1f, KeyCode.A);
		Assert.True(Game.Until(() => Game.Scene == "2", 3f));
		Assert.Equal("2," + player.totalScore + ",0", PlayerPrefs.GetString("a"));
		Assert.Equal("a", PlayerPrefs.GetString("cs"));
	}

	[Fact]
	public void FinalLevelShowsTotalDeathsThenTheOutro()
	{
		// Slot b carries level 21 with 3 deaths.
		Game.Begin("21", false, "cs=b", "b=21,5000,3");
		Game.Hold(0.1f);
		Assert.Equal("Virgo", Game.Text("title_text"));
		Game.FlyStraightShootingTheSlider();
		Assert.True(Game.Until(() => Game.Find("score_scene") != null, 10f));
		// At the end of the final level, the status line shows total deaths instead of a rank, and
		// the outro follows. Slot b is unchanged because no slot key is pressed.
		Assert.True(Game.Until(() => Game.Text("assassin_status_title_text") == "TOTAL DEATHS: 3", 40f));
		Assert.True(Game.Until(() => Game.Scene == "outro", 3f));
		Assert.Equal("21,5000,3", PlayerPrefs.GetString("b"));
	}

	[Fact]
	public void EditModeShowsTheLayoutOnly()
	{
		// The second argument of Begin set to true gives a layout with no enemies, coins, HUD or
		// portal. The ship stays at the origin with its light off, but the wall remains.
		Game.Begin("1", true);
		Game.Hold(3f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Achievement"));
		foreach (string hidden in new[] {"start", "restart_help", "gameplay_score", "floating_points_1", "floating_points_2", "floating_points_3", "exit_portal"})
		{
			Assert.Null(Game.Find(hidden));
		}
		Assert.Equal(Vector3.zero, Game.Ship.position);
		Assert.False(Game.Get<Light>("player_point_light").enabled);
		Assert.NotNull(Game.Find("wall"));
	}
}
