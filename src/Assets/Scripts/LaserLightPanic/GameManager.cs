/*
 * Publishes the awakened manager in the static instance until it is destroyed. On Start it checks
 * the tutorial, starts the countdown and applies trophies.
 */
using UnityEngine;

namespace LaserLightPanic
{
    public class GameManager : AbstractGameManager
    {
        public static GameManager instance;
        public PlayerInput player;

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        void Start()
        {
            CheckTutorial();
            InitCountdown();
            ActivateTrophies();
        }
    }
}
