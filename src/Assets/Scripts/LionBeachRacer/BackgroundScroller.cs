/*
 * Scrolls a pair of background objects left each frame. Whichever one passes -2048 in local x is
 * moved to sit 2048 to the right of the other, which keeps the strip continuous.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LionBeachRacer
{
    public class BackgroundScroller : MonoBehaviour
    {
        public List<GameObject> backgrounds;
        float backgroundWidth;

        private void Start()
        {
            // Width of one background tile in local units, used both as the wrap limit and as the
            // placement offset.
            backgroundWidth = 2048;
        }

        private void Update()
        {
            for(int i = 0; i < backgrounds.Count; ++i)
            {
                var background = backgrounds[i];
                background.transform.Translate(-4F * GameManager.instance.deltaTime, 0, 0);

                if (background.transform.localPosition.x < -backgroundWidth)
                {
                    // The partner choice assumes exactly two backgrounds: index 1 pairs with 0,
                    // and every other index pairs with 1. For example, a partner at x 100 puts the
                    // wrapped tile at 2148. The break skips the remaining backgrounds for this
                    // frame.
                    var previousBackground = i == 1 ? backgrounds[0] : backgrounds[1];
                    background.transform.localPosition = previousBackground.transform.localPosition + new Vector3(backgroundWidth, 0);
                    break;
                }

                if (background.transform.localPosition.y < -backgroundWidth)
                {
                    var previousBackground = i == 1 ? backgrounds[0] : backgrounds[1];
                    background.transform.localPosition = previousBackground.transform.localPosition + new Vector3(backgroundWidth, 0);
                    break;
                }

            }
        }
    }
}
