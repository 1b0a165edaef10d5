/*
 * Runs player two's upgrade shop with the same flow as ShopPlayer1, but under keys ending in
 * Player2. Start fills the bars, Update refreshes the prices about once a second, and button
 * strings choose a purchase method. Each player has separate levels and prices, but the in-game
 * keys Rieng1InGame, Rieng2InGame and shieldInGame are the same ones player one's shop writes;
 * here each purchase adds 0.5 to them instead of 0.01. The magnet, fast speed and double-coin
 * purchases change only the player's own level and price keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPlayer2 : MonoBehaviour
{

    /// <summary>
    /// Bars for player two's stored levels, each filling from 0 upward in steps of 0.17.
    /// </summary>
    public Image fillBarRieng1, fillBarRieng2, fillBarMagnet, fillBarFastSpeed, fillBarX2Coin, fillShield;
    public Text rieng1Cost, rieng2Cost, magnetCost, fastSpeedCost, x2CoinCost, shieldCost;
    /// <summary>
    /// A failed purchase shows this object; Start hides it after filling the bars.
    /// </summary>
    public GameObject getMoreGold;

    /// <summary>
    /// Time of the last refresh; it starts at 0, so the labels first change after one second of
    /// level time.
    /// </summary>
    float lastTime;

    void Start()
    {

        // Only the Player2 keys are read, so player one's progress never shows here.
        fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer2", 0);
        fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer2", 0);
        fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer2", 0);
        fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer2", 0);
        fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer2", 0);
        fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer2", 0);

        getMoreGold.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // Example: with lastTime at 3.2, the labels refresh on the first frame where
        // timeSinceLevelLoad is above 4.2.
        if (Time.timeSinceLevelLoad - lastTime > 1.0f)
        {
            // The price shows while the level is 1.0 or less; the sixth purchase takes it to 1.02,
            // and the label then becomes Full.
            if (PlayerPrefs.GetFloat("Rieng1PowerPlayer2", 0) <= 1.0f)
            {
                rieng1Cost.text = "" + PlayerPrefs.GetInt("Rieng1CostPlayer2", 2000);
            }
            else
            {
                rieng1Cost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("Rieng2PowerPlayer2", 0) <= 1.0f)
            {
                rieng2Cost.text = "" + PlayerPrefs.GetInt("Rieng2CostPlayer2", 3000);
            }
            else
            {
                rieng2Cost.text = "Full";
            }


            if (PlayerPrefs.GetFloat("MagnetPowerPlayer2", 0) <= 1.0f)
            {
                magnetCost.text = "" + PlayerPrefs.GetInt("MagnetCostPlayer2", 2000);
            }
            else
            {
                magnetCost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("FastSpeedPowerPlayer2", 0) <= 1.0f)
            {
                fastSpeedCost.text = "" + PlayerPrefs.GetInt("FastSpeedCostPlayer2", 3000);
            }
            else
            {
                fastSpeedCost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("X2CoinPowerPlayer2", 0) <= 1.0f)
            {
                x2CoinCost.text = "" + PlayerPrefs.GetInt("X2CoinCostPlayer2", 2000);
            }
            else
            {
                x2CoinCost.text = "Full";
            }

            if (PlayerPrefs.GetFloat("ShieldPowerPlayer2", 0) <= 1.0f)
            {
                // The price key starts with a lowercase s, the same as in BuyShield below.
                shieldCost.text = "" + PlayerPrefs.GetInt("shieldCostPlayer2", 1000);
            }
            else
            {
                shieldCost.text = "Full";
            }
            lastTime = Time.timeSinceLevelLoad;
        }


    }

    /// <summary>
    /// Carries player one's name but runs player two's purchases. The button strings and the
    /// "BuyInvisible" shield mapping are the same as in ShopPlayer1, and Click plays after each
    /// attempt.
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
    /// Example for a fresh save with 2500 coins: the price is 2000 and the level 0, so 2000 is
    /// spent, the price becomes 3000, the level 0.17, and Rieng1InGame goes from its default 1 to
    /// 1.5.
    /// </summary>
    void BuyRieng1Power()
    {

        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng1CostPlayer2", 2000))
            && PlayerPrefs.GetFloat("Rieng1PowerPlayer2", 0) <= 1.0f)
        {
            // The player pays the price read before the next line raises it.
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng1CostPlayer2", 2000));
            PlayerPrefs.SetInt("Rieng1CostPlayer2", PlayerPrefs.GetInt("Rieng1CostPlayer2", 2000) + 1000);
            // ShopPlayer1 also writes this key, adding 0.01 per purchase; here it grows by 0.5 per
            // purchase.
            PlayerPrefs.SetFloat("Rieng1InGame", PlayerPrefs.GetFloat("Rieng1InGame", 1) + 0.5f);
            PlayerPrefs.SetFloat("Rieng1PowerPlayer2", PlayerPrefs.GetFloat("Rieng1PowerPlayer2", 0) + 0.17f);
            fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer2", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// Base price 3000, rising by 1000 with each purchase until the level passes 1.0.
    /// </summary>
    void BuyRieng2Power()
    {

        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng2CostPlayer2", 3000))
            && PlayerPrefs.GetFloat("Rieng2PowerPlayer2", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng2CostPlayer2", 3000));
            PlayerPrefs.SetInt("Rieng2CostPlayer2", PlayerPrefs.GetInt("Rieng2CostPlayer2", 3000) + 1000);
            PlayerPrefs.SetFloat("Rieng2InGame", PlayerPrefs.GetFloat("Rieng2InGame", 1) + 0.5f);
            PlayerPrefs.SetFloat("Rieng2PowerPlayer2", PlayerPrefs.GetFloat("Rieng2PowerPlayer2", 0) + 0.17f);
            fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer2", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// Changes only MagnetCostPlayer2 and MagnetPowerPlayer2 and writes no shared in-game key.
    /// </summary>
    void BuyMagnetPower()
    {

        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("MagnetCostPlayer2", 2000))
            && PlayerPrefs.GetFloat("MagnetPowerPlayer2", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("MagnetCostPlayer2", 2000));
            PlayerPrefs.SetInt("MagnetCostPlayer2", PlayerPrefs.GetInt("MagnetCostPlayer2", 2000) + 1000);

            // At 0.17 per purchase, six purchases fit before Full: the check still passes at 0.85,
            // and the result is 1.02.
            PlayerPrefs.SetFloat("MagnetPowerPlayer2", PlayerPrefs.GetFloat("MagnetPowerPlayer2", 0) + 0.17f);
            fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer2", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// Checks, spends and then raises in the same order as the other purchases, with a base price
    /// of 3000; only the player's own keys change.
    /// </summary>
    void BuyFastSpeedPower()
    {

        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("FastSpeedCostPlayer2", 3000))
            && PlayerPrefs.GetFloat("FastSpeedPowerPlayer2", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("FastSpeedCostPlayer2", 3000));
            PlayerPrefs.SetInt("FastSpeedCostPlayer2", PlayerPrefs.GetInt("FastSpeedCostPlayer2", 3000) + 1000);
            PlayerPrefs.SetFloat("FastSpeedPowerPlayer2", PlayerPrefs.GetFloat("FastSpeedPowerPlayer2", 0) + 0.17f);
            fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer2", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// Base price 2000; like the magnet and fast speed purchases, it writes no shared in-game key.
    /// </summary>
    void BuyX2Coin()
    {

        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("X2CoinCostPlayer2", 2000))
            &&
            PlayerPrefs.GetFloat("X2CoinPowerPlayer2", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("X2CoinCostPlayer2", 2000));
            PlayerPrefs.SetInt("X2CoinCostPlayer2", PlayerPrefs.GetInt("X2CoinCostPlayer2", 2000) + 1000);
            PlayerPrefs.SetFloat("X2CoinPowerPlayer2", PlayerPrefs.GetFloat("X2CoinPowerPlayer2", 0) + 0.17f);
            fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer2", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

    /// <summary>
    /// Base price 1000 under the lowercase shieldCostPlayer2 key; getMoreGold appears if coins are
    /// short or the level is full.
    /// </summary>
    void BuyShield()
    {

        if ((TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("shieldCostPlayer2", 1000))
            && PlayerPrefs.GetFloat("ShieldPowerPlayer2", 0) <= 1.0f)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("shieldCostPlayer2", 1000));
            PlayerPrefs.SetInt("shieldCostPlayer2", PlayerPrefs.GetInt("shieldCostPlayer2", 1000) + 1000);
            // ShopPlayer1 raises this same key by 0.01; from the default of 1, the first purchase
            // here stores 1.5.
            PlayerPrefs.SetFloat("shieldInGame", PlayerPrefs.GetFloat("shieldInGame", 1) + 0.5f);
            PlayerPrefs.SetFloat("ShieldPowerPlayer2", PlayerPrefs.GetFloat("ShieldPowerPlayer2", 0) + 0.17f);
            fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer2", 0);

            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }

}
