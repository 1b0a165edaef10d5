/*
 * Runs an upgrade shop for the character whose PlayerPrefs keys end in Player3, with six upgrades:
 * Rieng1, Rieng2, Magnet, FastSpeed, X2Coin and Shield. All state lives in PlayerPrefs: each
 * upgrade has a power level that drives its fill bar, and a cost that grows after each purchase.
 * Start draws the bars from the saved levels, and Update refreshes the price labels about once a
 * second. UI buttons call ClickShopPlayer1 with a button name, which routes to one private Buy
 * method. Each Buy method checks coins and level, charges through TotalCoins.Static, writes the
 * new cost and level back and redraws its bar, or else shows the getMoreGold panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShopPlayer3 : MonoBehaviour
{
    /// <summary>
    /// Fill bars, one per upgrade, whose fillAmount mirrors that upgrade's saved power level.
    /// Image.fillAmount is clamped to 0..1, so a level of 1.02 draws as a full bar.
    /// </summary>
    public Image fillBarRieng1;
    public Image fillBarRieng2;
    public Image fillBarMagnet;
    public Image fillBarFastSpeed;
    public Image fillBarX2Coin;
    public Image fillShield;
    /// <summary>
    /// Price labels that Update fills with the current cost, or with Full once the level has passed
    /// 1.
    /// </summary>
    public Text rieng1Cost;
    public Text rieng2Cost;
    public Text magnetCost;
    public Text fastSpeedCost;
    public Text x2CoinCost;
    public Text shieldCost;
    /// <summary>
    /// Panel shown when a purchase is refused. Start hides it, and nothing in this class hides it
    /// again.
    /// </summary>
    public GameObject getMoreGold;
    /// <summary>
    /// Level time of the last label refresh. It starts at 0, so the first refresh happens only
    /// after more than one second of the level has passed, and until then the labels keep their
    /// scene text.
    /// </summary>
    private float lastTime;
    // Start is called before the first frame update
    void Start()
    {
        // The bars start from the saved levels, and a missing key reads as 0, an empty bar. Labels
        // are not set here; they wait for Update.
        fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0);
        fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0);
        fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0);
        fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0);
        fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0);
        fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0);
        getMoreGold.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // PlayerPrefs is read at most about once a second rather than every frame, and each
        // refresh moves lastTime to the current time.
        if (Time.timeSinceLevelLoad - lastTime > 1)
        {
            // Level 1 is the same cutoff the Buy methods use: while a level is at most 1, the
            // label shows the next cost. The defaults 2000, 3000, 2000, 3000, 2000 and 1000 match
            // the Buy methods, so an upgrade that was never bought shows the price it will charge.
            if (PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0) <= 1)
            {
                rieng1Cost.text = "" + PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000);
            }
            else { rieng1Cost.text = "Full"; }
            if (PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0) <= 1)
            {
                rieng2Cost.text = "" + PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000);
            }
            else { rieng2Cost.text = "Full"; }
            if (PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0) <= 1)
            {
                magnetCost.text = "" + PlayerPrefs.GetInt("MagnetCostPlayer3", 2000);
            }
            else { magnetCost.text = "Full"; }
            if (PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0) <= 1)
            {
                fastSpeedCost.text = "" + PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000);
            }
            else { fastSpeedCost.text = "Full"; }
            if (PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0) <= 1)
            {
                x2CoinCost.text = "" + PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000);
            }
            else { x2CoinCost.text = "Full"; }
            if (PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0) <= 1)
            {
                // The Shield cost key begins with a lower-case s while its level key is
                // ShieldPowerPlayer3. Both spellings must stay as they are to match BuyShield and
                // any saved data.
                shieldCost.text = "" + PlayerPrefs.GetInt("shieldCostPlayer3", 1000);
            }
            else { shieldCost.text = "Full"; }
            lastTime = Time.timeSinceLevelLoad;
        }
    }
    /// <summary>
    /// Entry point for the shop buttons, each of which passes a fixed string; any other string does
    /// nothing. The Click sound plays after the Buy method returns, so a successful purchase plays
    /// Buy first and then Click.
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

            // The BuyInvisible button name routes to the Shield upgrade.
            case "BuyInvisible":
                BuyShield();
                SoundController.Instance.playSoundFromName("Click");
                break;
        }
    }

    /// <summary>
    /// Each purchase raises the level by 0.17 while the level is at most 1: 0, 0.17, 0.34, 0.51,
    /// 0.68, 0.85, then 1.02. Six purchases fit, and the sixth lifts the level past 1. Costs climb
    /// by 1000 each time, so all six cost 2000+3000+4000+5000+6000+7000 = 27000 coins.
    /// </summary>
    private void BuyRieng1Power()
    {
        // Either too few coins or a level already past 1 sends control to the getMoreGold panel;
        // the same panel appears in both cases.
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000) && PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0) <= 1)
        {
            // The cost is read before the new cost is written, so the player pays the old price
            // and the next price becomes the old price plus 1000.
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000));
            PlayerPrefs.SetInt("Rieng1CostPlayer3", PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000) + 1000);
            // Rieng1InGame has no Player3 suffix, so every shop that writes it adds to the same
            // value. It starts at 1 and grows by 0.5 per purchase: 1.5 after one purchase, 4 after
            // six.
            PlayerPrefs.SetFloat("Rieng1InGame", PlayerPrefs.GetFloat("Rieng1InGame", 1) + 0.5f);
            PlayerPrefs.SetFloat("Rieng1PowerPlayer3", PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0) + 0.17f);
            // The bar is redrawn from the stored level at once, so the screen matches the saved
            // state without waiting for Start.
            fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            Debug.Log(PlayerPrefs.GetFloat("MagnetCount_Ingame", 1));
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    /// <summary>
    /// Same flow as BuyRieng1Power, but starting at 3000, so six purchases cost 3000+4000+...+8000
    /// = 33000 coins.
    /// </summary>
    private void BuyRieng2Power()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000) && PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000));
            PlayerPrefs.SetInt("Rieng2CostPlayer3", PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000) + 1000);
            // Writes the unsuffixed, shared Rieng2InGame key: default 1, plus 0.5 per purchase.
            PlayerPrefs.SetFloat("Rieng2InGame", PlayerPrefs.GetFloat("Rieng2InGame",1) + 0.5f);
            PlayerPrefs.SetFloat("Rieng2PowerPlayer3", PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0) + 0.17f);
            fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    /// <summary>
    /// Magnet, FastSpeed and X2Coin follow the same level and cost steps, but they write no InGame
    /// key; only their own level and cost change.
    /// </summary>
    private void BuyMagnetPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("MagnetCostPlayer3", 2000) && PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("MagnetCostPlayer3", 2000));
            PlayerPrefs.SetInt("MagnetCostPlayer3", PlayerPrefs.GetInt("MagnetCostPlayer3", 2000) + 1000);
            PlayerPrefs.SetFloat("MagnetPowerPlayer3", PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0) + 0.17f);
            fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    /// <summary>
    /// Starts at 3000 like Rieng2, and the level cap is the same.
    /// </summary>
    private void BuyFastSpeedPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000) && PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000));
            PlayerPrefs.SetInt("FastSpeedCostPlayer3", PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000) + 1000);
            PlayerPrefs.SetFloat("FastSpeedPowerPlayer3", PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0) + 0.17f);
            fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    /// <summary>
    /// Starts at 2000; the 0.17 steps allow six purchases before the label shows Full.
    /// </summary>
    private void BuyX2Coin()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000) && PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000));
            PlayerPrefs.SetInt("X2CoinCostPlayer3", PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000) + 1000);
            PlayerPrefs.SetFloat("X2CoinPowerPlayer3", PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0) + 0.17f);
            fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }
    /// <summary>
    /// Shield starts at 1000, so six purchases cost 1000+2000+...+6000 = 21000 coins.
    /// </summary>
    private void BuyShield()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("shieldCostPlayer3", 1000) && PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("shieldCostPlayer3", 1000));
            PlayerPrefs.SetInt("shieldCostPlayer3", PlayerPrefs.GetInt("shieldCostPlayer3", 1000) + 1000);
            // shieldInGame is shared and unsuffixed: default 1, plus 0.5 per purchase.
            PlayerPrefs.SetFloat("shieldInGame", PlayerPrefs.GetFloat("shieldInGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("ShieldPowerPlayer3", PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0) + 0.17f);
            fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }
}
