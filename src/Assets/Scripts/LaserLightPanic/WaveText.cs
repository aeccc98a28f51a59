/*
 * Floats a wave label upward while fading it, then hides it and restores its position and opacity
 * so it can be shown again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace LaserLightPanic
{
    public class WaveText : MonoBehaviour
    {
        public TMP_Text text;
        Vector3 startPosition;

        public void SetWaveNumber(int wave)
        {
            text.text = "Wave: " + wave;
        }

        private void Start()
        {
            startPosition = transform.position;
        }

        private void Update()
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 50 * GameManager.instance.deltaTime, 0);
            // Alpha drops 0.5 per second, so from full opacity the label vanishes after two
            // seconds, having risen about 100 units.
            text.color = new Color(1, 1, 1, text.color.a - 0.5f * GameManager.instance.deltaTime);
            if (text.color.a <= 0)
            {
                gameObject.SetActive(false);
                transform.position = startPosition;
                text.color = new Color(1, 1, 1, 1);
            }
        }
    }
}
