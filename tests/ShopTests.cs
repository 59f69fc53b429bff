/*
 * Checks the menu scene's balance data, localization, variables, items shop, cheats panel and
 * skills shop. Most tests load scene 0 so the balance loader fills LANRIDORShopBalance and raises
 * CLOUD_LOADED, then drive slots and shops directly and read results from PlayerPrefs and UI
 * texts. Saved state uses keys such as 0type1 for owned counts, 0selected for the chosen item,
 * MANA_LEVEL for skill levels, and money.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BraroLia;
using BraroLia.LANRIDORShop;
using BraroLia.LANRIDORShop.ItemsShop;
using BraroLia.LANRIDORShop.SkillsShop;
using BraroLia.Localization;
using GBNHZ;
using HorseRideShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu: the balance, localized texts, the items shop, cheats and the skills shop.</summary>
public class ShopTests : Game
{
	static LANRIDORShopBalance Balance => LANRIDORShopBalance.Instance;


	[Fact]
	public void LoaderFillsTheBalanceAndGameTestBalanceShowsTheCharacter()
	{
		int loaded = 0;
		// The listener is added before loading, and CLOUD_LOADED fires once.
		LANRIDOREventManager.AddEventListener(LANRIDOREvent.CLOUD_LOADED, () => loaded++);
		PlayerPrefs.SetInt("HEALTH_LEVEL", 2);
		Load(0);
		Assert.Equal(1, loaded);
		// Six item types of four items each, four skills and four characters.
		Assert.All(Enumerable.Range(0, 6), type => Assert.Equal(4, Balance.items[type].Count));
		Assert.Equal(new[] { "HEALTH", "MANA", "ENDURANCE", "DAMAGE" }, Balance.skills.Select(s => s.name));
		Assert.Equal(4, Balance.characters.Count);
		// With HEALTH_LEVEL 2 saved, the HEALTH line reads 120.
		const string shown = "Character: Knight\nSkills:\nHEALTH: 120\nMANA: 50\nENDURANCE: 100\nDAMAGE: 10\nItems:\n";
		Assert.Equal(shown, Find<GameTestBalance>().GetComponent<Text>().text);

		// Balance not yet loaded at its Start: it waits for CLOUD_LOADED.
		Engine.Clear();
		// Clearing the engine and the private static instance leaves no balance, so the text stays
		// empty after a frame; adding a loader fills it without another frame.
		typeof(LANRIDORShopBalance).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		var text = new GameObject().AddComponent<Text>();
		text.gameObject.AddComponent<GameTestBalance>();
		Engine.Frame(DT);
		Assert.Equal("", text.text);
		new GameObject().AddComponent<LANRIDORBalanceLoader>();
		Assert.Equal(shown, text.text);
	}

	[Fact]
	public void SkillValuesAndCostsByLevel()
	{
		Load(0);
		// HEALTH runs from 100 at level 0 to 170 at level 5; level 6 or an unknown skill gives 0,
		// and the cost at level 0 is 110.
		Assert.Equal(100, Balance.GetSkillValue("HEALTH", 0));
		Assert.Equal(170, Balance.GetSkillValue("HEALTH", 5));
		Assert.Equal(0, Balance.GetSkillValue("HEALTH", 6));
		Assert.Equal(0, Balance.GetSkillValue("NONE", 1));
		Assert.Equal(110, Balance.GetSkillCost("HEALTH", 0));
		// The last level, and an unknown skill, cost 0.
		Assert.Equal(0, Balance.GetSkillCost("HEALTH", 5));
		Assert.Equal(0, Balance.GetSkillCost("NONE", 0));
	}

	[Fact]
	public void CharacterSkillKeepsItsLevelInRangeAndStoresUpgrades()
	{
		PlayerPrefs.SetInt("MANA_LEVEL", 9);
		Load(0);
		CharacterSkill mana = Balance.GetCharacterSkill("KNIGHT", "MANA");
		// A saved MANA_LEVEL of 9 is clamped to 3, the top level, and an upgrade there stores
		// nothing higher.
		Assert.Equal(3, mana.currentLevel);
		mana.Upgrade();
		Assert.Equal(3, PlayerPrefs.GetInt("MANA_LEVEL"));
		CharacterSkill health = Balance.GetCharacterSkill("KNIGHT", "HEALTH");
		health.Upgrade();
		// An upgrade from level 0 stores 1; unknown skills or characters give null.
		Assert.Equal(1, PlayerPrefs.GetInt("HEALTH_LEVEL"));
		Assert.Null(Balance.GetCharacterSkill("KNIGHT", "NONE"));
		Assert.Null(Balance.GetCharacterSkill("NOBODY", "MANA"));
	}

	[Fact]
	public void CostTextShowsTheItemsCostVariable()
	{
		Load(0);
		Text cost = Slots(0)[1].costText.GetComponent<Text>();
		Assert.Equal("500", cost.text);
		// The cost text follows the %Sabre_COST% variable and refreshes to 450 on UPDATE_GUI.
		LANRIDORVariables.Instance.SetVariable("%Sabre_COST%", 450);
		LANRIDOREventManager.TriggerEvent(LANRIDOREvent.UPDATE_GUI);
		Assert.Equal("450", cost.text);
	}

	[Fact]
	public void GetTextFollowsTheStoredLanguageAndFallsBackToTheKey()
	{
		Assert.Equal("Knight", LANRIDORLocalization.Instance.GetText("KNIGHT"));
		// With no stored language English is used; storing DE switches to German, and a missing
		// key comes back as itself.
		PlayerPrefs.SetInt(LANRIDORLocalization.LANGUAGE, (int)Languages.DE);
		Assert.Equal("Bogenschütze", LANRIDORLocalization.Instance.GetText("ARCHER"));
		Assert.Equal("NO_SUCH_TEXT", LANRIDORLocalization.Instance.GetText("NO_SUCH_TEXT"));
	}

	[Fact]
	public void SavedVariableIsStoredAndLoadedBack()
	{
		LANRIDORVariables.Instance.SaveVariable("%SCORE%", 7f);
		Assert.Equal(7f, PlayerPrefs.GetFloat("%SCORE%"));
		LANRIDORVariables.instance = null;
		// The value is saved as a float pref; a fresh instance does not have it until LoadVariable
		// reads it back, and then GetInt gives 7.
		Assert.False(LANRIDORVariables.Instance.HasVariable("%SCORE%"));
		LANRIDORVariables.Instance.LoadVariable("%SCORE%");
		Assert.Equal(7, LANRIDORVariables.Instance.GetInt("%SCORE%"));
	}

	[Fact]
	public void BuyingTakesTheCostSelectsTheItemOrFailsWithoutMoney()
	{
		Load(0);
		GameManager.instance.AddMoney(1000);
		int noMoney = 0;
		LANRIDOREventManager.AddEventListener(LANRIDOREvent.NO_MONEY, () => noMoney++);
		List<LANRIDORItemSlot> slots = Slots(0);
		Assert.False(slots[0].buttonSelectItem.activeSelf);
		// Slot 1 costs 500: it is marked owned and selected, the purchase is logged, its buy and
		// select buttons hide, and slot 0's select button appears.
		slots[1].BuyItem();
		Assert.Equal(500, Money);
		Assert.Equal(1, PlayerPrefs.GetInt("0type1"));
		Assert.Equal(1, PlayerPrefs.GetInt("0selected"));
		Assert.Equal("Buy Item: 0 1", LANRIDORFlurry.Instance.events.Last());
		Assert.False(slots[1].buttonBuyItem.activeSelf);
		Assert.False(slots[1].buttonSelectItem.activeSelf);
		Assert.True(slots[0].buttonSelectItem.activeSelf);
		Assert.Equal(0, noMoney);

		// Slot 3 costs more than the 500 left: NO_MONEY fires once and money, ownership and
		// selection are unchanged.
		slots[3].BuyItem();
		Assert.Equal(1, noMoney);
		Assert.Equal(500, Money);
		Assert.False(PlayerPrefs.HasKey("0type3"));
		Assert.Equal(1, PlayerPrefs.GetInt("0selected"));
	}

	[Fact]
	public void ConsumablesStackAndKeepTheirBuyButton()
	{
		Load(0);
		GameManager.instance.AddMoney(1000);
		LANRIDORItemSlot potion = Slots(4)[0];
		// Each consumable buy adds one to the count and costs 100, so 1000 drops to 800 and the
		// buy button stays.
		potion.BuyItem();
		potion.BuyItem();
		Assert.Equal(2, PlayerPrefs.GetInt("4type0"));
		Assert.Equal("You have:2", potion.descriptionText.text);
		Assert.True(potion.buttonBuyItem.activeSelf);
		Assert.Equal(800, Money);
	}

	[Fact]
	public void SlotZeroIsOwnedWithoutBuying()
	{
		Load(0);
		// Slot 0 of type 3 is owned without buying, but slot 0 of type 5 is not.
		Assert.False(Slots(3)[0].buttonBuyItem.activeSelf);
		Assert.True(Slots(3)[1].buttonBuyItem.activeSelf);
		Assert.True(Slots(5)[0].buttonBuyItem.activeSelf);
	}

	[Fact]
	public void PagingMovesTheWindowStopsAtItsEndsAndTheSavedPageIsKept()
	{
		Load(0);
		LANRIDORItemsShop shop = Scenes.itemsShops[2];
		List<LANRIDORItemSlot> slots = Slots(2);
		// PrevPage on page 0 stays put, and two NextPage calls stop at page 1, which hides slot 0,
		// shows slot 3 and hides the next button.
		shop.PrevPage();
		Assert.Equal(0, shop.pageIndex);
		Assert.False(shop.buttonPrev.activeSelf);
		shop.NextPage();
		shop.NextPage();
		Assert.Equal(1, shop.pageIndex);
		Assert.False(slots[0].gameObject.activeSelf);
		Assert.True(slots[3].gameObject.activeSelf);
		Assert.True(shop.buttonPrev.activeSelf);
		Assert.False(shop.buttonNext.activeSelf);
		// The saved itemsShopPageIndex is restored when the scene loads.
		PlayerPrefs.SetInt("itemsShopPageIndex", 1);
		Load(0);
		Assert.Equal(1, Scenes.itemsShops[2].pageIndex);

		// A step of 2 still reaches the last slot.
		SceneManager.LoadScene(0);
		// The step is set before the first frame, so start-up uses it; one step of 2 is clamped to
		// the last page.
		Scenes.itemsShops[2].slideSlotCountToSlide = 2;
		Engine.Frame(DT);
		Scenes.itemsShops[2].PrevPage();
		Scenes.itemsShops[2].NextPage();
		Assert.True(Slots(2)[3].gameObject.activeSelf);
		Assert.False(Scenes.itemsShops[2].buttonNext.activeSelf);
	}

	[Fact]
	public void CheatsAddGoldAndClearPrefsReloadsTheScene()
	{
		Load(0);
		CheatsPanel cheats = Scenes.cheats;
		// The panel is inactive, so FindObjectOfType does not find it.
		Assert.Null(Find<CheatsPanel>());
		cheats.AddGold();
		Assert.Equal(100000, Money);
		GameManager before = GameManager.instance;
		// ClearPrefs wipes money and reloads the scene, which makes a new GameManager.
		cheats.ClearPrefs();
		Assert.Equal(0, Money);
		Assert.NotSame(before, GameManager.instance);
		Assert.NotNull(Find<LANRIDORItemsShop>());
	}

	[Fact]
	public void OwnedCharacterShowsSkillsAndUpgradesForMoney()
	{
		Load(0);
		LANRIDORSkillSlot health = Find<LANRIDORSkillsShop>().skillSlots[0];
		LANRIDORSkillSlot mana = Find<LANRIDORSkillsShop>().skillSlots[1];
		Assert.Equal("Knight", Find<LANRIDORCharacterSlot>().nameText.text);
		Assert.Equal(0, LANRIDORVariables.Instance.GetInt("%CURRENT_CHARACTER%"));
		Assert.Equal("HEALTH", health.descriptionText.text);
		Assert.Equal("100", health.costText.text);
		Assert.True(health.buyButton.activeSelf);
		// The knight is current, HEALTH costs 100, and mana has three available levels and two
		// disabled.
		Assert.Equal(new[] { "available", "available", "available", "disabled", "disabled" }, mana.levelIndicators.Select(i => i.sprite.name));
		int noMoney = 0;
		LANRIDOREventManager.AddEventListener(LANRIDOREvent.NO_MONEY, () => noMoney++);
		// With no money the upgrade raises NO_MONEY and the level stays 0.
		health.Upgrade();
		Assert.Equal(1, noMoney);
		Assert.Equal(0, Balance.GetCharacterSkill("KNIGHT", "HEALTH").currentLevel);

		GameManager.instance.AddMoney(150);
		// With 150 the upgrade costs 100, leaving 50, lights the first indicator and shows 200 as
		// the next cost.
		health.Upgrade();
		Assert.Equal(50, Money);
		Assert.Equal(1, Balance.GetCharacterSkill("KNIGHT", "HEALTH").currentLevel);
		Assert.Equal("active", health.levelIndicators[0].sprite.name);
		Assert.Equal("200", health.costText.text);
	}

	[Fact]
	public void UnownedCharacterHidesUpgradesAndKeepsTheCurrentOne()
	{
		// Three characters for four pages: paging stops at the third.
		LANRIDOREventManager.AddEventListener(LANRIDOREvent.CLOUD_LOADED, () => Balance.characters.RemoveAt(3));
		Load(0);
		LANRIDORSkillsShop shop = Find<LANRIDORSkillsShop>();
		shop.NextPage();
		// Page 1 shows the archer; it is not owned, so no upgrade button shows and the current
		// character stays 0.
		Assert.Equal("Archer", shop.characterSlots[1].nameText.text);
		Assert.False(shop.characterSlots[0].gameObject.activeSelf);
		Assert.False(shop.skillSlots[0].buyButton.activeSelf);
		Assert.Equal(0, LANRIDORVariables.Instance.GetInt("%CURRENT_CHARACTER%"));
		shop.NextPage();
		shop.NextPage();
		// Paging stops at page 2 for three characters, with the next button and the fourth slot
		// hidden.
		Assert.Equal(2, shop.pageIndex);
		Assert.False(shop.buttonNext.activeSelf);
		Assert.False(shop.characterSlots[3].gameObject.activeSelf);
	}

	[Fact]
	public void NothingIsChargedAtTheMaxLevel()
	{
		PlayerPrefs.SetInt("MANA_LEVEL", 3);
		PlayerPrefs.SetInt("money", 1000);
		Load(0);
		LANRIDORSkillSlot mana = Find<LANRIDORSkillsShop>().skillSlots[1];
		// At the top level the buy button is hidden, and an upgrade charges nothing and keeps the
		// level at 3.
		Assert.False(mana.buyButton.activeSelf);
		mana.Upgrade();
		Assert.Equal(1000, Money);
		Assert.Equal(3, PlayerPrefs.GetInt("MANA_LEVEL"));
	}
}
