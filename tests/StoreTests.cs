/*
 * Runs the host program in the store and reads the saved prefs file to check buying, equipping,
 * promo codes and debug keys. Item ownership and promo use are stored as bit flags, one bit per
 * list index, so item 0 is 1, item 1 is 2, and all five items make 31. Some tests make two runs on
 * one prefs path, where the second run starts from what the first one saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static Host;

public class StoreTests
{
	const string Store = "click Menu GoToStore;wait 1";

	/// <summary>The layer of the shop's button in front: its last child.</summary>
	static string Front(string[] screen)
	{
		// The three lines after "LayeredButton" are taken as its layers, and the third is the one
		// in front.
		int button = System.Array.FindIndex(screen, l => l.Trim() == "LayeredButton");
		return screen.Skip(button + 1).Take(3).Last().Trim();
	}

	static string Redeem(string code)
	{
		// Types the code, checks it and prints one screen for each code tried.
		return "type InputPromo " + code + ";click PromoCode CheckPromo;show";
	}

	[Fact]
	public void BuyingTakesThePriceMarksTheItemAndLasts()
	{
		string prefs = NewPrefs();
		// Red Gloves cost 200, so 500 drops to 300 and the button turns to Equip.
		List<string[]> s = Screens(Run(Store + ";click Shop Select 0;show;click Shop Action;show", prefs));
		Assert.Equal("Red Gloves", Text(s[0], "TxtItemName"));
		Assert.Equal("200", Text(s[0], "TxtItemPrice"));
		Assert.Equal("LayerBuy: Buy", Front(s[0]));
		Assert.Equal("300", Text(s[1], "TxtMoney"));
		Assert.Equal("LayerEquip: Equip", Front(s[1]));
		string saved = File.ReadAllText(prefs);
		Assert.Contains("boughtFlag=1", saved);
		Assert.Contains("itemsBought=1", saved);

		string[] next = Screen(Run(Store + ";show", prefs));
		Assert.Equal("300", Text(next, "TxtMoney"));
		Assert.Equal("LayerEquip: Equip", Front(next));
	}

	[Fact]
	public void MoneyThatDoesNotCoverThePriceChangesNothing()
	{
		string prefs = NewPrefs();
		// The test expects item 4 to cost more than the starting 500.
		string[] s = Screen(Run(Store + ";click Shop Select 4;click Shop Action;show", prefs));
		Assert.Equal("500", Text(s, "TxtMoney"));
		Assert.Equal("LayerBuy: Buy", Front(s));
		Assert.Contains("boughtFlag=0", File.ReadAllText(prefs));
	}

	[Fact]
	public void EquippedItemDressesTheHandsAndBoughtStatsCountInTheFight()
	{
		string prefs = NewPrefs();
		// The first Action buys item 1 and the second equips it.
		string[] s = Screen(Run(Store + ";click Shop Select 1;click Shop Action;click Shop Action;show", prefs));
		Assert.Equal("LayerEquipped: Equipped", Front(s));
		Assert.Contains("equippedId=1", File.ReadAllText(prefs));

		// Iron Fists: attack 1+2, health 100+10, critical 5.
		string[] fight = Screen(Run("click Menu GoToPlay;wait 6.3;show", prefs));
		Assert.Contains("[sprite skin1R]", Line(fight, "PlayerHandSkinR"));
		Assert.Contains("[sprite skin1L]", Line(fight, "PlayerHandSkinL"));
		Assert.Equal("110", Text(fight, "TxtPlayerHpMax"));
		string normal = Named(fight, "Attack").First(a => Line(fight, a).Contains("[sprite attack]"));
		// Attack 3 takes 20 down to 17 with one normal spot.
		Assert.Equal("17/20", Text(Screen(Run("click Menu GoToPlay;wait 6.3;tap " + normal + ";show", prefs)), "TxtBarHp"));
	}

	[Fact]
	public void PromoCodeUnlocksOnceAndWrongOrDisabledCodesAreInvalid()
	{
		string prefs = NewPrefs();
		// The uppercase KNOCKOUT is expected to count as the code already used, so it shows
		// Collected, not Invalid.
		List<string[]> s = Screens(Run(Store + ";" + Redeem("knockout") + ";" + Redeem("KNOCKOUT") + ";" + Redeem("nothing") + ";" + Redeem("summer"), prefs));
		Assert.Equal("Red Gloves unlocked!", Text(s[0], "TxtUnlockedItem"));
		Assert.NotNull(Line(s[1], "TxtCollected"));
		Assert.Null(Line(s[1], "TxtInvalid"));
		Assert.NotNull(Line(s[2], "TxtInvalid"));
		Assert.Null(Line(s[2], "TxtCollected"));
		Assert.NotNull(Line(s[3], "TxtInvalid"));
		string saved = File.ReadAllText(prefs);
		Assert.Contains("promoFlag=1", saved);
		Assert.Contains("boughtFlag=1", saved);
	}

	[Fact]
	public void PromoFlagsFollowTheListIndexAndKeepItemsBoughtMeanwhile()
	{
		string prefs = NewPrefs();
		// The bits add up: promo entries 0 and 1 give 1|2 = 3. Item 1 bought (2) plus item 0
		// unlocked (1) gives boughtFlag 3. Money 100 means item 1 cost 400.
		Run(Store + ";click Shop Select 1;click Shop Action;" + Redeem("thankyou") + ";" + Redeem("knockout"), prefs);
		string saved = File.ReadAllText(prefs);
		// THANKYOU is entry 1 and unlocks nothing; KNOCKOUT, entry 0, adds item 0 to item 1 bought in the shop.
		Assert.Contains("promoFlag=3", saved);
		Assert.Contains("boughtFlag=3", saved);
		Assert.Contains("money=100", saved);
	}

	[Fact]
	public void DebugKeysAddMoneyBuyAllAndReset()
	{
		string prefs = NewPrefs();
		// Space adds 100 to the money. W marks all five items bought: 1+2+4+8+16 = 31.
		string[] s = Screen(Run(Store + ";key Space;show;key W", prefs));
		Assert.Equal("600", Text(s, "TxtMoney"));
		Assert.Contains("boughtFlag=31", File.ReadAllText(prefs));

		// This run starts from the prefs saved above. Q zeroes the money, clears the bought flags
		// and unequips, with equippedId set to -1.
		s = Screen(Run(Store + ";key Q;show", prefs));
		Assert.Equal("0", Text(s, "TxtMoney"));
		string saved = File.ReadAllText(prefs);
		Assert.Contains("boughtFlag=0", saved);
		Assert.Contains("equippedId=-1", saved);
	}

	[Fact]
	public void StoreKeepsTheTitleMusicAndLeadsBackToTheMenu()
	{
		List<string[]> s = Screens(Run(Store + ";show;click SceneTransistor FadeToScene menu;wait 1;show"));
		Assert.Equal("== store", s[0][0]);
		Assert.NotNull(Line(s[0], "TitleBgm"));
		Assert.Equal("== menu", s[1][0]);
	}
}
