/*
 * Builds menu scenes by hand on a reset EngineHost and drives them frame by frame. It feeds mouse
 * input through SetMouse and uses the main camera's screen-to-world mapping. The tests cover:
 * dragging the cats menu between slots; the timed cuts of the story cutscene; the two ways the
 * story end can continue; AlphaChange fades that run on real time; and the debug panel's cheat
 * buttons. Every helper adds its components first and then steps once, so Awake and Start run
 * before the assertions.
 */
using UnityEngine;
using Xunit;

public class MenusTests
{
	public MenusTests() { EngineHost.Reset(true); }

	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
	static void MainCamera() { Add<Camera>("cam").tag = "MainCamera"; } // screen (480,320) is world (0,0), 1 px a unit
	/// <summary>
	/// Steps until Time.time reaches t, so it can overshoot t by up to one frame.
	/// </summary>
	static void RunTo(float t) { while (Time.time < t) EngineHost.Step(); }
	/// <summary>
	/// x is an offset from the screen centre, which is world x 0. The extra Step lets components
	/// read the new pointer state.
	/// </summary>
	static void Mouse(float x, bool down) { EngineHost.SetMouse(new Vector3(480 + x, 320, 0), down); EngineHost.Step(); }
	/// <summary>
	/// Takes three frames: press at the centre, move by dx while held, then release at dx.
	/// </summary>
	static void Drag(float dx) { Mouse(0, true); Mouse(dx, true); Mouse(dx, false); }

	/// <summary>
	/// Every slot starts with its upgradeInfo hidden. The 960 by 300 collider covers the screen
	/// centre where drags begin. cats is a child of the slot list and is also the object the menu
	/// scrolls.
	/// </summary>
	static CatsMenuController CatsMenu(int count, out CatInfoSlot[] slots)
	{
		MainCamera();
		CatMenuSlotList list = Add<CatMenuSlotList>("slotList");
		GameObject cats = new GameObject("cats");
		cats.transform.parent = list.transform;
		slots = new CatInfoSlot[count];
		for (int i = 0; i < count; i++)
		{
			slots[i] = Add<CatInfoSlot>("slot" + i);
			slots[i].upgradeInfo = new GameObject("upgrade" + i);
			slots[i].upgradeInfo.SetActive(false);
		}
		list.catsInfoList = slots;
		CatsMenuController menu = Add<CatsMenuController>("catsMenu");
		menu.gameObject.AddComponent<BoxCollider>().size = new Vector3(960, 300, 1);
		menu.catsList = cats;
		EngineHost.Step();
		return menu;
	}

	[Fact]
	public void CatsMenu_DragLeftShowsNextCatAndScrolls_DragRightGoesBack()
	{
		CatInfoSlot[] slots;
		CatsMenuController menu = CatsMenu(8, out slots);
		// A 100 px drag to the left moves one slot forward: index 1, slot 1's info shown, and the
		// list at x -20.
		Drag(-100);
		Assert.Equal(1, menu.curIndex);
		Assert.True(slots[1].upgradeInfo.activeSelf);
		Assert.Equal(-20f, menu.catsList.transform.localPosition.x, 3);
		Drag(-100);
		Drag(-100);
		Assert.Equal(3, menu.curIndex);
		Assert.Equal(-240f, menu.catsList.transform.localPosition.x, 3); // the last six stay in view
		Drag(100);
		Assert.Equal(2, menu.curIndex);
		Assert.True(slots[2].upgradeInfo.activeSelf);
		Assert.False(slots[3].upgradeInfo.activeSelf);
	}

	[Fact]
	public void CatsMenu_ShortDragChangesNothing_IndexStaysWithinList()
	{
		CatInfoSlot[] slots;
		CatsMenuController menu = CatsMenu(7, out slots);
		// A 20 px drag is too short to count, and the first slot's info is not shown before any
		// move.
		Drag(-20);
		Assert.Equal(0, menu.curIndex);
		Assert.False(slots[0].upgradeInfo.activeSelf);
		// Dragging right at index 0 leaves the index at 0, and the list sits at x 200.
		Drag(100);
		Assert.Equal(0, menu.curIndex);
		Assert.Equal(200f, menu.catsList.transform.localPosition.x, 3);
		// Nine drags left on seven cats stop at the last index, 6.
		for (int i = 0; i < 9; i++) Drag(-100);
		Assert.Equal(6, menu.curIndex);
		Assert.True(slots[6].upgradeInfo.activeSelf);
		Assert.Equal(-20f, menu.catsList.transform.localPosition.x, 3);
	}

