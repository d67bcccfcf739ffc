using UnityEngine;

namespace CyneVik.GameConstructor
{
    /// <summary>
    /// The game's settings object: social links, the menu playlist, the GUI colour and the training
    /// target prefab.
    /// </summary>
    public class GameConstructor : SingletonPrefab<GameConstructor>
    {
        [Header("Social links (empty hides the button)")]
        public string vkURL;
        public string facebookURL;
        public string twitterURL;

        [Header("Music")]
        public AudioClip[] musicMenu;

        [Header("GUI")]
        public Color colorGUI = Color.white;

        [Header("Training")]
        public GameObject targetPrefab;

        public GameObject GetTargetPrefab()
        {
            return targetPrefab;
        }
    }
}
