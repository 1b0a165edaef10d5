/*
 * Runs the same six-upgrade shop as ShopPlayer3, but with PlayerPrefs keys ending in Player4, so
 * this character's levels and prices are saved apart. Start draws the fill bars from the saved
 * levels, and Update rewrites the price labels about once a second. Button clicks go through
 * ClickShopPlayer1 to one Buy method, which spends coins via TotalCoins.Static and raises the
 * level and cost. The Rieng1InGame, Rieng2InGame and shieldInGame keys have no suffix, so
 * purchases here and in ShopPlayer3 add to the same values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShopPlayer4 : MonoBehaviour
{
    /// <summary>
    /// Fill bars tied to the Player4 levels. fillAmount is clamped to 0..1, so a final level of
    /// 1.02 shows as full.
    /// </summary>
    public Image fillBarRieng1;
    public Image fillBarRieng2;
    public Image fillBarMagnet;
    public Image fillBarFastSpeed;
    public Image fillBarX2Coin;
    public Image fillShield;
    /// <summary>
    /// Price labels, set only by Update.
    /// </summary>
    public Text rieng1Cost;
    public Text rieng2Cost;
    public Text magnetCost;
    public Text fastSpeedCost;
    public Text x2CoinCost;
    public Text shieldCost;
    /// <summary>
    /// Refusal panel, hidden in Start and shown by any failed Buy call.
    /// </summary>
    public GameObject getMoreGold;
    /// <summary>
    /// Zero at start, so the labels are first written only after more than one second of level
    /// time.
    /// </summary>
    private float lastTime;
    void Start()
    {
        // A missing key gives level 0, an empty bar; this character starts fresh even if the
        // Player3 upgrades are bought.
        fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0);
        fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0);
        fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0);
        fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0);
        fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0);
        fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0);
        getMoreGold.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Limits the PlayerPrefs reads to roughly once per second, then records the time of this
        // refresh.
        if (Time.timeSinceLevelLoad - lastTime > 1)
        {
            // A label shows the next price while its level is at most 1, and Full after that. This
            // is the same test each Buy method uses to refuse purchases.
            if (PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0) <= 1)
            {
                rieng1Cost.text = "" + PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000);
            }
            else { rieng1Cost.text = "Full"; }
            if (PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0) <= 1)
            {
                rieng2Cost.text = "" + PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000);
            }
            else { rieng2Cost.text = "Full"; }
            if (PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0) <= 1)
            {
                magnetCost.text = "" + PlayerPrefs.GetInt("MagnetCostPlayer4", 2000);
            }
            else { magnetCost.text = "Full"; }
            if (PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0) <= 1)
            {
                fastSpeedCost.text = "" + PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000);
            }
            else { fastSpeedCost.text = "Full"; }
            if (PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0) <= 1)
            {
                x2CoinCost.text = "" + PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000);
            }
            else { x2CoinCost.text = "Full"; }
            if (PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0) <= 1)
            {
                // The lower-case shieldCostPlayer4 key must match the one in BuyShield, or the
                // label and the charge would read different prices.
                shieldCost.text = "" + PlayerPrefs.GetInt("shieldCostPlayer4", 1000);
            }
            else { shieldCost.text = "Full"; }
            lastTime = Time.timeSinceLevelLoad;
        }
    }
    /// <summary>
    /// Button names map to the Buy methods, with BuyInvisible mapped to Shield. The Click sound
    /// follows the purchase attempt whether or not it succeeds.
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
    /// Trace from a fresh save: the level goes 0 → 0.17 → … → 1.02 over six purchases, and the
    /// costs are 2000, 3000, 4000, 5000, 6000, 7000. After that, the level check fails and
    /// getMoreGold appears.
    /// </summary>
    private void BuyRieng1Power()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000) && PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0) <= 1)
        {
            // The charge uses the cost before the +1000 step below is stored.
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000));
            PlayerPrefs.SetInt("Rieng1CostPlayer4", PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000) + 1000);
            // Adds 0.5 to the shared Rieng1InGame value; the default is 1 when no shop has written
            // it yet.
            PlayerPrefs.SetFloat("Rieng1InGame", PlayerPrefs.GetFloat("Rieng1InGame", 1) + 0.5f);
            PlayerPrefs.SetFloat("Rieng1PowerPlayer4", PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0) + 0.17f);
            fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    private void BuyRieng2Power()
    {
        // Too few coins or a level past 1 both lead to the getMoreGold panel.
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000) && PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000));
            PlayerPrefs.SetInt("Rieng2CostPlayer4", PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000) + 1000);
            // Shared, unsuffixed Rieng2InGame key: default 1, plus 0.5 per purchase.
            PlayerPrefs.SetFloat("Rieng2InGame", PlayerPrefs.GetFloat("Rieng2InGame",1) + 0.5f);
            PlayerPrefs.SetFloat("Rieng2PowerPlayer4", PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0) + 0.17f);
            fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    /// <summary>
    /// No InGame key is written for Magnet; only the Player4 level and cost move.
    /// </summary>
    private void BuyMagnetPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("MagnetCostPlayer4", 2000) && PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("MagnetCostPlayer4", 2000));
            PlayerPrefs.SetInt("MagnetCostPlayer4", PlayerPrefs.GetInt("MagnetCostPlayer4", 2000) + 1000);
            PlayerPrefs.SetFloat("MagnetPowerPlayer4", PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0) + 0.17f);
            fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    /// <summary>
    /// Starts at 3000, so six purchases total 33000 coins.
    /// </summary>
    private void BuyFastSpeedPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000) && PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000));
            PlayerPrefs.SetInt("FastSpeedCostPlayer4", PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000) + 1000);
            PlayerPrefs.SetFloat("FastSpeedPowerPlayer4", PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0) + 0.17f);
            fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }

    /// <summary>
    /// Starts at 2000 and rises by 1000 after each purchase.
    /// </summary>
    private void BuyX2Coin()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000) && PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000));
            PlayerPrefs.SetInt("X2CoinCostPlayer4", PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000) + 1000);
            PlayerPrefs.SetFloat("X2CoinPowerPlayer4", PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0) + 0.17f);
            fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }
    /// <summary>
    /// Starts at 1000, so six purchases cost 21000 coins.
    /// </summary>
    private void BuyShield()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("shieldCostPlayer4", 1000) && PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("shieldCostPlayer4", 1000));
            PlayerPrefs.SetInt("shieldCostPlayer4", PlayerPrefs.GetInt("shieldCostPlayer4", 1000) + 1000);
            // Shared shieldInGame key: default 1, plus 0.5 per purchase, whichever shop made the
            // purchase.
            PlayerPrefs.SetFloat("shieldInGame", PlayerPrefs.GetFloat("shieldInGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("ShieldPowerPlayer4", PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0) + 0.17f);
            fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else { getMoreGold.SetActive(true); }
    }
}