	[Fact]
	public void StoryCutscene_PlaysCutsInOrderWithBeatAndShakes_HidesTitleAtTheEnd()
	{
		// The story is placed at x 3000 so the test can see the camera being moved to it.
		CameraController cam = Add<CameraController>("camera");
		AudioManager am = Add<AudioManager>("audio");
		am.sfxSource = am.gameObject.AddComponent<AudioSource>();
		am.beatClip = new AudioClip();
		MenuSystem ms = Add<MenuSystem>("menus");
		ms.titleMenu = Add<GameMenu>("title");
		StoryAnimationController story = Add<StoryAnimationController>("story");
		story.transform.position = new Vector3(3000, 50, 0);
		string[] names = { "catBody1", "catBody2", "catBody3", "catBody3_2", "king2", "enemy2_2", "enemy3", "ufo", "boom" };
		System.Collections.Generic.Dictionary<string, GameObject> a = new System.Collections.Generic.Dictionary<string, GameObject>();
		foreach (string n in names)
		{
			a[n] = new GameObject(n);
			a[n].AddComponent<Animation>();
			// Each actor is assigned to the public field with the same name; a name with no such
			// field makes GetField return null, and SetValue then throws.
			typeof(StoryAnimationController).GetField(n).SetValue(story, a[n]);
		}
		// The coroutine runs up to its first yield inside this call: the camera is already at x
		// 3000, and only catBody1 is active, playing "cat_cut1-3".
		story.StartCoroutine(story.PlayStroy());
		Assert.Equal(3000f, cam.transform.position.x);
		foreach (string n in names) Assert.Equal(n == "catBody1", a[n].activeSelf);
		Assert.Equal("cat_cut1-3", a["catBody1"].GetComponent<Animation>().played[0]);

		// Each row gives the cut time in seconds, the actor that appears, and the clip it must
		// play first.
		object[,] cuts = { { 2f, "ufo", "UFO_cut2" }, { 7f, "king2", "king_cut3" }, { 12.5f, "catBody2", "cat_cut4" },
			{ 14.5f, "enemy2_2", "enemy_cut5" }, { 15.5f, "enemy3", "enemy_cut6" }, { 16.5f, "catBody3_2", "cat_cut6" }, { 22.5f, "boom", "storyboom_cut7" } };
		for (int i = 0; i < cuts.GetLength(0); i++)
		{
			GameObject actor = a[(string)cuts[i, 1]];
			// The actor must still be hidden 0.03 s before its time and shown 0.03 s after it.
			RunTo((float)cuts[i, 0] - 0.03f);
			Assert.False(actor.activeSelf);
			RunTo((float)cuts[i, 0] + 0.03f);
			Assert.True(actor.activeSelf);
			Assert.Equal((string)cuts[i, 2], actor.GetComponent<Animation>().played[0]);
			// At the third cut (12.5 s), the beat clip plays, the camera shake exceeds 0.4, and
			// catBody1 and king2 are hidden.
			if (i == 2)
			{
				Assert.Equal(am.beatClip, am.sfxSource.played[0]);
				Assert.True(cam.shakeTime > 0.4f);
				Assert.False(a["catBody1"].activeSelf || a["king2"].activeSelf);
			}
		}
		// After the last cut, the shake exceeds 2.9, the title menu is hidden, and catBody3_2 is
		// gone.
		Assert.True(cam.shakeTime > 2.9f);
		Assert.False(ms.titleMenu.gameObject.activeSelf);
		Assert.False(a["catBody3_2"].activeSelf);
	}

	/// <summary>
	/// firstTutorial is stored in tutorials[0] and picks the branch. The message name is sent
	/// exactly as the component spells it.
	/// </summary>
	static GameObject StoryEnd(int firstTutorial)
	{
		Add<Database>("db").tutorials[0] = firstTutorial;
		Add<CameraFade>("fade");
		GameObject end = Add<StroyAnimationEnd>("storyEnd").gameObject;
		EngineHost.Step();
		end.SendMessage("AnimationFinsih"); // the animation event at the cutscene's end
		return end;
	}

