/*
 * Button handlers for the home screen: one plays a click and fades to MainMenu, the other restores
 * purchases.
 */
using UnityEngine;

public class HomeScreen : MonoBehaviour {
    public void buttonScreen()
    {
        SoundController.Instance.playSoundFromName("Click");
        LoadingSceneEffect.load.LoadNextScreen("MainMenu");
    }

    public void Restore()
    {
        Purchaser.m_Instance.RestorePurchases();
    }
}
