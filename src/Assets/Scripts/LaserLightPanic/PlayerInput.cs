/*
 * Moves the player to the x of each new touch and fires the current weapon, a copy of the template
 * weapon made by ResetWeapon. The shoot animation plays only when a shot goes off, and idle plays
 * whenever nothing else is playing.
 */
using UnityEngine;

namespace LaserLightPanic
{
    // A touch moves the player to its x and fires the current weapon.
    public class PlayerInput : MonoBehaviour
    {
        public Weapon weapon;
        public GameObject laserPrefab;
        public string costumePrefix = "default";
        [HideInInspector]
        public Weapon currentWeapon;

        void Awake()
        {
            // Wired before the first copy is made, so every copy from ResetWeapon spawns lasers.
            weapon.fireWeapon = FireLaser;
            ResetWeapon();
        }

        void Start()
        {
            GetComponent<AnimationLayer>().SetDefaultAnimation("laser_player_" + costumePrefix + "_idle");
        }

        void FireLaser(GameObject shooter)
        {
            ObjectPool.SpawnGameObject(laserPrefab).transform.position = shooter.transform.position;
        }

        void Update()
        {
            // Runs before the pause check, so the weapon keeps updating while the game is paused.
            currentWeapon.Update();
            AnimationLayer animation = GetComponent<AnimationLayer>();
            if (!animation.IsCurrentAnimationPlaying())
            {
                animation.Play("laser_player_" + costumePrefix + "_idle", true);
            }
            if (GameManager.instance.IsPaused())
            {
                return;
            }
            foreach (TouchInfo touch in TouchInfo.GetNewTouches())
            {
                transform.position = new Vector3(touch.position.x, transform.position.y, transform.position.z);
                // Fire reports whether a shot went off. A tap for which it returns false only
                // moves the player.
                if (currentWeapon.Fire(gameObject))
                {
                    animation.Play("laser_player_" + costumePrefix + "_shoot", false, true);
                }
            }
        }

        public void ResetWeapon()
        {
            currentWeapon = new Weapon(weapon);
        }
    }
}
