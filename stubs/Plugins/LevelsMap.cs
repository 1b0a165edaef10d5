// Stand-in for the level-map plugin (Assets.Plugins.SmartLevelsMap.Scripts). Nothing is drawn: it
// keeps whether the map ignores the mouse and the level its character stands on, and logs moves.
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
    public class LevelsMap : MonoBehaviour
    {
        public static bool IsLockMouse { get; private set; }
        public static int CharacterLevel { get; private set; } = 1;

        public static void SetLockMouse(bool value)
        {
            IsLockMouse = value;
        }

        /// <summary>The character walks from its level to this one.</summary>
        public static void GoToLevel(int number)
        {
            Debug.Log("map: character walks from level " + CharacterLevel + " to level " + number);
            CharacterLevel = number;
        }

        /// <summary>The character is put on this level at once.</summary>
        public static void TeleportToLevel(int number)
        {
            Debug.Log("map: character stands on level " + number);
            CharacterLevel = number;
        }
    }
}
