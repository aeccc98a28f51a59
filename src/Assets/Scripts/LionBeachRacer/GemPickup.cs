/*
 * Gem that scrolls with the world. On first player contact it flies to the roar meter, adds a gem
 * to the score, spawns particles and plays a sound and voice. Repeat contacts do nothing until the
 * pooled object is enabled again.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class GemPickup : Entity
    {
        [SerializeField]
        AudioClip pickupSound;
        [SerializeField]
        GameObject pickupParticleSystem;
        bool pickedUp;

        public override bool CheckSpawnRate()
        {
            // Random.Range(0f, 1f) includes both ends, so this allows a spawn about 75% of the
            // time.
            if (Random.Range(0f, 1f) >= 0.25f)
                return true;
            return false;
        }

        private void OnEnable()
        {
            pickedUp = false;
        }

        public override bool OnHit(PlayerController player)
        {
            if (pickedUp)
            {
                return false;
            }
            pickedUp = true;
            var flying = GetComponent<CollectibleFlying>();
            flying.StartFlying(gameObject, player.GetComponent<PlayerScore>().roarMeterContainer.gameObject, 0.5f);
            player.GetComponent<PlayerScore>().AddGem();

            // Create a particle system
            var particles = Instantiate(pickupParticleSystem);
            particles.transform.position = transform.position;

            // Play success sound
            SoundManager.PlaySFXSound(pickupSound, 1f);
            player.PlayExcitedVoiceOver();
            return false;
        }
    }
}
