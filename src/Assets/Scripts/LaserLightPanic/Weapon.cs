using UnityEngine;
using System;

namespace LaserLightPanic
{
    [System.Serializable]
    public class Weapon
    {
        [HideInInspector]
        public Action<GameObject> fireWeapon;        // How the weapon fires (which prefab is used)

        public float shootTimer;        // Time between shooting

        public float shotsPerSecond;    // How often this weapon can be fired per second

        public float weaponTimer;       // Duration of this weapon (not used for default weapon)

        [HideInInspector]
        public Weapon fallbackWeapon;   // Fallback weapon to use after this weapon time runs out

        [HideInInspector]
        public Action<Weapon> weaponDisappearCallback;     // Called when weapon timer runs out

        public AudioClip shootClip; // Sound for weapon

        public Weapon(Action<GameObject> fireMode, float shotsPerSecond, float weaponDuration, Weapon fallbackWeapon, Action<Weapon> callback)
        {
            fireWeapon = fireMode;
            this.shotsPerSecond = shotsPerSecond;
            weaponTimer = weaponDuration;
            this.fallbackWeapon = fallbackWeapon;
            weaponDisappearCallback = callback;
        }
        public Weapon(Action<GameObject> fireMode, float shotsPerSecond, float weaponDuration)
        {
            fireWeapon = fireMode;
            this.shotsPerSecond = shotsPerSecond;
            weaponTimer = weaponDuration;
            weaponDisappearCallback = DefaultCallback;
        }
        public Weapon(Action<GameObject> fireMode, float shotsPerSecond)
        {
            fireWeapon = fireMode;
            this.shotsPerSecond = shotsPerSecond;
        }
        public Weapon(Weapon weapon)
        {
            fireWeapon = weapon.fireWeapon;
            shootTimer = weapon.shootTimer;
            shotsPerSecond = weapon.shotsPerSecond;
            weaponTimer = weapon.weaponTimer;
            fallbackWeapon = weapon.fallbackWeapon;
            weaponDisappearCallback = weapon.weaponDisappearCallback;
        }

        // What happens when weapon expires by default
        public static void DefaultCallback(Weapon weapon)
        {
            GameManager.instance.player.GetComponent<PlayerInput>().ResetWeapon();
        }

        // Called by PlayerInput
        public void Update()
        {
            if (weaponTimer != -1 && weaponTimer > 0)
            {
                weaponTimer -= GameManager.instance.deltaTime;
                if (weaponTimer <= 0)
                {
                    weaponDisappearCallback(fallbackWeapon);
                }
            }
            if (shootTimer > 0)
            {
                shootTimer -= GameManager.instance.deltaTime;
            }
        }

        public void ResetShootTimer()
        {
            shootTimer = 1f / shotsPerSecond;
        }

        public float GetTimeToShoot()
        {
            return shootTimer;
        }

        // Returns true if fired, false if can't fire yet
        public bool Fire(GameObject shooter)         // Called by PlayerInput
        {
            if (shootTimer <= 0)
            {
                fireWeapon(shooter);
                if (shotsPerSecond != 0)
                {
                    shootTimer = 1f / shotsPerSecond;
                }
                if (shootClip != null)
                {
                    SoundManager.PlaySFXSound(shootClip, 1f);
                }
                return true;
            }
            return false;
        }

        // Ignore shoot timer
        public void ForceFire(GameObject shooter)         // Called by PlayerInput
        {
            fireWeapon(shooter);
            if (shootClip != null)
            {
                SoundManager.PlaySFXSound(shootClip, 1f);
            }
        }
    }
}
