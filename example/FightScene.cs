/*
 * Builds the fight scene and, with a flag, the tutorial, which is the same fight plus step texts
 * and a shared Tutorial component. Scene first creates the core objects (Game, Enemy, Player, the
 * button controller, GameData, LootController, hand controller) so that every later SetAll can
 * hand the same instances to each other. It then wires the enemy, player, attack and block
 * buttons, hands, loot, round flow and audio, each by field name through Build's reflection
 * setters. The small local helpers shape repeated parts (buttons, bars, sprite changers, blocks,
 * hands) with the sprite names and animation curves those scripts read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The fight ("main"); the tutorial scene is the same fight with the tutorial flags set and its steps.
/// </summary>
static class FightScene
{
	/// <summary>
	/// Spacing between button centres and the world y of the button field's centre; both button
	/// loops place their buttons from these.
	/// </summary>
	const float cell = 1.66f, fieldY = -2.06f;

	/// <summary>
	/// Registered as the "main" scene builder.
	/// </summary>
	public static void Fight()
	{
		Scene(false);
	}

	/// <summary>
	/// Registered as the "tutorial" scene builder; only the isTutorial flag and the step texts
	/// differ from the fight.
	/// </summary>
	public static void Tutorial()
	{
		Scene(true);
	}

	/// <summary>
	/// This overload hides Build.Prefab inside this class, so the call below must name Build
	/// explicitly or it would call itself; a null sprite or text leaves that component off, as the
	/// Early and Late prefabs have text only.
	/// </summary>
	static GameObject Prefab(string name, float lifeTime, string sprite = null, string text = null)
	{
		GameObject go = Build.Prefab(name, lifeTime);
		if (sprite != null)
			Add<SpriteRenderer>(go, "sprite", new Sprite(sprite));
		if (text != null)
			Add<Text>(go, "text", text);
		return go;
	}

	static void Scene(bool isTutorial)
	{
		// Snapshot of the objects present before this build, so the AudioSettings below collects
		// only the AudioSources this scene creates, through Except(kept).
		List<GameObject> kept = Runtime.AllObjects();
		Common();
		// Must follow Common, which made the camera; the Shaker and the player's shakerCamera use
		// this object.
		GameObject cam = Object.FindObjectOfType<Camera>().gameObject;
		GameObject canvas = Canvas();

		// The core components are created empty first because the enemy, player, buttons and loot
		// all reference each other; their fields are filled later by SetAll once every target
		// exists.
		Game game = Obj("Game").AddComponent<Game>();
		Enemy enemy = Obj("Enemy", null, 0, -6).AddComponent<Enemy>();
		Player player = Obj("Player").AddComponent<Player>();
		GameButtonController gbc = Obj("GameButtonController").AddComponent<GameButtonController>();
		GameData gameData = Obj("GameData").AddComponent<GameData>();
		GameObject goLoot = Obj("LootController");
		Audio(goLoot);
		LootController lootContr = goLoot.AddComponent<LootController>();
		PlayerHandContr handContr = Obj("PlayerHandContr").AddComponent<PlayerHandContr>();

		// The background
		GameObject bg = Obj("BackgroundRandomizer");
		// Three sky and three building sprite objects, each passed as a GameObject array.
		Add<BackgroundRandomizer>(bg,
			"goBgSky", new[] { Spr("Sky0", bg, "sky0").gameObject, Spr("Sky1", bg, "sky1").gameObject, Spr("Sky2", bg, "sky2").gameObject },
			"goBgBuilding", new[] { Spr("Building0", bg, "building0").gameObject, Spr("Building1", bg, "building1").gameObject, Spr("Building2", bg, "building2").gameObject });

		// The enemy
		GameObject goEnemy = enemy.gameObject;
		// Event times sit inside their clips: the super clip lasts 2 s with four punches at 0.6,
		// 0.9, 1.2 and 1.5 s and EnterIdleFromSuper at its end; FlinchToIdle fires at the flinch
		// clip's end, 0.6 s.
		Animator enemyAnim = Anim(goEnemy, Clip("Appear", 0.5f), Clip("Alive", 1), Clip("enemyPrimingR", 0.5f), Clip("enemyPrimingL", 0.5f),
			Clip("Attack", 0.5f), Clip("enemyDead", 1), Clip("enemyLaugh", 1), Clip("Flinch", 0.6f, (0.6f, "FlinchToIdle")),
			Clip("enemySuper", 2, (0.6f, "SuperAttackPunch"), (0.9f, "SuperAttackPunch"), (1.2f, "SuperAttackPunch"), (1.5f, "SuperAttackPunch"), (2, "EnterIdleFromSuper")));
		// The enemy sits at world (0, -6) and its sprite parts at local (0, 8), so they show at
		// world (0, 2).
		SpriteChanger body = SpriteChanger("Body", goEnemy);
		SpriteChanger hat = SpriteChanger("Hat", goEnemy);
		EnemySprChanger mouth = EnemySprChanger("Mouth", goEnemy);
		EnemySprChanger eyes = EnemySprChanger("Eyes", goEnemy);
		GameObject goInjury = Obj("EnemyInjury", goEnemy);
		// Four injury sprites stacked at the same local (0, 8) as the enemy's body.
		GameObject[] injuries = new GameObject[4];
		for (int i = 0; i < 4; i++)
			injuries[i] = Spr("Injury" + i, goInjury, "injury" + i, 0, 8).gameObject;
		Add<EnemyInjury>(goInjury, "goInjuries", injuries);
		GameObject fist = Prefab("EnemyFist", 0.5f, "enemyFist");
		// The fist's scale curve goes 0.5 to 1.2 at 0.1 s, then settles at 1 by 0.3 s, inside the
		// prefab's 0.5 s lifetime.
		Add<EnemyFist>(fist, "transCached", fist.transform, "curveScale", Curve(0, 0.5f, 0.1f, 1.2f, 0.3f, 1));
		// This text's transform is also the loot controller's transTarget further down.
		Text txtWarningSec = Txt("TxtWarningSec", canvas, "");
		txtWarningSec.transform.localPosition = new Vector3(0, 5.5f, 0);
		// Every name must match a field of Enemy or one of its base classes, or Set throws
		// ArgumentException; the boss indicator GameObject array is passed as it stands.
		SetAll(enemy, "sprChngrBody", body, "sprChngrHat", hat, "EnSprChngrMouth", mouth, "EnSprChngrEyes", eyes, "enemyInjury", goInjury.GetComponent<EnemyInjury>(),
			"txtEnemyLvl", Txt("TxtEnemyLvl", canvas, ""), "enemyfistPrefab", fist, "lootContr", lootContr,
			"txtWarningSec", txtWarningSec, "txtWarningMilSec", Txt("TxtWarningMilSec", canvas, ""), "txtHealth", Txt("TxtEnemyHealth", canvas, ""),
			"img_hpBar", Img("ImgHpBar", canvas), "img_rageBar", Img("ImgRageBar", canvas), "animator", enemyAnim, "player", player,
			"hurtSparkPrefab", Prefab("HurtSpark", 0.3f, "hurtSpark"), "gbcContr", gbc,
			"barAgro", UiBar("UiBarAgro", canvas), "barFlinch", UiBar("UiBarFlinch", canvas), "barHp", UiBar("UiBarHp", canvas),
			"audioFlinch", AudioRandom("AudioFlinch", goEnemy, "flinch0", "flinch1"), "audioDeath", AudioRandom("AudioDeath", goEnemy, "death0"),
			"jsonEnemy", Json("Enemy.json"),
			"goImgBossIndicCont", new[] { Img("BossIndicator0", canvas, new Sprite("boss")).gameObject, Img("BossIndicator1", canvas, new Sprite("boss")).gameObject });

		// The player
		GameObject goPlayerHurt = Obj("PlayerHurt", canvas);
		// These UI roots are created under the canvas before the player's SetAll, which adds their
		// components inline.
		GameObject goCombo = Obj("ComboText", canvas);
		GameObject goSuperBar = Obj("UiSplitBar", canvas);
		Image[] segments = new Image[4];
		for (int i = 0; i < 4; i++)
			segments[i] = Add<Image>(Obj("Segment" + i, goSuperBar), "fillAmount", 0f);
		GameObject goSuperText = Obj("SuperText", canvas);
		GameObject goFever = Obj("Fever", canvas);
		GameObject goBoost = Obj("UiPlayerBoost", canvas);
		GameObject[] phases = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			phases[i] = Img("Boost" + i, goBoost, new Sprite("boost" + i)).gameObject;
			// Only the first boost phase starts active; the other four are hidden.
			phases[i].SetActive(i == 0);
		}
		GameObject goUiHealth = Obj("UiHealth", canvas);
		// The Shaker goes on the camera before the player's SetAll, whose GetComponent<Shaker>()
		// would otherwise return null; its y curve rises 0.1, drops to -0.1 and returns to 0 over
		// 0.15 s.
		Add<Shaker>(cam, "transCached", cam.transform, "curveY", Curve(0, 0, 0.05f, 0.1f, 0.1f, -0.1f, 0.15f, 0), "rate", 1f);
		// Player and a nested PlayerBlock, Uppercut and SuperText get their values here; several
		// animators are made with no clips.
		SetAll(player, "healthMax", 100, "attackDamage", 1, "criticalVal", 0, "jsonShop", Json("Shop.json"), "exFill", 1, "superDepleteRate", 10f,
			"playerHurt", Add<PlayerHurt>(goPlayerHurt, "animator", Anim(goPlayerHurt)),
			"comboText", Add<ComboText>(goCombo, "animCurve", Curve(0, 1.5f, 0.2f, 1), "text", Txt("TxtCombo", goCombo, "0")),
			"plyBlockL", PlayerBlock("L", -1.5f), "plyBlockR", PlayerBlock("R", 1.5f),
			"txtPlayerHpMax", Txt("TxtPlayerHpMax", goUiHealth, ""), "txtPlayerHpCurr", Txt("TxtPlayerHpCurr", goUiHealth, ""),
			"shakerCamera", cam.GetComponent<Shaker>(), "blockSparkPrefab", Prefab("BlockSpark", 0.3f, "blockSpark"), "game", game,
			"audioDamaged", Audio(Obj("AudioDamaged")), "audioBlock", Audio(Obj("AudioBlock")),
			"uiSplBarSuper", Add<UiSplitBar>(goSuperBar, "imgSegments", segments),
			"upperCut", Add<Uppercut>(Obj("Uppercut"), "enemy", enemy, "damage", 5, "coolDown", 0.5f), "gbContr", gbc,
			"superText", Add<SuperText>(goSuperText, "txtSuper", Txt("TxtSuper", goSuperText, ""), "strSuperCombo", "SUPER COMBO!", "strUppercut", "SWIPE UP!"),
			"fever", Add<Fever>(goFever, "anim", Anim(goFever)), "isTutorial", isTutorial,
			"uiPlayerBoost", Add<UiPlayerBoost>(goBoost, "goPhaseCont", phases), "animUiHealth", Anim(goUiHealth));

		// The red attack buttons: index i at column i%4, row i/4, row 0 at the bottom
		GameObject hitEffect = Prefab("HitEffect", 0.5f, "hit"), critEffect = Prefab("CritEffect", 0.5f, "crit");
		// One AudioSource and one pair of sprites are shared by all 16 attack buttons.
		AudioSource audioRed = Audio(Obj("AudioRed"));
		Sprite sprAttack = new Sprite("attack"), sprCritical = new Sprite("critical");
		// The index is also each button's id; for example i = 5 is column 1, row 1: x = -0.5 ×
		// 1.66 = -0.83, y = -2.06 - 0.83 = -2.89, and i = 0 lands at (-2.49, -4.55).
		GameButtonAttack[] attacks = new GameButtonAttack[16];
		for (int i = 0; i < 16; i++)
		{
			// StartTimer fires at the end of the 0.2 s appear clip, Disable at the end of the 0.3
			// s disappear clip.
			GameObject go = Button("Attack" + i, (i % 4 - 1.5f) * cell, fieldY + (i / 4 - 1.5f) * cell, sprAttack,
				Clip("AttackAppear", 0.2f, (0.2f, "StartTimer")), Clip("AttackDisappear", 0.3f, (0.3f, "Disable")));
			attacks[i] = Add<GameButtonAttack>(go, "prefabEffect", hitEffect, "prefabEffectCrit", critEffect, "transCanvas", canvas.transform,
				"lootContr", lootContr, "plyrHndContr", handContr, "gameData", gameData, "id", i, "gbContr", gbc, "enemy", enemy, "player", player,
				"audioRed", audioRed, "spriteAttack", sprAttack, "spriteCritical", sprCritical);
		}

		// The blue block buttons: bottom-left, bottom-right, top-left, top-right
		GameObject early = Prefab("Early", 0.5f, null, "Early"), late = Prefab("Late", 0.5f, null, "Late");
		// One AudioSource for all four block buttons.
		AudioSource audioBlue = Audio(Obj("AudioBlueBlock"));
		Sprite sprBlock = new Sprite("block");
		// Block buttons sit one cell from the field centre, at the corners where four attack cells
		// meet: i = 0 at (-1.66, -3.72), i = 3 at (1.66, -0.40); even indexes are the left ones.
		GameButtonBlock[] blocks = new GameButtonBlock[4];
		for (int i = 0; i < 4; i++)
		{
			// The appear clip lasts 1 s with EnableMti at 0.05 s, SetIsGood at 0.5 s and Late at 1
			// s; animDur below is set to that same 1 s.
			GameObject go = Button("Block" + i, (i % 2 == 0 ? -1 : 1) * cell, fieldY + (i < 2 ? -1 : 1) * cell, sprBlock,
				Clip("Appear", 1, (0.05f, "EnableMti"), (0.5f, "SetIsGood"), (1, "Late")), Clip("BlockHide", 0.2f));
			blocks[i] = Add<GameButtonBlock>(go, "animDur", 1f, "enemy", enemy, "transCanvas", canvas.transform, "player", player, "isLeft", i % 2 == 0,
				"prefabEarly", early, "prefabLate", late, "gbc", gbc, "audioBlueBlock", audioBlue);
		}
		// Set after both loops, so the controller receives the full arrays.
		SetAll(gbc, "gbaCont", attacks, "gbbCont", blocks, "enemy", enemy, "player", player);

		// Hands
		SetAll(handContr, "plyrHndR", Hand(handContr.gameObject, "R", 1, isTutorial), "plyrHndL", Hand(handContr.gameObject, "L", -1, isTutorial), "plyr", player);

		// Loot, in the order bronze, silver, gold, health
		object[] loot = new object[4];
		// The order bronze, silver, gold, health gives loot indexes 0 to 3, with values 1, 5 and
		// 10 and, for health only, 10 health.
		string[] lootNames = { "Bronze", "Silver", "Gold", "Health" };
		int[] values = { 1, 5, 10, 0 };
		for (int i = 0; i < 4; i++)
		{
			// A lifeTime of 0 adds no SelfDestruct; the sprite name is the lowercase loot name,
			// such as "gold".
			GameObject prefab = Prefab(lootNames[i], 0, lootNames[i].ToLower());
			prefab.transform.localPosition = new Vector3(0, 2, 0);
			Add<Loot>(prefab, "yGround", -5f, "grav", 30f, "stopMag", 1f, "bounciness", 0.5f, "friction", 0.3f);
			// The object array becomes a typed LootController.Loot array when Set copies it into
			// the field.
			loot[i] = Nested(typeof(LootController), "Loot", "name", lootNames[i], "prefab", prefab, "value", values[i], "HealthRecov", i == 3 ? 10 : 0);
		}
		// Also has no SelfDestruct; it starts at local (0, 2) like the loot.
		GameObject timeBonus = Prefab("TimeBonus", 0, "timeBonus");
		timeBonus.transform.localPosition = new Vector3(0, 2, 0);
		Add<TimeBonusDrop>(timeBonus, "travelTime", 1f);
		SetAll(lootContr, "txtAmount", Txt("TxtLoot", canvas, "0"), "player", player, "lootCont", loot, "prefabTimerBonus", timeBonus,
			"transParent", canvas.transform, "transTarget", txtWarningSec.transform, "isTutorial", isTutorial);

		// The round's flow
		GameObject goRdy = Obj("ReadyGoComp", canvas);
		// The ReadyGoFinished event fires at the end of the 1.5 s RdyGo clip.
		Txt("TxtReadyGo", goRdy, "Ready... Go!");
		Add<ReadyGoComp>(goRdy, "game", game, "animator", Anim(goRdy, Clip("RdyGo", 1.5f, (1.5f, "ReadyGoFinished"))));
		SetAll(gameData, "lootcontr", lootContr, "player", player, "game", game);
		GameObject goOver = Obj("UiGameOver", canvas);
		// The Game Over panel lives inside UiGameOver, and the level and loot texts join its base
		// beside the "Game Over" text.
		UiPanel pnlOver = Panel("GameOver", goOver, out GameObject pnlOverBase, "TxtGameOver", "Game Over");
		Add<UiGameOver>(goOver, "txtLevel", Txt("TxtLevelReached", pnlOverBase, ""), "txtLoot", Txt("TxtLootCollected", pnlOverBase, ""), "uiPnlGameOver", pnlOver);
		// The paused panel's base is not needed.
		UiPanel pnlPaused = Panel("Paused", canvas, out GameObject _, "TxtPaused", "Paused");
		GameObject goCount = Obj("ResumeCountDown", canvas);
		// The panel is built on the canvas and its base then moved under ResumeCountDown, with
		// false keeping its local position.
		UiPanel pnlCount = Panel("CountDown", canvas, out GameObject pnlCountBase);
		pnlCountBase.transform.SetParent(goCount.transform, false);
		Add<ResumeCountDown>(goCount, "txtCountDown", Txt("TxtCountDown", pnlCountBase, ""), "game", game, "uiPnlCountDown", pnlCount);
		GameObject goNext = Obj("NextStage", canvas);
		GameObject map = Img("StageMap", goNext, new Sprite("stageMap")).gameObject;
		Add<NextStage>(goNext, "go", map, "game", game, "spriteCont", Sprites("stickWalk", "stickSit"), "imgWalk", Img("ImgWalk", map),
			"rectTransCloneLine", Obj("CloneLine", map).transform);
		// A root object, not under the canvas.
		GameObject goAudioDeath = AudioRandom("AudioPlayerDeath", null, "playerDeath").gameObject;
		// Kept so the sound list below can leave out the music.
		AudioSource bgm = Audio(Obj("AudioBgm"));
		// The fight's ads show no banner.
		SetAll(game, "enemy", enemy, "player", player, "gbContr", gbc, "rdyGoComp", goRdy.GetComponent<ReadyGoComp>(), "gameData", gameData,
			"uiGameOver", goOver.GetComponent<UiGameOver>(), "uiPnlPaused", pnlPaused, "txtKo", Txt("TxtKo", canvas, "0"), "txtGameState", Txt("TxtGameState", canvas, ""),
			"audioBGM", bgm, "audioReadyFight", Audio(Obj("AudioReadyFight")), "audioPlayerDeath", goAudioDeath.GetComponent<AudioRandom>(),
			"nextStage", goNext.GetComponent<NextStage>(), "lootContr", lootContr, "googleAds", Ads(false));
		// No buttons: it only applies the stored mute choices to the fight's music and sounds
		AudioSource[] sounds = Runtime.AllObjects().Except(kept).SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a != bgm).ToArray();
		// Only the AudioSources created since the snapshot, except the music, are passed as
		// sounds.
		Add<AudioSettings>(Obj("AudioSettings"), "audioBgm", bgm, "audioSounds", sounds);

		if (isTutorial)
		{
			// One Text per step, in the order they are shown in the steps array.
			GameObject goTutorial = Obj("Tutorial", canvas);
			string[] steps = { "Tap the red spots to punch", "Tap a blue spot as the enemy winds up to block", "Swipe up to uppercut when a meter segment is full",
				"A full meter starts a super combo", "You are ready to fight" };
			GameObject[] goSteps = new GameObject[steps.Length];
			for (int i = 0; i < steps.Length; i++)
				goSteps[i] = Txt("Step" + i, goTutorial, steps[i]).gameObject;
			Tutorial tutorial = Add<Tutorial>(goTutorial, "goSteps", goSteps);
			// Set after the Game and Player were configured, since both get the same Tutorial.
			Set(game, "tutorial", tutorial);
			Set(player, "tutorial", tutorial);
		}
	}

	/// <summary>
	/// A button root at world (x, y), with touch input, a collider and a sprite; the 1.6 collider
	/// leaves a 0.06 gap between neighbouring cells of 1.66.
	/// </summary>
	static GameObject Button(string name, float x, float y, Sprite sprite, params (string, float, (float, string)[])[] clips)
	{
		GameObject go = Obj(name, null, x, y);
		go.AddComponent<MultiTouchInput>();
		Add<BoxCollider2D>(go, "size", new Vector2(1.6f, 1.6f));
		Add<SpriteRenderer>(go, "sprite", sprite);
		Anim(go, clips);
		return go;
	}

	static UiBar UiBar(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		// Substring(2) drops the "Ui" prefix, so "UiBarHp" gets children "TxtBarHp" and
		// "ImgBarHp".
		return Add<UiBar>(go, "textVal", new[] { Txt("Txt" + name.Substring(2), go, "") }, "fill", Img("Img" + name.Substring(2), go));
	}

	static SpriteChanger SpriteChanger(string part, GameObject enemy)
	{
		// Placed at local (0, 8) like the other enemy parts; "Body" uses sprites body0 to body2
		// and bossBody0 and bossBody1.
		SpriteRenderer sr = Obj("SpriteChanger" + part, enemy, 0, 8).AddComponent<SpriteRenderer>();
		string p = part.ToLower();
		return Add<SpriteChanger>(sr.gameObject, "sprRndr", sr, "sprCont", Sprites(p + "0", p + "1", p + "2"), "sprContBoss", Sprites("boss" + part + "0", "boss" + part + "1"));
	}

	/// <summary>Sets 0 flinch, 1 prime, then the faces; item 0 healthy, 1 hurt.</summary>
	static EnemySprChanger EnemySprChanger(string part, GameObject enemy)
	{
		SpriteRenderer sr = Obj("EnemySprChanger" + part, enemy, 0, 8).AddComponent<SpriteRenderer>();
		string[] sets = { "Flinch", "Prime", "FaceA", "FaceB", "FaceC" };
		object[] setCont = new object[sets.Length];
		for (int i = 0; i < sets.Length; i++)
		{
			// For the mouth, set 0 uses "mouthFlinch0" and "mouthFlinch1".
			string n = part.ToLower() + sets[i];
			setCont[i] = Nested(typeof(EnemySprChanger), "Set", "name", sets[i], "sprCont", Sprites(n + "0", n + "1"));
		}
		// setCont is copied into the field's typed array by Set.
		return Add<EnemySprChanger>(sr.gameObject, "sprRndr", sr, "setCont", setCont);
	}

	static PlayerBlock PlayerBlock(string side, float x)
	{
		GameObject go = Obj("PlayerBlock" + side);
		// The block sprite starts at local (x, -7), and its y curve lifts it to -4.5 in 0.15 s,
		// the endTime.
		SpriteRenderer sr = Spr("BlockSpr" + side, go, "block" + side, x, -7);
		return Add<PlayerBlock>(go, "animCurveY", Curve(0, -7, 0.15f, -4.5f), "animCurveX", Curve(0, 0, 0.15f, 0), "transCached", sr.transform,
			"endTime", 0.15f, "endTime2", 0.15f);
	}

	static PlayerHand Hand(GameObject parent, string side, float dir, bool isTutorial)
	{
		GameObject go = Obj("PlayerHand" + side, parent);
		SpriteRenderer sr = Spr("PlayerHandSkin" + side, go, "hand" + side);
		Add<PlayerHandSkin>(sr.gameObject, "sprRendr", sr, "sprCont", Sprites("skin0" + side, "skin1" + side, "skin2" + side, "skin3" + side, "skin4" + side),
			"isTutorial", isTutorial);
		// The x curve sweeps from 2·dir to 0 at spawnTime 0.15 s and back by lifeTime 0.3 s, so
		// the right hand comes in from x = 2 and the left from x = -2.
		return Add<PlayerHand>(go, "animCurveX", Curve(0, 2 * dir, 0.15f, 0, 0.3f, 2 * dir), "sprRndr", sr, "lifeTime", 0.3f, "spawnTime", 0.15f,
			"transChild", sr.transform, "transCached", go.transform, "prefabHurtSpark", Prefab("HandSpark", 0.3f, "hurtSpark"),
			"prefabCritSpark", Prefab("CritSpark", 0.3f, "critSpark"), "audioHit", Audio(Obj("AudioHit" + side, go)), "audioCrit", Audio(Obj("AudioCrit" + side, go)));
	}
}
