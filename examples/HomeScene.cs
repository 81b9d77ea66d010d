/*
 * Builds the home scene's objects in code, wires their fields, and drives them frame by frame
 * through Host, the engine loop. Open points Host.LoadScene at Build and asks for the level, so
 * the scene is built at the end of a frame, after Host has cleared the old objects; Controller
 * then holds the new game controller. Execute turns one typed line into a SendMessage, a
 * broadcast, a wait of whole frames or a finger drag. Screen reads the scene back through
 * Controller and GameObject.Find, and drains Host.Log each time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part for the home scene: builds it in code as its scene file would hold it, runs its
/// frames and turns typed lines into the messages that its buttons and the engine send.
/// </summary>
public static class HomeScene
{
	/// <summary>
	/// Used both as the level name given to Application.LoadLevel and as the buttons'
	/// HomeSceneName, so Retry and Home reload this same scene.
	/// </summary>
	public const string Name = "AEHome";
	/// <summary>
	/// Every step of Run and Drag advances time by this fixed sixtieth of a second.
	/// </summary>
	public const float Frame = 1f / 60;

	/// <summary>The bundle identifier comes from Unity's Player Settings, which are not in this
	/// repository: a placeholder stands in for it.</summary>
	public const string BundleIdentifier = "com.example.placeholder";

	/// <summary>
	/// Replaced on each Build, so after a reload it refers to the new scene's controller, not the
	/// destroyed one.
	/// </summary>
	public static AEHome_GameController Controller { get; private set; }

	/// <summary>
	/// Maps each message word that Execute accepts to the name of the object that receives it;
	/// filled once by the static constructor.
	/// </summary>
	static readonly Dictionary<string, string> receivers = new Dictionary<string, string> ();

	static HomeScene ()
	{
		// The eight feeding, description and diary messages go to the game controller, the five
		// game-over messages to the button object, and KKK to Test_Function; these names must
		// match the objects that Build creates.
		foreach (var message in new [] { "FeedDNA", "FeedDNA_new", "ShowDescriptionEvol", "CloseDescriptionEvol", "ShowDiary", "DiaryNextPage", "DiaryBackPage", "CloseDiary" })
			receivers [message] = "MyGameController";
		foreach (var message in new [] { "GameOver_Retry", "GameOver_Home", "GameOver_LeaderBoard", "GameOver_Rate", "GameOver_MoreGame" })
			receivers [message] = "GameOver_Buttons";
		receivers ["KKK"] = "Test_Function";
	}

	/// <summary>Loads the scene as the engine does at launch and runs its first frame.</summary>
	public static void Open ()
	{
		// StaticWord.androidMarket reads this once, on that class's first use, so it must be set
		// before anything touches StaticWord.
		Application.bundleIdentifier = BundleIdentifier;
		// The level name is ignored: whatever level is asked for, Build makes the home scene.
		Host.LoadScene = level => Build ();
		Application.LoadLevel (Name);
		// Two frames are needed because LoadLevel only records the name. The first Step ends by
		// clearing any old objects and calling Build, and the second Step runs Start on the newly
		// built behaviours.
		Run (2 * Frame);
	}

	/// <summary>
	/// AddComponent calls a behaviour's Awake at once, before the caller sets any of its fields.
	/// </summary>
	static T Add<T> (string name, bool active = true) where T : Component, new()
	{
		var g = new GameObject (name);
		g.SetActive (active);
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// The object is marked as a prefab, so Step skips it and Find never returns it; only copies
	/// made by Instantiate run, and those are named with "(Clone)".
	/// </summary>
	static T Prefab<T> (string name) where T : Component, new()
	{
		var g = new GameObject (name);
		Host.MakePrefab (g);
		g.transform.position = new Vector3 (0, -5, 0);
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// An inactive child is not Live, so Find skips it until it is activated; Screen relies on this
	/// to list which effects show.
	/// </summary>
	static GameObject Child (string name, Component parent, bool active)
	{
		var g = new GameObject (name);
		g.SetActive (active);
		g.transform.parent = parent.transform;
		return g;
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };

	/// <summary>
	/// Each behaviour's Awake runs inside Add, before the fields below are filled, so the wiring is
	/// complete only from Start on, in the frame after Build. The creature and the diary share one
	/// forms array, so index 3 is monster3 in both.
	/// </summary>
	static void Build ()
	{
		// Missing art: blank placeholders for the 15 forms.
		var sprites = Enumerable.Range (0, 15).Select (i => new Sprite { name = "monster" + i }).ToArray ();

		var feed = Prefab<DNAFeed> ("DNA_feed");
		feed.effect = Prefab<SpriteRenderer> ("FeedEffect").gameObject;
		feed.sound = Clip ("feed_sound");
		var feedNew = Prefab<DNAFeed_new> ("DNA_feed_new");
		feedNew.effect1 = Prefab<SpriteRenderer> ("EatEffect1").gameObject;
		feedNew.effect2 = Prefab<SpriteRenderer> ("EatEffect2").gameObject;
		feedNew.sound1 = Clip ("eat_sound1");
		feedNew.sound2 = Clip ("eat_sound2");
		feedNew.sound3 = Clip ("eat_sound3");
		var evolution = Prefab<Evolution_Effect> ("Evolution_Effect");
		evolution.transform.position = new Vector3 (0, 0.75f, 0);
		evolution.effect1 = Child ("effect1", evolution, false);
		evolution.effect2 = Child ("effect2", evolution, false);
		evolution.effect3 = Child ("effect3", evolution, true);
		evolution.effect4 = Child ("effect4", evolution, false);

		// The name must stay "MyGameController", the receiver for the feeding and diary messages.
		var controller = Add<AEHome_GameController> ("MyGameController");
		var player = Add<AlienMove> ("Alien");
		player.gameObject.AddComponent<SpriteRenderer> ();
		player.transform.position = new Vector3 (0, 0.75f, 0);
		player.monsters = sprites;
		player.background = Add<Image> ("Background");
		player.Evolution_Effect = evolution.gameObject;
		player.MyGameController = controller.gameObject;
		player.Evolution1_sound = Clip ("evolution1_sound");
		player.Evolution2_sound = Clip ("evolution2_sound");
		player.boil_sound = Clip ("boil_sound");
		player.yahoo_sound = Clip ("yahoo_sound");
		var foods = Add<DNAFood_List> ("DNAFood_List");
		foods.Foods = new List<GameObject> ();
		foods.player = player.gameObject;
		Add<AudioSource> ("BGSoundPlay");

		var diary = Add<AEHome_Diary> ("Diary", false);
		diary.alienImgs = sprites;
		diary.TitleText = Add<Text> ("Diary_Title");
		diary.Description = Add<Text> ("Diary_Description");
		diary.Alien_img = Add<Image> ("Diary_Alien");

		controller.Diary = diary.gameObject;
		controller.DescriptionEvol = Add<Panel_Animation> ("DescriptionEvol", false).gameObject;
		controller.DescriptionEvol_text = Add<Text> ("DescriptionEvol_text");
		controller.Progress_fill = Add<Image> ("Progress_fill");
		controller.DNA_Show = Add<Text> ("DNA_Show");
		controller.DNA_require_text = Add<Text> ("DNA_require_text");
		controller.Player = player.gameObject;
		controller.DNAFood_List = foods.gameObject;
		controller.DNA_feed = feed.gameObject;
		controller.DNA_feed_new = feedNew.gameObject;
		controller.FeedDNA_sound = Add<AudioSource> ("FeedDNA_sound");

		Add<DNA_Finger> ("DNA_Finger");
		// Named to match the receivers map, which sends the game-over messages to
		// "GameOver_Buttons".
		var buttons = Add<GamePlay_ButtonController> ("GameOver_Buttons");
		buttons.ClickSound = Add<AudioSource> ("ClickSound");
		buttons.HomeSceneName = Name;
		buttons.gameObject.AddComponent<Fading> ().fadeImage = Add<Image> ("FadeScreen");
		Add<Test_Function> ("Test_Function");
		Controller = controller;
	}

	public static void Run (float seconds)
	{
		// The frame count is rounded: wait 0.05 gives 3 frames and wait 5 gives 300, while zero or
		// a negative time runs none.
		for (int i = 0; i < Math.Round (seconds / Frame); i++)
			Host.Step (Frame);
	}

	/// <summary>A finger down and moving at that screen point for 0.2 s: the oldest pending food
	/// gets OnMouseDrag each frame, as Unity sends it to the object under the finger.</summary>
	static void Drag (Vector2 screenPoint)
	{
		Input.SetFinger (screenPoint);
		// Each of the 12 frames rereads the list, since a food dropped on the creature can leave
		// it mid-drag. Lifting the finger afterwards clears the touches, so later frames see no
		// input.
		for (int i = 0; i < 12; i++) {
			var foods = Controller.DNAFood_List.GetComponent<DNAFood_List> ().Foods;
			if (foods.Count > 0)
				foods [0].SendMessage ("OnMouseDrag");
			Host.Step (Frame);
		}
		Input.SetFinger (null);
	}

	/// <summary>
	/// Invariant culture makes "0.05" parse the same whatever the machine's locale.
	/// </summary>
	static bool Number (string text, out float value) => float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	/// <summary>One typed line: a button's message, wait SECONDS, drag X Y or pause.</summary>
	public static void Execute (string line)
	{
		// Only spaces separate words and empty entries are dropped, so "wait  2" works. An empty
		// line, a bad number or an unknown word all fall through to the logged unknown command,
		// and pause is tested before the receivers map.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words [0] == "wait" && Number (words [1], out var seconds))
			Run (seconds);
		else if (words.Length == 3 && words [0] == "drag" && Number (words [1], out var x) && Number (words [2], out var y))
			Drag (new Vector2 (x, y));
		else if (words.Length == 1 && words [0] == "pause")
			Host.Broadcast ("OnApplicationPause", true);
		else if (words.Length == 1 && receivers.TryGetValue (words [0], out var receiver))
			GameObject.Find (receiver).SendMessage (words [0]);
		else
			Host.Log.Add ("unknown command: " + line);
	}

	/// <summary>
	/// Only x and y are shown, to two decimals in invariant culture, for example (-2.00, 4.00).
	/// </summary>
	static string Show (Vector3 v) => string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", v.x, v.y);

	static string Show (Color c) => string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", c.r, c.g, c.b, c.a);

	/// <summary>The screen in a few lines, then what the engine logged since the last call.</summary>
	public static string Screen ()
	{
		// Clones are found by the "(Clone)" suffix that Instantiate adds, and an effect is listed
		// only when Find sees it, which needs it and its parents active. A y angle of exactly 180
		// reads as facing right, and any other angle as left.
		var c = Controller;
		var player = c.Player.GetComponent<SpriteRenderer> ();
		var alien = c.Player.GetComponent<AlienMove> ();
		var foods = c.DNAFood_List.GetComponent<DNAFood_List> ().Foods;
		var effect = GameObject.Find ("Evolution_Effect(Clone)");
		var diary = c.Diary.GetComponent<AEHome_Diary> ();
		var fade = GameObject.Find ("FadeScreen").GetComponent<Image> ();
		var lines = new List<string> {
			string.Format (CultureInfo.InvariantCulture, "balance {0}  cost {1}  progress {2:0.00}", c.DNA_Show.text, c.DNA_require_text.text, c.Progress_fill.fillAmount),
			"creature " + player.sprite.name + " at " + Show (c.Player.transform.position) + " facing " + (c.Player.transform.eulerAngles.y == 180 ? "right" : "left")
				+ ", colour " + Show (player.color) + ", background " + Show (alien.background.color) + (GameObject.Find ("BGSoundPlay").GetComponent<AudioSource> ().mute ? ", music muted" : ", music on"),
			"foods " + foods.Count + ": " + string.Join (" ", foods.Select (f => Show (f.transform.position))),
			effect ? "evolution effect: " + string.Join (" ", new [] { "effect1", "effect2", "effect3", "effect4" }.Where (e => GameObject.Find (e))) : "no evolution effect",
			c.DescriptionEvol.activeSelf ? string.Format (CultureInfo.InvariantCulture, "description open, scale {0:0.00}: {1}", c.DescriptionEvol.transform.localScale.x, c.DescriptionEvol_text.text) : "description closed",
			c.Diary.activeSelf ? "diary open: " + diary.TitleText.text + ", tint " + Show (diary.Alien_img.color) + ": " + diary.Description.text : "diary closed",
			"finger at " + Show (GameObject.Find ("DNA_Finger").transform.position) + ", fade " + Show (fade.color)
		};
		// Draining the log here makes each screen show only what happened since the previous one.
		lines.AddRange (Host.Log.Select (l => "> " + l));
		Host.Log.Clear ();
		return string.Join (Environment.NewLine, lines);
	}
}
