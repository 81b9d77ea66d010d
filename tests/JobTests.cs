/*
 * Each test writes a saved game to a temporary file and opens the home scene through
 * HomeScene.Open. It then drives the scene with Execute lines or whole frames and checks the
 * controller's UI fields, the values read back through PlayerPrefs, and the lines in Host.Log. The
 * engine loop, PlayerPrefs and the scene are static and shared, so the assembly attribute below
 * runs the tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules they rest on, each through the scene that
/// the start builds, its typed lines and its frames.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own save file, which
	/// Dispose deletes.
	/// </summary>
	readonly string save = Path.GetTempFileName ();

	public void Dispose () => File.Delete (save);

	/// <summary>
	/// Setting PlayerPrefs.path drops the cached values, so the game reads this text as written:
	/// key=value lines separated by \n. Clearing the log makes each check see only what followed
	/// the opening, and a second call in one test rebuilds the scene with a fresh save.
	/// </summary>
	AEHome_GameController Open (string savedGame)
	{
		File.WriteAllText (save, savedGame);
		PlayerPrefs.path = save;
		HomeScene.Open ();
		Host.Log.Clear ();
		return HomeScene.Controller;
	}

	static void Do (params string [] lines)
	{
		foreach (var line in lines)
			HomeScene.Execute (line);
	}

	static List<GameObject> Foods => HomeScene.Controller.DNAFood_List.GetComponent<DNAFood_List> ().Foods;

	static Vector3 Creature => HomeScene.Controller.Player.transform.position;

	/// <summary>
	/// Three decimal places absorb float rounding in the screen-to-world conversion.
	/// </summary>
	static void AssertAt (float x, float y, Vector3 position)
	{
		Assert.Equal (x, position.x, 3);
		Assert.Equal (y, position.y, 3);
	}

	[Fact]
	public void Job01_OpenFreshSave_ShowsIntroAndStampsTheDate ()
	{
		// An empty save has no FirstPlay, which GetInt reads as 0, so the game treats it as a
		// first launch.
		var c = Open ("");
		Assert.True (c.DescriptionEvol.activeSelf);
		Assert.StartsWith ("I originally", c.DescriptionEvol_text.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstPlay"));
		Assert.NotEqual ("", PlayerPrefs.GetString ("MyDate"));
		Assert.Equal ("0", c.DNA_Show.text);
		Assert.Equal ("1", c.DNA_require_text.text);
		Assert.Equal (0, c.Progress_fill.fillAmount);
		Assert.Equal ("monster0", c.Player.GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void Job01_OpenSavedGame_ReadsBalanceProgressAndForm ()
	{
		// Across these tests the cost follows the saved form: form 0 costs 1, form 1 costs 2, form
		// 3 costs 4, and the last form, 14, costs 0.
		var c = Open ("FirstPlay=1\nMyDate=x\nTotalDNA=50\nNowAlien=3\nNowDNA=160");
		Assert.False (c.DescriptionEvol.activeSelf);
		Assert.Equal ("x", PlayerPrefs.GetString ("MyDate"));
		Assert.Equal ("50", c.DNA_Show.text);
		Assert.Equal ("4", c.DNA_require_text.text);
		Assert.Equal (0.5f, c.Progress_fill.fillAmount);
		Assert.Equal ("monster3", c.Player.GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void Job02_FeedDNA_SpendsAndSavesAndTheFoodFliesToTheCreature ()
	{
		var c = Open ("FirstPlay=1\nTotalDNA=10");
		Do ("FeedDNA");
		Assert.Equal ("9", c.DNA_Show.text);
		Assert.Equal (9, PlayerPrefs.GetInt ("TotalDNA"));
		Assert.Equal (1, PlayerPrefs.GetInt ("NowDNA"));
		// One feed moves the bar by 0.05, checked to four decimals.
		Assert.Equal (0.05f, c.Progress_fill.fillAmount, 4);
		Assert.Contains ("sound FeedDNA_sound", Host.Log);
		Assert.True (GameObject.Find ("DNA_feed(Clone)"));
		// 300 frames, enough for the flown food to arrive, play its sound and be destroyed.
		Do ("wait 5");
		Assert.False (GameObject.Find ("DNA_feed(Clone)"));
		Assert.Contains ("sound feed_sound", Host.Log);
	}

	[Fact]
	public void Job03_FeedDNA_new_KeepsTheSpendOnScreenUntilTheCreatureEatsTheFood ()
	{
		var c = Open ("FirstPlay=1\nTotalDNA=10");
		Do ("FeedDNA_new");
		Assert.Equal ("9", c.DNA_Show.text);
		// The balance on screen drops at once, but the saved TotalDNA stays 10 until the food is
		// eaten below.
		Assert.Equal (10, PlayerPrefs.GetInt ("TotalDNA"));
		Assert.Single (Foods);
		// Runs at most 900 frames, 15 seconds, and stops as soon as the creature has eaten the
		// food.
		for (int frame = 0; frame < 900 && Foods.Count > 0; frame++)
			HomeScene.Run (HomeScene.Frame);
		Assert.Empty (Foods);
		Assert.Equal (9, PlayerPrefs.GetInt ("TotalDNA"));
		Assert.Equal (1, PlayerPrefs.GetInt ("NowDNA"));
		Assert.Equal (0.05f, c.Progress_fill.fillAmount, 4);
		Assert.True (GameObject.Find ("EatEffect1(Clone)") && GameObject.Find ("EatEffect2(Clone)"));
		Assert.Contains ("sound eat_sound2", Host.Log);
		// The creature jiggles: a sideways shake beyond its walking speed.
		float largest = 0;
		// Over 20 frames the largest sideways step must exceed 0.05 units, far above the 0.8 units
		// a second (about 0.013 a frame) that Job09 allows for walking.
		for (int frame = 0; frame < 20; frame++) {
			float x = Creature.x;
			HomeScene.Run (HomeScene.Frame);
			largest = Math.Max (largest, Math.Abs (Creature.x - x));
		}
		Assert.True (largest > 0.05f);
	}

	[Fact]
	public void Job03_FeedDNA_new_KeepsAtMost16FoodsPending ()
	{
		// Of 20 requests made with 100 DNA, only 16 foods are accepted and only they are paid for,
		// so 100 - 16 = 84.
		var c = Open ("FirstPlay=1\nTotalDNA=100");
		for (int i = 0; i < 20; i++)
			Do ("FeedDNA_new");
		Assert.Equal (16, Foods.Count);
		Assert.Equal ("84", c.DNA_Show.text);
	}

	[Fact]
	public void Job04_DragFood_FollowsTheFingerInsideThePlayArea ()
	{
		Open ("FirstPlay=1\nTotalDNA=10");
		// wait 0.05 is 3 frames. Screen points map to world as ((x - 360) / 100, (y - 640) / 100):
		// (160, 1040) gives (-2, 4), inside the area; (0, 1280) gives (-3.6, 6.4), held to (-3,
		// 5); (720, 1280) is held to (3.3, 5); and (720, 0) gives (3.6, -6.4), held to (3.3, -4).
		Do ("FeedDNA_new", "wait 0.05", "drag 160 1040");
		AssertAt (-2, 4, Foods [0].transform.position);
		Do ("drag 0 1280");
		AssertAt (-3, 5, Foods [0].transform.position);
		Do ("drag 720 1280");
		AssertAt (3.3f, 5, Foods [0].transform.position);
		Do ("drag 720 0");
		AssertAt (3.3f, -4, Foods [0].transform.position);
	}

	[Fact]
	public void Job05_Evolve_FadesSwapsTheFormAndReopensFeeding ()
	{
		// NowDNA 19 plus one feed reaches the 20 that evolves form 0, so this feed starts the
		// evolution.
		var c = Open ("FirstPlay=1\nTotalDNA=10\nNowDNA=19");
		var creature = c.Player.GetComponent<SpriteRenderer> ();
		Do ("FeedDNA");
		Assert.Equal (0, PlayerPrefs.GetInt ("NowDNA"));
		Assert.Equal (1, PlayerPrefs.GetInt ("NowAlien"));
		Assert.True (GameObject.Find ("BGSoundPlay").GetComponent<AudioSource> ().mute);
		// The waits add up. At 3 s the creature is hidden and the background dark, at 7 s the
		// effects have switched, and at 13.5 s everything is back and feeding reopens.
		Do ("wait 3");
		Assert.Equal (0, creature.color.a);
		Assert.Equal (0, c.Player.GetComponent<AlienMove> ().background.color.r);
		Assert.Equal ("monster1", creature.sprite.name);
		Assert.True (GameObject.Find ("effect1") && GameObject.Find ("effect3") && !GameObject.Find ("effect2"));
		Do ("wait 4");
		Assert.True (GameObject.Find ("effect2") && GameObject.Find ("effect4") && !GameObject.Find ("effect1") && !GameObject.Find ("effect3"));
		Do ("wait 6.5");
		Assert.False (GameObject.Find ("Evolution_Effect(Clone)"));
		Assert.Equal (1, creature.color.a);
		Assert.Equal (1, c.Player.GetComponent<AlienMove> ().background.color.r);
		Assert.False (GameObject.Find ("BGSoundPlay").GetComponent<AudioSource> ().mute);
		Assert.Equal ("2", c.DNA_require_text.text);
		Assert.Equal (0, c.Progress_fill.fillAmount);
		Assert.StartsWith ("After eat", c.DescriptionEvol_text.text);
		Assert.Contains ("sound yahoo_sound", Host.Log);
		// The new form costs 2, so 9 - 2 = 7.
		Do ("FeedDNA");
		Assert.Equal ("7", c.DNA_Show.text);
	}

	[Fact]
	public void Job05_EvolveByAnEatenFood_ClearsPendingFoodsAndReloadsTheBalance ()
	{
		var c = Open ("FirstPlay=1\nTotalDNA=10\nNowDNA=19");
		Do ("FeedDNA_new", "FeedDNA_new", "wait 0.05");
		Assert.Equal ("8", c.DNA_Show.text);
		var at = Creature;
		// Inverts the camera mapping (x * 100 + 360, y * 100 + 640) to drop the first food on the
		// creature. Eating it evolves the creature and removes the second pending food, and the
		// balance is reread from the save, which counts only the eaten food: 10 - 1 = 9.
		Do (string.Format (System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1}", at.x * 100 + 360, at.y * 100 + 640));
		Assert.Equal (1, PlayerPrefs.GetInt ("NowAlien"));
		Assert.Equal (0, PlayerPrefs.GetInt ("NowDNA"));
		Assert.Empty (Foods);
		Assert.False (GameObject.Find ("DNA_feed_new(Clone)"));
		Assert.Equal ("9", c.DNA_Show.text);
		Assert.Equal (9, PlayerPrefs.GetInt ("TotalDNA"));
	}

	[Fact]
	public void Feeding_IsRefusedOnALowBalanceAndDuringAnEvolution ()
	{
		var c = Open ("FirstPlay=1\nTotalDNA=0");
		Do ("FeedDNA", "FeedDNA_new");
		Assert.Equal ("0", c.DNA_Show.text);
		Assert.Empty (Foods);
		Assert.Equal (0, PlayerPrefs.GetInt ("NowDNA"));
		c = Open ("FirstPlay=1\nTotalDNA=10\nNowDNA=19");
		// The first feed evolves the creature; the next two, sent while the evolution runs, are
		// refused, so only 1 is spent.
		Do ("FeedDNA", "FeedDNA", "FeedDNA_new");
		Assert.Equal ("9", c.DNA_Show.text);
		Assert.Empty (Foods);
	}

	[Fact]
	public void FinalForm_ShowsAFullBarAtNoCostAndRefusesFeeding ()
	{
		// 14 is the last of the 15 forms, monster0 to monster14.
		var c = Open ("FirstPlay=1\nTotalDNA=100\nNowAlien=14");
		Assert.Equal (1, c.Progress_fill.fillAmount);
		Assert.Equal ("0", c.DNA_require_text.text);
		Assert.Equal ("monster14", c.Player.GetComponent<SpriteRenderer> ().sprite.name);
		Do ("FeedDNA", "FeedDNA_new");
		Assert.Equal ("100", c.DNA_Show.text);
		Assert.Empty (Foods);
	}

	[Fact]
	public void Job06_DescriptionPanel_OpensWithItsAnimationAndCloses ()
	{
		var c = Open ("FirstPlay=1\nNowAlien=3");
		Do ("ShowDescriptionEvol");
		Assert.True (c.DescriptionEvol.activeSelf);
		// The panel starts at zero scale. 0.5 s is past its 0.3 s animationTime and Lerp clamps,
		// so the scale ends at exactly 1.
		Assert.Equal (0, c.DescriptionEvol.transform.localScale.x);
		Assert.StartsWith ("Eating continually", c.DescriptionEvol_text.text);
		Do ("wait 0.5");
		Assert.Equal (1, c.DescriptionEvol.transform.localScale.x);
		Do ("CloseDescriptionEvol");
		Assert.False (c.DescriptionEvol.activeSelf);
	}

	[Fact]
	public void Job07_Diary_OpensOnTheSavedFormAndCloses ()
	{
		var c = Open ("FirstPlay=1\nNowAlien=2");
		var diary = c.Diary.GetComponent<AEHome_Diary> ();
		Do ("ShowDiary");
		Assert.True (c.Diary.activeSelf);
		// The title counts from one, so saved form 2 shows LEVEL 3.
		Assert.Equal ("LEVEL 3", diary.TitleText.text);
		Assert.StartsWith ("Now, my legs", diary.Description.text);
		Assert.Equal (1, diary.Alien_img.color.r);
		Do ("CloseDiary");
		Assert.False (c.Diary.activeSelf);
	}

	[Fact]
	public void Job07_Diary_WrapsAtBothEndsAndHidesFormsAboveTheSavedOne ()
	{
		var diary = Open ("FirstPlay=1").Diary.GetComponent<AEHome_Diary> ();
		// Going back from the first page wraps to the last. With form 0 saved, that page lies
		// above the saved form, so its image is tinted black (red 0) and its text is hidden as
		// ????. Next wraps back to LEVEL 1, shown in full colour.
		Do ("ShowDiary", "DiaryBackPage");
		Assert.Equal ("LEVEL 15", diary.TitleText.text);
		Assert.Equal ("monster14", diary.Alien_img.sprite.name);
		Assert.Equal (0, diary.Alien_img.color.r);
		Assert.StartsWith ("????", diary.Description.text);
		Do ("DiaryNextPage");
		Assert.Equal ("LEVEL 1", diary.TitleText.text);
		Assert.Equal (1, diary.Alien_img.color.r);
	}

	[Fact]
	public void Job08_Pause_SavesTheTime ()
	{
		Open ("FirstPlay=1\nMyDate=x");
		Do ("pause");
		// pause broadcasts OnApplicationPause(true). The saved time is parsed with the current
		// culture and must lie within the last minute.
		Assert.True (DateTime.Parse (PlayerPrefs.GetString ("MyDate")) > DateTime.Now.AddMinutes (-1));
	}

	[Fact]
	public void Job09_Creature_WandersInThePlayAreaFacingItsWay ()
	{
		Open ("FirstPlay=1");
		var start = Creature;
		// Runs 600 frames, ten seconds. Each step is at most 0.8 units a second plus rounding, the
		// y angle is 180 when moving right and 0 when moving left, and the creature stays inside
		// the same x -3..3.3, y -4..5 bounds that the food is held to.
		for (int frame = 0; frame < 600; frame++) {
			var before = Creature;
			HomeScene.Run (HomeScene.Frame);
			float dx = Creature.x - before.x;
			Assert.True (Vector3.Distance (before, Creature) <= 0.8f * HomeScene.Frame + 0.0001f);
			if (Math.Abs (dx) > 0.0001f)
				Assert.Equal (dx > 0 ? 180 : 0, HomeScene.Controller.Player.transform.eulerAngles.y);
			Assert.InRange (Creature.x, -3f, 3.3f);
			Assert.InRange (Creature.y, -4f, 5f);
		}
		Assert.True (Vector3.Distance (start, Creature) > 0.1f);
	}

	[Fact]
	public void Job10_FingerMarker_FollowsThePointer ()
	{
		Open ("FirstPlay=1");
		// (460, 740) maps to world (1, 1).
		Do ("drag 460 740");
		AssertAt (1, 1, GameObject.Find ("DNA_Finger").transform.position);
	}

	[Fact]
	public void Job11_GameOverButtons_OpenTheStoreAndTheLeaderboard ()
	{
		Open ("FirstPlay=1");
		Do ("GameOver_Rate", "GameOver_MoreGame", "GameOver_LeaderBoard");
		// Each of the three buttons plays the click sound once before it acts.
		Assert.Equal (3, Host.Log.FindAll (line => line == "sound ClickSound").Count);
		Assert.Contains ("OpenURL market://details?id=" + HomeScene.BundleIdentifier, Host.Log);
		Assert.Contains ("OpenURL market://search?q=pub:alreVan", Host.Log);
		Assert.Contains (Host.Log, line => line.StartsWith ("Social: no signed-in player"));
	}

	[Theory]
	[InlineData ("GameOver_Retry")]
	[InlineData ("GameOver_Home")]
	public void Job11_RetryAndHome_FadeThenLoadTheScene (string button)
	{
		var old = Open ("FirstPlay=1");
		Do (button, "wait 0.5");
		// Half a second into the one-second fade, its alpha is about 0.5 (checked to one decimal),
		// and the old scene still stands.
		Assert.Equal (0.5f, GameObject.Find ("FadeScreen").GetComponent<Image> ().color.a, 1);
		Assert.True (old);
		// By 1.1 s the fade is over and the reload has run: the old controller compares false as a
		// destroyed Object, and Controller names the new one.
		Do ("wait 0.6");
		Assert.Contains ("LoadLevel " + HomeScene.Name, Host.Log);
		Assert.False (old);
		Assert.True (HomeScene.Controller);
	}

	[Fact]
	public void Job12_KKK_LogsTheMarker ()
	{
		Open ("FirstPlay=1");
		Do ("KKK");
		Assert.Contains ("KKKKK", Host.Log);
	}
}
