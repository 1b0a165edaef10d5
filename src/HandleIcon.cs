/*
 * Sets this object's Image sprite on Awake from the saved isSelecedPlayer preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleIcon : MonoBehaviour {
	public Sprite[] ImageHandle;
	void Awake () {
		
		// Values 0 and 1 both use the first sprite, so five values map onto four sprites. Any
		// other value leaves the sprite unchanged.
		switch (PlayerPrefs.GetInt ("isSelecedPlayer", 0)) {
		case 0:
			GetComponent<Image> ().sprite = ImageHandle [0];
			break;
			case 1:
				GetComponent<Image> ().sprite = ImageHandle [0];
				break;
			case 2:
				GetComponent<Image> ().sprite = ImageHandle [1];
				break;
			case 3:
				GetComponent<Image> ().sprite = ImageHandle [2];
				break;
			case 4:
				GetComponent<Image> ().sprite = ImageHandle [3];
				break;
		}

	}
}
