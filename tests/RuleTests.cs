/*
 * Checks the numbers the jobs rest on by setting player and pool state directly and then reading
 * the labels and fields that result. State is set through public members, through Game.SetField on
 * private fields, or through a reflected call to the private SaveData. Each test begins its own
 * scene. Tests that need the score screen call JumpToPortal and then wait a few seconds for the
 * portal flag or the score_scene object.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scoring, rank, save-slot and pool rules that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// 10.7 truncates to 10, so 1800 - 800 = 1000. At 30, 1800 - 2400 is negative, so the floor of
	/// 500 applies.
	/// </summary>
	[Theory]
	[InlineData(10.7f, 1000)]
	[InlineData(30f, 500)]
	public void KillPointsFallEightyAWholeUnitButNotBelowFiveHundred(float distance, int points)
	{
		Game.Begin("1");
		Game.Hold(0.1f);
		Game.Player.InformOfKilledEnemy(distance);
		Assert.Equal("+" + points + "pts", Game.Text("floating_points_1_text"));
		// The label shows the amount at once, while the score field only matches within 0.7
		// seconds.
		Game.Hold(0.7f);
		Assert.Equal(points, Game.Player.score);
	}

	[Fact]
	public void ComboPaysForEachKillWithinTwoAndAHalfSecondsOfTheLast()
	{
		Game.Begin("1");
		Game.Hold(0.1f);
		player_controls player = Game.Player;
		// Three kills two seconds apart: the second kill pays 350 and the third 700, giving 1050.
		for (int kills = 1; kills <= 3; kills++)
		{
			player.rapidKillCount++;
			Game.Hold(2f);
		}
		Assert.Equal(350 + 700, player.comboPoints);
		// 2.6 seconds after the last kill the count is back at 0, so a lone kill adds nothing
		// more.
		Game.Hold(0.6f);
		Assert.Equal(0, player.rapidKillCount);
		player.rapidKillCount++;
		Game.Hold(0.5f);
		Assert.Equal(1050, player.comboPoints);
	}

	/// <summary>
	/// 27 extra seconds and 3 deaths give 750 - 240 + 2000 - 600 = 1910. 100 seconds and 11 deaths
	/// drive both parts to 0.
	/// </summary>
	[Theory]
	[InlineData(0f, 0, 750 + 2000)]
	[InlineData(27f, 3, 750 - 2 * 120 + 2000 - 3 * 200)]
	[InlineData(100f, 11, 0)]
	public void EfficiencyBonusLosesToTimeOverTheRunAverageAndToDeaths(float extraSeconds, int deaths, int bonus)
	{
		Game.Begin("1");
		Game.JumpToPortal();
		player_controls player = Game.Player;
		Assert.True(Game.Until(() => player.enteredExitPortal, 1f));
		// Time and deaths are changed after the portal is entered and before the score scene
		// appears.
		Game.SetField(player, "time", Game.Field<float>(player, "time") + extraSeconds);
		Game.SetField(player, "numOfDeaths", deaths);
		Assert.True(Game.Until(() => Game.Find("score_scene") != null, 5f));
		Assert.Equal(bonus, player.efficiencyBonus);
	}

	[Theory]
	[InlineData(0, 0, 0, 0, 0)]
	[InlineData(2, 0, 0, 0, 1)]
	[InlineData(4, 0, 0, 0, 2)]
	[InlineData(0, 3, 0, 0, 3)]
	[InlineData(0, 4, 0, 0, 4)]
	[InlineData(4, 3, 1000, 0, 5)]
	[InlineData(4, 3, 0, 3, 6)]
	[InlineData(5, 3, 0, 0, 7)]
	[InlineData(4, 4, 0, 0, 8)]
	[InlineData(5, 4, 0, 0, 9)]
	public void RankFollowsKillsCoinsBonusesAndCombos(int coins, int kills, int extraScore, int combos, int rank)
	{
		Game.Begin("1");
		Game.Hold(0.1f);
		player_controls player = Game.Player;
		for (int i = 0; i < coins; i++) player.InformOfCollectedCoin();
		for (int i = 0; i < kills; i++) player.InformOfKilledEnemy(0f);
		// Runs combos + 1 quick kills 0.1 seconds apart, so combos of 3 gives four kills and three
		// combo payments. The loop is skipped when combos is 0.
		for (int i = 1; i <= combos + 1 && combos > 0; i++)
		{
			player.rapidKillCount++;
			Game.Hold(0.1f);
		}
		player.score += extraScore;
		Game.JumpToPortal();
		Assert.True(Game.Until(() => Game.Find("score_scene") != null, 5f));
		Assert.Equal(rank, player.assassinStatus);
	}

	/// <summary>
	/// A slot at level 5 matches the level being played, so its 1000 score and 2 deaths carry into
	/// the save. A slot at level 3 does not match, so the saved score and deaths restart from 0.
	/// </summary>
	[Theory]
	[InlineData("a=5,1000,2", 1000, 2)]
	[InlineData("a=3,1000,2", 0, 0)]
	public void SlotAddsOntoACurrentSaveAndStartsAStaleOneAgain(string slot, int keptScore, int keptDeaths)
	{
		Game.Begin("5", false, "cs=a", slot);
		Game.JumpToPortal();
		player_controls player = Game.Player;
		Assert.True(Game.Until(() => Game.Find("score_scene") != null, 5f));
		Assert.True(Game.Until(() => Game.Text("total_score_title_text") == "TOTAL: " + (1000 + player.totalScore), 30f));
		Assert.True(Game.Until(() => Game.Get<Text>("slot-a-text").color.a == 1f, 20f));
		Game.Hold(0.1f, KeyCode.A);
		Assert.True(Game.Until(() => Game.Scene == "6", 3f));
		Assert.Equal("6," + (keptScore + player.totalScore) + "," + keptDeaths, PlayerPrefs.GetString("a"));
	}

	[Fact]
	public void FinalLevelIsSavedAsLevelTwentyOneAgain()
	{
		Game.Begin("21", false, "cs=c", "c=21,100,1");
		Game.JumpToPortal();
		Assert.True(Game.Until(() => Game.Find("score_scene") != null, 5f));
		Assert.True(Game.Until(() => Game.Text("assassin_status_title_text").StartsWith("TOTAL"), 30f));
		score_controls score = Game.Get<score_controls>("score_scene");
		// Invoking SaveData with "c" keeps the level at 21 and the deaths at 1, and adds this
		// run's total to 100.
		typeof(score_controls).GetMethod("SaveData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(score, new object[] {"c"});
		Assert.Equal("21," + (100 + Game.Player.totalScore) + ",1", PlayerPrefs.GetString("c"));
	}

	[Fact]
	public void FinalLevelTotalDeathsAreUnavailableWithoutALateSave()
	{
		// With slot a last saved at level 1, the deaths line at the end of level 21 reads
		// UNAVAILABLE.
		Game.Begin("21", false, "cs=a", "a=1,0,0");
		Game.JumpToPortal();
		Assert.True(Game.Until(() => Game.Find("score_scene") != null, 5f));
		Assert.True(Game.Until(() => Game.Text("assassin_status_title_text") == "TOTAL DEATHS: UNAVAILABLE", 40f));
	}

	[Fact]
	public void BulletsAndMissilesAreRefusedWhileThePoolIsUsedUp()
	{
		Game.Begin("1");
		Game.Hold(1.6f);
		player_projectiles_pool_controls pool = Game.Get<player_projectiles_pool_controls>("player_projectiles_pool");
		// At 70 active bullets a burst is refused: the depleted flag goes up and the count stays
		// at 70.
		pool.numOfActiveBullets = 70;
		Game.Hold(0.1f, KeyCode.Space);
		Game.Hold(0.3f);
		Assert.True(pool.bulletsTemporarilyDepleted);
		Assert.Equal(70, pool.numOfActiveBullets);

		// From 69 a pair would make 71, so it is refused. From 68 a pair brings the count to
		// exactly 70 and still sets the flag.
		pool.numOfActiveMissiles = 69;
		Game.Hold(0.1f, KeyCode.LeftShift);
		Assert.True(pool.missilesTemporarilyDepleted);
		Assert.Equal(69, pool.numOfActiveMissiles);
		pool.numOfActiveMissiles = 68;
		Game.Hold(0.1f);
		Game.Hold(0.1f, KeyCode.LeftShift);
		Assert.Equal(70, pool.numOfActiveMissiles);
		Assert.True(pool.missilesTemporarilyDepleted);
		Assert.DoesNotContain(pool.transform.Cast<Transform>(), t => t.gameObject.activeSelf && t.name == "bullet(Clone)");
	}

	[Fact]
	public void EnemiesBackInViewBelowTheShipAreNotSentBackToTheirStart()
	{
		Game.Begin("1");
		Game.Hold(1.6f);
		Transform[] enemies = new[] {"enemy_slider", "enemy_pinky", "enemy_beat_cop", "enemy_falcon"}.Select(name => Game.Find(name).transform).ToArray();
		Vector3[] starts = enemies.Select(enemy => enemy.position).ToArray();
		float[] columns = {3f, -3f, -6f, 6f};
		bool returned = false;
		//seen below the ship, out of view, then in view again for longer than the five seconds
		for (int phase = 0; phase < 3; phase++)
		{
			// Enemies are placed 20 units below the ship only in the middle phase. The phases last
			// 0.6, 0.6 and 6 seconds.
			float below = phase == 1 ? 20f : 1f;
			Game.Until(() =>
			{
				for (int i = 0; i < enemies.Length; i++)
				{
					// The start check comes before each repositioning, so a reset made by the game
					// between polls is still seen.
					returned |= phase == 2 && Vector3.Distance(enemies[i].position, starts[i]) < 0.01f;
					enemies[i].position = new Vector3(columns[i], Game.Ship.position.y - below, 0f);
				}
				return false;
			}, phase == 2 ? 6f : 0.6f);
		}
		Assert.False(returned);
	}

	[Fact]
	public void AreaLightPulsesTheChannelItIsSetTo()
	{
		Game.Begin("start");
		area_light_controls pulse = Game.Get<area_light_controls>("area_light");
		// With only green set to pulse, green must rise at least 0.1 over a second while red stays
		// exactly as it was.
		pulse.changeR = false;
		pulse.changeG = true;
		Light light = Game.Get<Light>("area_light");
		float red = light.color.r;
		Game.Hold(1f);
		float green = light.color.g;
		Game.Hold(1f);
		Assert.InRange(light.color.g, green + 0.1f, 1f);
		Assert.Equal(red, light.color.r);
	}
}
