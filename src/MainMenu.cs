/*
 * Switches the main menu between the level map, shop and settings panels from named button clicks,
 * and routes Endless, Back and Restore to scene loads or purchase restore. Start shows the map and
 * menu buttons with shop and settings hidden. Opening the shop locks mouse input on the levels
 * map, and Play unlocks it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Assets.Plugins.SmartLevelsMap.Scripts;

public class MainMenu : MonoBehaviour
{

    public GameObject maplevel;
    public GameObject shopMenu;
    public GameObject ButtonMainMenu;
    public GameObject SettingUI;
    static Dictionary<string, int> gp;
    void Start()
    {
        maplevel.SetActive(true);
        ButtonMainMenu.SetActive(true);
        shopMenu.SetActive(false);
        SettingUI.SetActive(false);
    }

    public void OnButtonClick(string ButtonName)
    {
        // Names not listed here are ignored.
        switch (ButtonName)
        {
            case "ShopPlayer":
                maplevel.SetActive(false);
                shopMenu.SetActive(true);
                LevelsMap.SetLockMouse(true);
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "Play":
                maplevel.SetActive(true);
                shopMenu.SetActive(false);
                LevelsMap.SetLockMouse(false);
                // Clearing the shared scene event means a later fade in triggers no shop or map
                // event.
                ChangeScenesEvent.eventchange = EventChange.None;
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "Endless":
                // GetInt returns 0 for a missing key, so Endless stays closed until the flag is
                // saved as 1.
                if (PlayerPrefs.GetInt("Endless") == 1)
                {
                    SoundController.Instance.playSoundFromName("Click");
                    LoadingSceneEffect.load.LoadNextScreen("Endless");
                }
                break;
            case "Back":
                LoadingSceneEffect.load.LoadNextScreen("HomeScreen");
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "Setting":
                SoundController.Instance.playSoundFromName("Click");
                SettingUI.SetActive(true);
                // The banner ad is shown while settings are open, and Ok hides it again.
                ManageGameAds.control.ShowBanner();
                break;
            case "Ok":
                SoundController.Instance.playSoundFromName("Click");
                SettingUI.SetActive(false);
                maplevel.SetActive(true);
                ManageGameAds.control.HideBanner();
                break;
            case "Restore":
                Purchaser.m_Instance.RestorePurchases();
                break;

        }
    }

    /// <summary>
    /// Lets other objects lock or unlock map input, as the shop and Play buttons do.
    /// </summary>
    public void LockMap(bool value)
    {
        LevelsMap.SetLockMouse(value);
    }
}
