/*
 * Each frame, writes the player's score into the assigned text field, reaching the player through
 * the game manager.
 */
using TMPro;

namespace LaserLightPanic
{
    public class UIManager : UnityEngine.MonoBehaviour
    {
        public TMP_Text enemiesText;

        private void Start()
        {

        }

        private void Update()
        {
            if (enemiesText)
            {
                enemiesText.text = System.Convert.ToString(GameManager.instance.player.GetComponent<PlayerScore>().GetScore());
            }
        }
    }
}
