/*
 * Maps each scene name to the method that builds it, then builds the menu, stats and store scenes;
 * the fight and tutorial builders are in FightScene. Each builder begins with Common for the
 * camera, PlayerData and SceneTransistor, then a canvas, and wires its components through Build's
 * field setters. MoneyUi and Child are shared helpers, and the store wires Shop, its LayeredButton
 * and MoneyToUi to one another.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scene builders: each makes the GameObjects, components, serialized values, references, prefabs,
/// placeholder sprites and animator clips that its scene's scripts use.
/// </summary>
static class Scenes
{
	public static void Register()
	{
		// "main" and "tutorial" both go to the fight builder, which differs only by its tutorial
		// flag.
		SceneManager.Register("menu", Menu);
		SceneManager.Register("stats", Stats);
		SceneManager.Register("main", FightScene.Fight);
		SceneManager.Register("store", Store);
		SceneManager.Register("tutorial", FightScene.Tutorial);
	}

	static void Menu()
	{
		SceneTransistor transistor = Common();
		GameObject canvas = Canvas();
		Txt("Title", canvas, "Boxing");
		// The buttons are only named Text labels; no handler is attached here.
		Txt("BtnPlay", canvas, "Play");
		Txt("BtnStore", canvas, "Store");
		Txt("BtnStats", canvas, "Stats");
		Txt("BtnTutorial", canvas, "Tutorial");
		MoneyUi(canvas);
		// Text arguments come in name, text pairs for the quit panel's base.
		UiPanel quit = Panel("Quit", canvas, out GameObject _, "TxtQuit", "Quit the game?", "BtnYes", "Yes", "BtnNo", "No");
		Add<Menu>(Obj("Menu"), "sceneTransis", transistor, "uiPnlQuit", quit);

		GameObject titleBgm = Obj("TitleBgm");
		AudioSource bgm = Audio(titleBgm);
		titleBgm.AddComponent<TitleBgm>();
		AudioSource click = Audio(Obj("AudioClick"));
		GameObject settings = Obj("AudioSettings", canvas);
		// One ButtonData per toggle, each with its image and on and off sprites; the sounds list
		// holds only the click sound.
		object btnSound = Nested(typeof(AudioSettings), "ButtonData", "img", Img("BtnSound", settings), "sprOn", new Sprite("soundOn"), "sprOff", new Sprite("soundOff"));
		object btnMusic = Nested(typeof(AudioSettings), "ButtonData", "img", Img("BtnMusic", settings), "sprOn", new Sprite("musicOn"), "sprOff", new Sprite("musicOff"));
		Add<AudioSettings>(settings, "btnSound", btnSound, "btnMusic", btnMusic, "audioBgm", bgm, "audioSounds", new[] { click });

		// The menu shows the banner, unlike the fight.
		Ads(true);
		Obj("Cheat").AddComponent<Cheat>();
		Obj("FpsJacker").AddComponent<FpsJacker>();
		Obj("GarbageCollector").AddComponent<GarbageCollector>();
	}

	static MoneyToUi MoneyUi(GameObject canvas)
	{
		GameObject go = Obj("MoneyToUi", canvas);
		return Add<MoneyToUi>(go, "txtMoney", Txt("TxtMoney", go, ""));
	}

	static void Stats()
	{
		Common();
		GameObject go = Obj("UiStats", Canvas());
		Add<UiStats>(go,
			"txtEnemiesDefeated", Txt("EnemiesDefeated", go, ""),
			"txtMoneyCollected", Txt("MoneyCollected", go, ""),
			"txtSupersUsed", Txt("SupersUsed", go, ""),
			"txtItemsBought", Txt("ItemsBought", go, ""),
			"txtPunches", Txt("Punches", go, ""),
			"txtPlayTime", Txt("PlayTime", go, ""));
		Txt("BtnBack", go, "Back");
	}

	static void Store()
	{
		Common();
		GameObject canvas = Canvas();
		// Kept so Shop can refresh the shown money after a purchase.
		MoneyToUi money = MoneyUi(canvas);
		Obj("Cheat").AddComponent<Cheat>();

		GameObject goShop = Obj("Shop", canvas);
		Text txtName = Txt("TxtItemName", goShop, ""), txtPrice = Txt("TxtItemPrice", goShop, "");
		GameObject goButton = Obj("LayeredButton", goShop);
		// The order must match Shop.RefreshLayer, where layer 0 is buy, 1 equip and 2 equipped.
		string[] layers = { "Buy", "Equip", "Equipped" };
		object[] layerInfo = new object[layers.Length];
		for (int i = 0; i < layers.Length; i++)
			layerInfo[i] = Nested(typeof(LayeredButton), "LayerInfo", "name", layers[i], "rectTrans", Txt("Layer" + layers[i], goButton, layers[i]).transform);
		LayeredButton button = Add<LayeredButton>(goButton, "layerInfoCont", layerInfo);
		// The button is made first and gets its shop reference afterwards, since Shop and
		// LayeredButton point at each other.
		Set(button, "shop", Add<Shop>(goShop, "jsonShop", Json("Shop.json"), "txtName", txtName, "txtPrice", txtPrice, "layeredButton", button, "moneyToUi", money));

		GameObject goPromo = Obj("PromoCode", canvas);
		InputField input = Obj("InputPromo", goPromo).AddComponent<InputField>();
		GameObject goError = Obj("PromoError", goPromo);
		UiPanel pnlError = Panel("PromoError", goError, out GameObject errorBase, "TxtInvalid", "Invalid code", "TxtCollected", "Code already collected");
		// The two message texts are found again by name under the error panel's base, where Panel
		// created them.
		Add<PromoError>(goError, "uiPnlCached", pnlError, "goInvalid", Child(errorBase, "TxtInvalid"), "goCollected", Child(errorBase, "TxtCollected"));
		UiPanel pnlSuccess = Panel("PromoSuccess", goPromo, out GameObject successBase);
		Add<PromoCode>(goPromo, "ifPromo", input, "jsonPromo", Json("Promo.json"), "promoError", goError.GetComponent<PromoError>(),
			"uiPnlPromoSuccess", pnlSuccess, "txtUnlockedItem", Txt("TxtUnlockedItem", successBase, ""));
	}

	/// <summary>The child of parent with that name.</summary>
	static GameObject Child(GameObject parent, string name)
	{
		// Returns the first match, or null when no child has that name.
		return Runtime.AllObjects().Find(g => g.name == name && g.transform.parent == parent.transform);
	}
}
