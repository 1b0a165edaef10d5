/*
 * Runs player one's upgrade shop and keeps each upgrade's level and price in PlayerPrefs under
 * keys ending in Player1. Start copies the stored levels into the fill bars, and Update rewrites
 * the price labels about once a second. UI buttons call ClickShopPlayer1, which sends each button
 * to one of six purchase methods. A purchase checks the coins held by TotalCoins.Static, spends
 * the current price, raises the next price by 1000 and the level by 0.17, and adds to a shared
 * in-game key that ShopPlayer2 also writes. A failed purchase shows the getMoreGold object
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPlayer1 : MonoBehaviour
{

    /// <summary>
    /// The fill bars show the stored level of each upgrade; a level starts at 0 and grows by 0.17
    /// with each purchase.
    /// </summary>
    public Image fillBarRieng1, fillBarRieng2, fillBarMagnet, fillBarFastSpeed, fillBarX2Coin, fillShield;
    /// <summary>
    /// Price labels; Update writes either the stored price or "Full" into each one.
    /// </summary>
    public Text rieng1Cost, rieng2Cost, magnetCost, fastSpeedCost, x2CoinCost, shieldCost;
    /// <summary>
    /// Start hides this object, and any failed purchase shows it, whether the player lacked coins
    /// or the level was already past the cap.
    /// </summary>
    public GameObject getMoreGold;

    /// <summary>
    /// Level time of the last label refresh; it starts at 0, so the first refresh comes only after
    /// the level has run for more than one second.
    /// </summary>
    float lastTime;

    void Start()
    {
        getMoreGold.SetActive(false);

        // A missing key reads as 0, so a fresh save shows empty bars.
        fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer1", 0);
        fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer1", 0);
        fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer1", 0);
        fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer1", 0);
        fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer1", 0);
        fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer1", 0);

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes the labels roughly once per second; a purchase updates its fill bar at once,
        // but its price label can lag by up to about a second.
        if (Time.timeSinceLevelLoad - lastTime > 1.0f)
        {
            // A level can still be bought while it is at most 1.0. Six purchases take it through
            // 0, 0.17, 0.34, 0.51, 0.68, 0.85 and then 1.02, so after the sixth the label reads
            // Full.
            if (PlayerPrefs.GetFloat("Rieng1PowerPlayer1", 0) <= 1.0f)
            {
                // These defaults (2000, 3000, 2000, 3000, 2000, 1000) match the ones in the
                // purchase methods, so before any purchase the label shows the price that will be
                // charged.
                rieng1Cost.text = "" + PlayerPrefs.GetInt("Rieng1CostPlayer1", 2000);
            }
            else
            {
                rieng1Cost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("Rieng2PowerPlayer1", 0) <= 1.0f)
            {
                rieng2Cost.text = "" + PlayerPrefs.GetInt("Rieng2CostPlayer1", 3000);
            }
            else
            {
                rieng2Cost.text = "Full";
            }


            if (PlayerPrefs.GetFloat("MagnetPowerPlayer1", 0) <= 1.0f)
            {
                magnetCost.text = "" + PlayerPrefs.GetInt("MagnetCostPlayer1", 2000);
            }
            else
            {
                magnetCost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("FastSpeedPowerPlayer1", 0) <= 1.0f)
            {
                fastSpeedCost.text = "" + PlayerPrefs.GetInt("FastSpeedCostPlayer1", 3000);
            }
            else
            {
                fastSpeedCost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("X2CoinPowerPlayer1", 0) <= 1.0f)
            {
                x2CoinCost.text = "" + PlayerPrefs.GetInt("X2CoinCostPlayer1", 2000);
            }
            else
            {
                x2CoinCost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("ShieldPowerPlayer1", 0) <= 1.0f)
            {
                // The shield price key starts with a lowercase s and its level key does not;
                // BuyShield uses the same spellings, so a change to either key must be made in
                // both places.
                shieldCost.text = "" + PlayerPrefs.GetInt("shieldCostPlayer1", 1000);
            }
            else
            {
                shieldCost.text = "Full";
            }
            lastTime = Time.timeSinceLevelLoad;
        }
    }

    /// <summary>
    /// UI buttons call this with a string naming the upgrade, and "BuyInvisible" leads to the
    /// shield purchase. The Click sound plays after the attempt, so a successful buy plays Buy and
    /// then Click; a string with no match does nothing.
    /// </summary>
    public void ClickShopPlayer1(string button)
    {
        switch (button)
        {
            case "BuyRieng1":
                BuyRieng1Power();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyRieng2":
                BuyRieng2Power();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyMagnet":
                BuyMagnetPower();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyFastSpeed":
                BuyFastSpeedPower();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyX2Coin":
                BuyX2Coin();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyInvisible":
                BuyShield();
                SoundController.Instance.playSoundFromName("Click");
                break;

        }
    }

    /// <summary>
    /// Example: a fresh save with 5000 coins has price 2000 and level 0, so the buy succeeds: 2000
    /// is spent, the price becomes 3000 and the level 0.17. Buying up to Full costs
    /// 2000+3000+4000+5000+6000+7000 = 27000.
    /// </summary>
    void BuyRieng1Power()
    {

        // The coin check and the level cap are tested together; if either fails, getMoreGold
        // appears, so a maxed upgrade gives the same prompt as too few coins.
        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng1CostPlayer1", 2000))
            && PlayerPrefs.GetFloat("Rieng1PowerPlayer1", 0) <= 1.0f)
        {
            // The price is read before the next line raises it, so the player pays the old price.
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng1CostPlayer1", 2000));
            PlayerPrefs.SetInt("Rieng1CostPlayer1", PlayerPrefs.GetInt("Rieng1CostPlayer1", 2000) + 1000);
            // This key has no player suffix, and ShopPlayer2 adds 0.5 to it. An absent key reads
            // as 1, so the first purchase here stores 1.01.
            PlayerPrefs.SetFloat("Rieng1InGame", PlayerPrefs.GetFloat("Rieng1InGame", 1) + 0.01f);

            PlayerPrefs.SetFloat("Rieng1PowerPlayer1", PlayerPrefs.GetFloat("Rieng1PowerPlayer1", 0) + 0.17f);
            // The bar takes the value that was just saved, so it stays equal to the stored level.
            fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer1", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as BuyRieng1Power with a base price of 3000, so reaching Full costs
    /// 3000+4000+5000+6000+7000+8000 = 33000.
    /// </summary>
    void BuyRieng2Power()
    {
        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng2CostPlayer1", 3000))
            && PlayerPrefs.GetFloat("Rieng2PowerPlayer1", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng2CostPlayer1", 3000));
            PlayerPrefs.SetInt("Rieng2CostPlayer1", PlayerPrefs.GetInt("Rieng2CostPlayer1", 3000) + 1000);
            PlayerPrefs.SetFloat("Rieng2InGame", PlayerPrefs.GetFloat("Rieng2InGame", 1) + 0.01f);
            PlayerPrefs.SetFloat("Rieng2PowerPlayer1", PlayerPrefs.GetFloat("Rieng2PowerPlayer1", 0) + 0.17f);
            fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer1", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    void BuyMagnetPower()
    {
        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("MagnetCostPlayer1", 2000))
            && PlayerPrefs.GetFloat("MagnetPowerPlayer1", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("MagnetCostPlayer1", 2000));
            PlayerPrefs.SetInt("MagnetCostPlayer1", PlayerPrefs.GetInt("MagnetCostPlayer1", 2000) + 1000);
            // This upgrade's shared key is spelled MagnetCount_Ingame, unlike the ...InGame form
            // used by the others; any code that reads it must use this exact name.
            PlayerPrefs.SetFloat("MagnetCount_Ingame", PlayerPrefs.GetFloat("MagnetCount_Ingame", 1) + 0.01f);

            PlayerPrefs.SetFloat("MagnetPowerPlayer1", PlayerPrefs.GetFloat("MagnetPowerPlayer1", 0) + 0.17f);
            fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer1", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as the other purchases with its own keys and a base price of 3000.
    /// </summary>
    void BuyFastSpeedPower()
    {
        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("FastSpeedCostPlayer1", 3000))
            &&
            PlayerPrefs.GetFloat("FastSpeedPowerPlayer1", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("FastSpeedCostPlayer1", 3000));
            PlayerPrefs.SetInt("FastSpeedCostPlayer1", PlayerPrefs.GetInt("FastSpeedCostPlayer1", 3000) + 1000);
            PlayerPrefs.SetFloat("FastSpeedInGame", PlayerPrefs.GetFloat("FastSpeedInGame", 1) + 0.01f);

            PlayerPrefs.SetFloat("FastSpeedPowerPlayer1", PlayerPrefs.GetFloat("FastSpeedPowerPlayer1", 0) + 0.17f);
            fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer1", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    void BuyX2Coin()
    {
        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("X2CoinCostPlayer1", 2000))
            && PlayerPrefs.GetFloat("X2CoinPowerPlayer1", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("X2CoinCostPlayer1", 2000));
            PlayerPrefs.SetInt("X2CoinCostPlayer1", PlayerPrefs.GetInt("X2CoinCostPlayer1", 2000) + 1000);
            // The shared key is spelled X2coinInGame, with a lowercase c.
            PlayerPrefs.SetFloat("X2coinInGame", PlayerPrefs.GetFloat("X2coinInGame", 1) + 0.01f);
            PlayerPrefs.SetFloat("X2CoinPowerPlayer1", PlayerPrefs.GetFloat("X2CoinPowerPlayer1", 0) + 0.17f);
            fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer1", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// The cheapest upgrade: with a base price of 1000, six purchases cost
    /// 1000+2000+3000+4000+5000+6000 = 21000.
    /// </summary>
    void BuyShield()
    {
        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("shieldCostPlayer1", 1000))
            && PlayerPrefs.GetFloat("ShieldPowerPlayer1", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("shieldCostPlayer1", 1000));
            PlayerPrefs.SetInt("shieldCostPlayer1", PlayerPrefs.GetInt("shieldCostPlayer1", 1000) + 1000);
            // ShopPlayer2 also raises shieldInGame, by 0.5 per purchase instead of 0.01.
            PlayerPrefs.SetFloat("shieldInGame", PlayerPrefs.GetFloat("shieldInGame", 1) + 0.01f);
            PlayerPrefs.SetFloat("ShieldPowerPlayer1", PlayerPrefs.GetFloat("ShieldPowerPlayer1", 0) + 0.17f);
            fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer1", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

}
