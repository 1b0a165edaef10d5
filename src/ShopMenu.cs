/*
 * Runs a character shop popup. A slider scrolls to the current character. Clicking a character
 * button stores its index, shows only that character's store panel and toggles the Trial object.
 * Opening the popup hides the main menu button, and closing it restores that button and the levels
 * map.
 */
using UnityEngine;

public class ShopMenu : BasePopup {
    /// <summary>
    /// Static, so the last clicked index outlives this popup and is shared by every instance.
    /// </summary>
    public static int indexPlayer;
    public float[] savePowerUpPlayer;

	public GameObject[] StorePlayer; 
	public GameObject Trial;

	public SliderMenu sliderMenu;
	public GameObject levelsMap;
	public GameObject buttonMainMenu;

	void Start()
	{
		if (Trial != null) 
		{
			Trial.SetActive (false);
		}
		// Update resumes from the in-memory index; otherwise the saved choice is used, defaulting
		// to 0.
		if (ChangeScenesEvent.eventchange == EventChange.Update)
		{
			sliderMenu.ScrollButtonIndex (indexPlayer);
		}
		else
		{
			sliderMenu.ScrollButtonIndex (PlayerPrefs.GetInt ("isSelecedPlayer",0));
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();

		// Hidden while the shop is open; OnDisable shows it again.
		buttonMainMenu.SetActive (false);
		if (ChangeScenesEvent.eventchange == EventChange.Update) {
			sliderMenu.ScrollButtonIndex (indexPlayer);
		} else {
			sliderMenu.ScrollButtonIndex (PlayerPrefs.GetInt ("isSelecedPlayer",0));
		}
	}

	/// <summary>
	/// Hides every panel, then shows the one at indexPlayer, so StorePlayer needs five entries.
	/// Index 0 hides Trial and 1 to 4 show it.
	/// </summary>
	public void SelectPlayer()
	{
		for (int i = 0; i < StorePlayer.Length; i++)
		{
			StorePlayer[i].SetActive(false);
		}
		
		switch (indexPlayer) {
		        case 0:
					StorePlayer[0].SetActive (true);
					Trial.SetActive (false);
				    break;
		        case 1:
					StorePlayer[1].SetActive (true);
					Trial.SetActive (true);
				    break;
				  case 2:
					StorePlayer[2].SetActive (true);
					Trial.SetActive (true);
				    break;
		        case 3:
					StorePlayer[3].SetActive (true);
					Trial.SetActive (true);
				    break;
		        case 4:
					StorePlayer[4].SetActive (true);
					Trial.SetActive (true);
				    break;
		   }
	}

	/// <summary>
	/// Maps "Player1" to "Player5" onto indices 0 to 4, so "Player3" gives 2. Any other name
	/// changes nothing.
	/// </summary>
	public void clickButton(string ButtonName)
	{
		switch (ButtonName)
		{
			case "Player1":
				        indexPlayer = 0;
						PlayerPrefs.SetInt("isSelecedTrialPlayer",indexPlayer);
						SelectPlayer ();
				        break;
			case "Player2":
				        indexPlayer = 1;
						PlayerPrefs.SetInt("isSelecedTrialPlayer",indexPlayer);
						SelectPlayer ();
				        break;
			case "Player3":
				        indexPlayer = 2;
						PlayerPrefs.SetInt("isSelecedTrialPlayer",indexPlayer);
						SelectPlayer ();
				        break;
			case "Player4":
				        indexPlayer = 3;
						PlayerPrefs.SetInt("isSelecedTrialPlayer",indexPlayer);
						SelectPlayer ();
				        break;
			case "Player5":
				        indexPlayer = 4;
						PlayerPrefs.SetInt("isSelecedTrialPlayer",indexPlayer);
						SelectPlayer ();
				        break;
		}
		
    }

	protected override void OnDisable()
	{
		base.OnDisable();

		if (levelsMap!=null){levelsMap.SetActive(true);}
		buttonMainMenu.SetActive (true);
	}

	public override void OnBackKeyDown()
	{
		base.OnBackKeyDown();
		// Deactivating runs OnDisable, restoring the levels map and main menu button.
		gameObject.SetActive(false);
		Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap.SetLockMouse(false);
	}
	

}