	[Fact]
	public void StoryEnd_FirstTutorialPending_SlidesIntoTheTutorialRun()
	{
		GameManager gm = Add<GameManager>("game");
		TutorialManager tm = Add<TutorialManager>("tutorial");
		StoryEnd(1);
		// At 0.4 s the game has not started yet; by 0.6 s it is playing with ship 100000 inside
		// the gameplay tutorial.
		EngineHost.Run(0.4f);
		Assert.False(gm.isPlaying);
		EngineHost.Run(0.2f);
		Assert.Equal(100000, Database.Instance().player.curShip);
		Assert.True(gm.isPlaying);
		Assert.True(tm.inGameplayTutorial);
	}

	[Fact]
	public void StoryEnd_TutorialDone_SlidesToTheReadyMenu()
	{
		CameraController cam = Add<CameraController>("camera");
		cam.transform.position = new Vector3(3000, 50, -10);
		// The camera takes x and y from menuPositions[0] but keeps its own z, so the result is
		// (100, 200, -10).
		cam.menuPositions = new Vector3[] { new Vector3(100, 200, 0) };
		InputManager input = Add<InputManager>("input");
		// backFunction is given a value so the test can see the story end clear it.
		input.backFunction = () => { };
		MenuSystem ms = Add<MenuSystem>("menus");
		ms.infoMenu = Add<GameMenu>("info");
		ms.readyMenu = Add<GameMenu>("ready");
		ms.infoMenu.gameObject.SetActive(false);
		ms.readyMenu.gameObject.SetActive(false);
		GameObject end = StoryEnd(0);
		EngineHost.Run(0.6f);
		Assert.Equal(new Vector3(100, 200, -10), cam.transform.position);
		Assert.Null(input.backFunction);
		Assert.True(ms.infoMenu.gameObject.activeSelf && ms.readyMenu.gameObject.activeSelf);
		// Once the ready menu is shown, the story-end object deactivates itself.
		Assert.False(end.activeSelf);
	}

	[Fact]
	public void AlphaChange_FadesSpriteInRealTime_PulsesAllFontLayersTogether()
	{
		GameObject s = new GameObject("sprite"), f = new GameObject("font");
		// Both objects stay inactive while their fields are set, so OnEnable sees the final
		// settings.
		s.SetActive(false);
		f.SetActive(false);
		exSprite sprite = s.AddComponent<exSprite>();
		AlphaChange fade = s.AddComponent<AlphaChange>();
		exSpriteFont font = f.AddComponent<exSpriteFont>();
		AlphaChange pulse = f.AddComponent<AlphaChange>();
		pulse.isFont = pulse.pingPong = true;
		pulse.frequent = 2;
		pulse.factor = 0.8f;
		s.SetActive(true);
		f.SetActive(true);
		// With game time frozen, the fades and the pulse can only advance through real time.
		Time.timeScale = 0;
		fade.FadeIn(1);
		EngineHost.Run(0.5f);
		// FadeIn(1) gives alpha 0.5 at 0.5 s and stops at 1 by 1.5 s; FadeOut(0.5) is back at 0.5
		// after 0.25 s.
		Assert.Equal(0.5f, sprite.color.a, 2);
		EngineHost.Run(1f);
		Assert.Equal(1f, sprite.color.a, 3);
		fade.FadeOut(0.5f);
		EngineHost.Run(0.25f);
		Assert.Equal(0.5f, sprite.color.a, 2);
		// The pulse alpha is factor times the absolute sine of frequent times real time, here 0.8
		// times the absolute value of sin(2t), and all four font colours get the same value.
		float expect = 0.8f * Mathf.Abs(Mathf.Sin(2 * Time.realtimeSinceStartup));
		Assert.Equal(expect, font.topColor.a, 3);
		// Keeps the check meaningful, since an alpha near zero would match almost anything.
		Assert.True(expect > 0.05f);
		Assert.Equal(expect, font.botColor.a, 3);
		Assert.Equal(expect, font.outlineColor.a, 3);
		Assert.Equal(expect, font.shadowColor.a, 3);
	}

