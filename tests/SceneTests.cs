/*
 * Drives whole scenes through the GameTest harness to check scene flow: the fade overlay on
 * HomeScreen, the timed loading bar when moving to MainMenu, a pending ChangeScenesEvent handled
 * when MainMenu loads, and MainMenu buttons that swap panels, lock or free the map and leave for
 * other scenes. Static fields such as ChangeScenesEvent.eventchange and ShopMenu.indexPlayer, and
 * the Endless key in PlayerPrefs, are set before Load or Click, because the scene reads them when
 * it starts or when the button is pressed.
 */
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void SceneFadesInThenFadesOutToTheNextWithTheLoadingBar()
    {
        // Right after loading, the overlay is almost opaque and catches raycasts, so input cannot
        // reach the screen during the fade-in; half a second later it is fully clear and lets
        // input through.
        Load("HomeScreen", Engine.FrameLength);
        Image overlay = Find("Fade").GetComponent<Image>();
        Assert.True(overlay.color.a > 0.9f && overlay.raycastTarget);
        Engine.Run(0.5f);
        Assert.Equal(0f, overlay.color.a);
        Assert.False(overlay.raycastTarget);

        // The loading bar stays hidden for the first 11 frames and shows some progress by frame 22
        // while HomeScreen is still current; the switch to MainMenu lands within the next half
        // second.
        LoadingSceneEffect.load.LoadNextScreen("MainMenu");
        Engine.Frames(11);
        Assert.False(Find("LoadingBar").activeSelf);
        Engine.Frames(11);
        Assert.True(Find("LoadingBar").activeSelf);
        Assert.True(Find("ProgressBar").GetComponent<Slider>().value > 0);
        Assert.Equal("HomeScreen", Scene);
        Engine.Run(0.5f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void PendingEventsOpenTheShopAtTheStartAndMoveTheMapAtTheEnd()
    {
        // indexPlayer counts from zero while object names count from one, so 3 opens StorePlayer4.
        ChangeScenesEvent.eventchange = EventChange.Update;
        ShopMenu.indexPlayer = 3;
        Load("MainMenu", 2 * Engine.FrameLength);
        Assert.True(Find("ShopMenu").activeSelf);
        Assert.True(Find("StorePlayer4").activeSelf);

        // NextMap moves the character from level 1 to 2 during play rather than at once, then
        // resets the event to None, so a plain reload leaves the level at 2.
        ChangeScenesEvent.eventchange = EventChange.NextMap;
        Load("MainMenu", 0.2f);
        Assert.Equal(1, LevelsMap.CharacterLevel);
        Engine.Run(0.3f);
        Assert.Equal(2, LevelsMap.CharacterLevel);
        Assert.Equal(EventChange.None, ChangeScenesEvent.eventchange);
        Load("MainMenu");
        Assert.Equal(2, LevelsMap.CharacterLevel);

        // After a teleport back to level 1, MoveToMap still ends with the character on level 2.
        LevelsMap.TeleportToLevel(1);
        ChangeScenesEvent.eventchange = EventChange.MoveToMap;
        Load("MainMenu");
        Assert.Equal(2, LevelsMap.CharacterLevel);
    }

    [Fact]
    public void HomeScreenStartsTheGameAndRestoresNothing()
    {
        Load("HomeScreen");
        Click("HomeScreen", "buttonScreen");
        Assert.Contains("sound: Click", Log);
        Engine.Run(1);
        Assert.Equal("MainMenu", Scene);

        Load("HomeScreen");
        Click("HomeScreen", "Restore");
        Assert.Contains("billing: no purchases to restore", Log);
    }

    [Fact]
    public void MainMenuButtonsSwitchPanels()
    {
        Load("MainMenu");
        Click("MainMenu", "OnButtonClick", "ShopPlayer");
        Assert.True(Find("ShopMenu").activeSelf);
        Assert.False(Find("Map").activeSelf);
        Assert.True(LevelsMap.IsLockMouse);

        // Play closes the shop, shows the map, frees the mouse and clears a pending Update event.
        ChangeScenesEvent.eventchange = EventChange.Update;
        Click("MainMenu", "OnButtonClick", "Play");
        Assert.False(Find("ShopMenu").activeSelf);
        Assert.True(Find("Map").activeSelf);
        Assert.False(LevelsMap.IsLockMouse);
        Assert.Equal(EventChange.None, ChangeScenesEvent.eventchange);

        // Opening settings shows the banner ad and Ok hides it again.
        Click("MainMenu", "OnButtonClick", "Setting");
        Assert.True(Find("SettingUI").activeSelf);
        Assert.True(ManageGameAds.control.bannerShown);
        Click("MainMenu", "OnButtonClick", "Ok");
        Assert.False(Find("SettingUI").activeSelf);
        Assert.False(ManageGameAds.control.bannerShown);

        // Restore and Back still respond while the map is locked; Back reaches HomeScreen within
        // one second.
        Find("MainMenu").GetComponent<MainMenu>().LockMap(true);
        Assert.True(LevelsMap.IsLockMouse);
        Click("MainMenu", "OnButtonClick", "Restore");
        Assert.Contains("billing: no purchases to restore", Log);
        Click("MainMenu", "OnButtonClick", "Back");
        Engine.Run(1);
        Assert.Equal("HomeScreen", Scene);
    }

    [Fact]
    public void EndlessOpensOnlyWhenUnlocked()
    {
        // With no Endless key saved the button leaves the scene unchanged; saving it as 1 makes
        // the same click open Endless.
        Load("MainMenu");
        Click("MainMenu", "OnButtonClick", "Endless");
        Engine.Run(1);
        Assert.Equal("MainMenu", Scene);

        PlayerPrefs.SetInt("Endless", 1);
        Click("MainMenu", "OnButtonClick", "Endless");
        Engine.Run(1);
        Assert.Equal("Endless", Scene);
    }
}
