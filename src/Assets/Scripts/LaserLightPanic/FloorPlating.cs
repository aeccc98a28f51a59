/*
 * StartPowerup shows the object and starts a countdown of duration seconds on the game manager's
 * clock. Update hides the object once the countdown reaches zero.
 */
using UnityEngine;

namespace LaserLightPanic
{
    public class FloorPlating : MonoBehaviour
    {
        public float duration = 10f;
        float timeLeft;

        public void StartPowerup()
        {
            gameObject.SetActive(true);
            timeLeft = duration;
        }

        void Update()
        {
            timeLeft -= GameManager.instance.deltaTime;
            if (timeLeft <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
