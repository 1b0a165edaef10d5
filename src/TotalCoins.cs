using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's coins, saved in PlayerPrefs and shown in a Text.
/// </summary>
public class TotalCoins : MonoBehaviour
{
    public static TotalCoins Static;
    public int totalCoins;
    public Text coinsText;

    void Awake()
    {
        Static = this;
        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
    }

    void Start()
    {
        UpdateCoins();
    }

    public void SuptractCoins(int coins)
    {
        totalCoins -= coins;
        PlayerPrefs.SetInt("TotalCoins", totalCoins);
    }

    public void UpdateCoins()
    {
        coinsText.text = "" + totalCoins;
    }
}
