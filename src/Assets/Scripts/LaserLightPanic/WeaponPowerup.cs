using UnityEngine;

namespace LaserLightPanic
{
    public abstract class WeaponPowerup : MonoBehaviour
    {
        public abstract float PowerupTime();        // How long the powerup lasts before you can pick it up again
        public abstract float ShotsPerSecond();     // How fast the powerup shoots (which gun prefab to attach)
        public abstract void OnFire();              // Called to actually fire the weapon
    }
}
