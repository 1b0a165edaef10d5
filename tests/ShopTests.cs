/*
 * Exercises the character shop on MainMenu: which character's page is shown, buying upgrades with
 * saved coins, and refusing purchases when coins or upgrade room run out. OpenShop seeds the coin
 * total and selected character in PlayerPrefs, loads the scene, opens the shop and runs the engine
 * 1.1 more, the same run the tests use before reading a price label after a purchase. Coins are
 * read back from TotalCoins.Static and from the shown labels.
 */
using System.Text.RegularExpressions;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Returns the text of a named UI object; used for price labels and the coin counter.
    /// </summary>
    static string Label(string name) { return Find(name).GetComponent<Text>().text; }

    /// <summary>
    /// Coins and player are written before Load because the shop reads them as the scene starts.
    /// </summary>
    void OpenShop(int coins, int player = 0)
    {
        PlayerPrefs.SetInt("TotalCoins", coins);
        PlayerPrefs.SetInt("isSelecedPlayer", player);
        Load("MainMenu");
        Click("MainMenu", "OnButtonClick", "ShopPlayer");
        Engine.Run(1.1f);
    }

    [Fact]
    public void CharacterShopShowsTheChosenCharacterAndClosesOnBack()
    {
        // Player index 2 shows StorePlayer3 with its Trial panel and hides the main menu button;
        // picking Player1 swaps to StorePlayer1 and hides Trial.
        OpenShop(0, 2);
        Assert.True(Find("StorePlayer3").activeSelf);
        Assert.False(Find("StorePlayer1").activeSelf);
        Assert.True(Find("Trial").activeSelf);
        Assert.False(Find("ButtonMainMenu").activeSelf);

        Find("ShopMenu").GetComponent<ShopMenu>().clickButton("Player1");
        Assert.True(Find("StorePlayer1").activeSelf);
        Assert.False(Find("StorePlayer3").activeSelf);
        Assert.False(Find("Trial").activeSelf);

        // Escape closes the shop and restores the main menu button, the map and mouse input on the
        // map.
        Program.Command(new[] { "key", "Escape" });
        Assert.False(Find("ShopMenu").activeSelf);
        Assert.True(Find("ButtonMainMenu").activeSelf);
        Assert.True(Find("Map").activeSelf);
        Assert.False(LevelsMap.IsLockMouse);
    }

    [Fact]
    public void PurchaseTakesTheCoinsRaisesThePriceAndFillsTheBar()
    {
        // Worked example: 5000 coins minus the shown price of 2000 leaves 3000, the bar fills to
        // 0.17, Rieng1InGame becomes 1.01, and after the wait the next price shown is 3000.
        OpenShop(5000);
        Assert.Equal("2000", Label("rieng1Cost_1"));
        Click("ShopPlayer1", "ClickShopPlayer1", "BuyRieng1");
        Assert.Equal(3000, TotalCoins.Static.totalCoins);
        Assert.Equal("3000", Label("Coins"));
        Assert.Equal(0.17f, Find("fillBarRieng1_1").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1.01f, PlayerPrefs.GetFloat("Rieng1InGame"), 3);
        // The Buy sound is logged before the Click sound with only whitespace between them.
        Assert.Matches("sound: Buy\\s+sound: Click", Log);
        Assert.False(Find("GetMoreGold1").activeSelf);
        Engine.Run(1.1f);
        Assert.Equal("3000", Label("rieng1Cost_1"));

        // The bar fill is kept across a reload, so the reopened shop shows 0.17 after one frame.
        Load("MainMenu");
        Click("MainMenu", "OnButtonClick", "ShopPlayer");
        Engine.Frames(1);
        Assert.Equal(0.17f, Find("fillBarRieng1_1").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void PurchaseIsRefusedWithoutCoinsOrRoom()
    {
        // 1999 is one short of the 2000 price: coins stay, the get-more-gold panel opens, and only
        // the click sound plays.
        OpenShop(1999);
        Click("ShopPlayer1", "ClickShopPlayer1", "BuyRieng1");
        Assert.True(Find("GetMoreGold1").activeSelf);
        Assert.Equal(1999, TotalCoins.Static.totalCoins);
        Assert.DoesNotContain("sound: Buy", Log);
        Assert.Contains("sound: Click", Log);

        // With power saved at 0.85, one more 2000 purchase is allowed, leaving 98000; the label
        // then reads Full, and a further click charges nothing and opens the get-more-gold panel.
        PlayerPrefs.SetFloat("Rieng1PowerPlayer1", 0.85f);
        PlayerPrefs.SetInt("TotalCoins", 100000);
        OpenShop(100000);
        Click("ShopPlayer1", "ClickShopPlayer1", "BuyRieng1");
        Assert.Equal(98000, TotalCoins.Static.totalCoins);
        Engine.Run(1.1f);
        Assert.Equal("Full", Label("rieng1Cost_1"));
        Click("ShopPlayer1", "ClickShopPlayer1", "BuyRieng1");
        Assert.Equal(98000, TotalCoins.Static.totalCoins);
        Assert.True(Find("GetMoreGold1").activeSelf);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void MagnetPriceShownIsThePriceCharged(int player)
    {
        // Each of the four characters shows a magnet price of 2000 and is charged exactly that.
        OpenShop(10000, player - 1);
        Assert.Equal("2000", Label("magnetCost_" + player));
        Find("ShopPlayer" + player).SendMessage("ClickShopPlayer1", "BuyMagnet");
        Assert.Equal(8000, TotalCoins.Static.totalCoins);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void SecondUpgradeChargesThePriceShown(int player)
    {
        // For characters 3 and 4 the second upgrade costs 3000 and the next price shown is 4000.
        OpenShop(10000, player - 1);
        Assert.Equal("3000", Label("rieng2Cost_" + player));
        Find("ShopPlayer" + player).SendMessage("ClickShopPlayer1", "BuyRieng2");
        Assert.Equal(7000, TotalCoins.Static.totalCoins);
        Engine.Run(1.1f);
        Assert.Equal("4000", Label("rieng2Cost_" + player));
    }

    [Fact]
    public void OnePurchasePlaysBuyOnce()
    {
        // Regex.Matches counts every Buy entry in the log, so a single match proves one purchase
        // plays the Buy sound once.
        OpenShop(10000, 3);
        Find("ShopPlayer4").SendMessage("ClickShopPlayer1", "BuyRieng1");
        Assert.Equal(8000, TotalCoins.Static.totalCoins);
        Assert.Single(Regex.Matches(Log, "sound: Buy"));
    }
}