	/// <summary>
	/// The six buttons sit at x 0 to 500, 100 apart, with 60-wide colliders. The cheat button at x
	/// 0 covers screen offsets -30 to 30, so Mouse(10) hits it and Mouse(-50) misses.
	/// </summary>
	static TestManager Panel(bool debugOn, out Database db)
	{
		MainCamera();
		Add<DebugMgr>("debug").isOn = debugOn;
		db = Add<Database>("db");
		GameObject panel = new GameObject("panel");
		TestManager tm = panel.AddComponent<TestManager>();
		CustomButton[] b = new CustomButton[6];
		for (int i = 0; i < 6; i++)
		{
			b[i] = Add<CustomButton>("button" + i);
			b[i].transform.parent = panel.transform;
			b[i].transform.position = new Vector3(i * 100, 0, 0);
			b[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		}
		tm.cheatBtn = b[0];
		tm.clearLevel = b[1];
		tm.addLevel = b[2];
		tm.cheatBtns = new CustomButton[] { b[3], b[4], b[5] };
		EngineHost.Step();
		return tm;
	}

	[Fact]
	public void DebugPanel_HiddenUnlessDebugIsOn()
	{
		Database db;
		TestManager tm = Panel(false, out db);
		// With debug off, the panel hides itself, but its buttons still have release handlers.
		Assert.False(tm.gameObject.activeSelf);
		Assert.NotNull(tm.cheatBtn.releaseFunc);
	}

	[Fact]
	public void DebugPanel_CheatButtonPressedGivesCurrencySavesAndFillsTheBag()
	{
		Database db;
		TestManager tm = Panel(true, out db);
		AudioManager am = Add<AudioManager>("audio");
		am.soundSource = am.gameObject.AddComponent<AudioSource>();
		am.upgradeClip = new AudioClip();
		WatchVideoManager video = Add<WatchVideoManager>("video");
		// A non-zero count lets the test see the cheat reset it to 0.
		video.watchedCount = 3;
		ItemManager items = Add<ItemManager>("items");
		db.itemInfos = new ItemInfo[] { new ItemInfo { item = new Item() }, new ItemInfo { item = new Item() } };
		Mouse(-50, true); // beside the button: no press
		Mouse(-50, false);
		Assert.Equal(0, db.player.fish);
		Mouse(10, true);
		Assert.Equal(0, db.player.fish); // it acts on release
		Mouse(10, false);
		Assert.Equal(1000, db.player.fish);
		Assert.Equal(10000, db.player.levelExp);
		Assert.Equal(100, db.player.stamina);
		Assert.Equal(1000, PlayerPrefs.GetInt("fish"));
		Assert.Equal(am.upgradeClip, am.soundSource.played[0]);
		Assert.Equal(0, video.watchedCount);
		// The bag receives every item in itemInfos, in the same order.
		Assert.Equal(new Item[] { db.itemInfos[0].item, db.itemInfos[1].item }, items.bag);
	}

	[Fact]
	public void DebugPanel_AddLevelRaisesAndClearLevelResetsEveryWeaponAndShip()
	{
		Database db;
		TestManager tm = Panel(true, out db);
		WeaponManager wm = Add<WeaponManager>("weapons");
		db.ships = new ShipData[] { new ShipData { level = 3 }, new ShipData() };
		// Calls the handlers directly, without any mouse input. Two presses take the weapons from
		// 0 to 2 and ship 0 from 3 to 5, and both mark items Bought.
		tm.addLevel.releaseFunc();
		tm.addLevel.releaseFunc();
		Assert.All(wm.weapons, w => Assert.True(w.level == 2 && w.itemState == ItemState.Bought));
		Assert.True(db.ships[0].level == 5 && db.ships[1].level == 2 && db.ships[1].itemState == ItemState.Bought);
		// Locking ship 0 shows that clearing sets the state back to Bought as well as the level to
		// 0.
		db.ships[0].itemState = ItemState.Locked;
		tm.clearLevel.releaseFunc();
		Assert.All(wm.weapons, w => Assert.Equal(0, w.level));
		Assert.All(db.ships, s => Assert.True(s.level == 0 && s.itemState == ItemState.Bought));
	}

	[Fact]
	public void DebugPanel_StoryButtonsClearTheirTenLevels_FirstAlsoResetsTutorials()
	{
		Database db;
		TestManager tm = Panel(true, out db);
		EnemyManager em = Add<EnemyManager>("enemies");
		for (int b = 0; b < 3; b++)
		{
			// Button b clears levels 0 to 10(b+1)-1. The tutorials reset by the first button stay
			// at 0 through the later checks.
			tm.cheatBtns[b].releaseFunc();
			for (int i = 0; i < 30; i++)
				Assert.Equal(i < 10 * (b + 1), em.GetStoryLevel(i).missionList[0].isClear);
			Assert.All(db.tutorials, t => Assert.Equal(0, t));
		}
	}
}
