using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;

/// <summary>
/// Runs the main menu's pending scene event for LoadingSceneEffect.
/// </summary>
public class ManageEventCallMainMenu : MonoBehaviour
{
    public MainMenu mainMenu;

    public void ShowShop()
    {
        mainMenu.OnButtonClick("ShopPlayer");
    }

    /// <summary>
    /// Moves the map's character on one level and saves it; the event is then done.
    /// </summary>
    public void MoveNextMap()
    {
        int level = PlayerPrefs.GetInt("CurrentLevel", 1) + 1;
        PlayerPrefs.SetInt("CurrentLevel", level);
        LevelsMap.GoToLevel(level);
        ChangeScenesEvent.eventchange = EventChange.None;
    }

    public void MoveCharMap()
    {
        LevelsMap.TeleportToLevel(PlayerPrefs.GetInt("CurrentLevel", 1));
    }
}
