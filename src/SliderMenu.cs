using UnityEngine;

/// <summary>
/// The shop's strip of character buttons.
/// </summary>
public class SliderMenu : MonoBehaviour
{
    public ShopMenu shopMenu;
    public Transform content;
    public float buttonWidth = 300f;

    /// <summary>
    /// Moves the strip so that button index is in view and selects that character.
    /// </summary>
    public void ScrollButtonIndex(int index)
    {
        content.localPosition = new Vector3(-index * buttonWidth, content.localPosition.y, content.localPosition.z);
        shopMenu.clickButton("Player" + (index + 1));
    }
}
