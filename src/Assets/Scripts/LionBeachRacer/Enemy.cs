/*
 * Base for hazards that scroll with the world and loop an idle clip named after the object. From a
 * chosen frame onward, an idle sound plays with volume falling off by distance to the player. On
 * death a faster death clip plays before the object returns to the pool. Start caches the
 * animation layer, and OnEnable resets reused pooled objects.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class Enemy : Entity
    {
        public AudioClip onDeathSound;

        public AudioClip idleSound;
        public int idleSoundFrame;
        AudioSource idleSoundSource;

        protected AnimationLayer animationLayer;
        private bool playingDeathAnimation = false;
        private string animationName;

        void Start()
        {
            // The object name prefixes both clip names, "<name>_idle" and "<name>_death", so
            // renaming an enemy needs matching clips.
            animationName = transform.name;
            animationLayer = GetComponent<AnimationLayer>();
            if (animationLayer != null)
            {
                animationLayer.SetDefaultAnimation(animationName + "_idle");
                animationLayer.Play(animationName + "_idle", true, true);
            }
            if (GameManager.instance == null)
            {
                UnityEngine.Debug.LogWarning("GameManager is null in Enemy start! Should not happen.");
            }
        }

        void OnEnable()
        {
            playingDeathAnimation = false;
            // Unity calls OnEnable before Start, so on the first enable animationLayer is still
            // null. Only re-enabled pooled instances restart idle here at 12 fps.
            if (animationLayer != null)
            {
                GetComponent<AnimationLayer>().Play(animationName + "_idle", true, true);
                animationLayer.GetBakedMovieClip().settings.targetFPS = 12;
            }
        }

        public bool IsDying()
        {
            return playingDeathAnimation;
        }

        public virtual void OnDeath()
        {
            playingDeathAnimation = true;
            // Without an animation layer there is no death clip to wait for, so the object is
            // pooled at once.
            if (animationLayer == null)
            {
                ObjectPool.RemoveObject(gameObject);
            }
            else
            {
                // The death clip plays once at 36 fps, three times the idle rate, and
                // RemoveAfterDeath pools the object when it finishes.
                animationLayer.GetBakedMovieClip().settings.targetFPS = 36;
                animationLayer.Play(animationName + "_death", false, false);
                StartCoroutine(RemoveAfterDeath());
            }
        }

        System.Collections.IEnumerator RemoveAfterDeath()
        {
            var clip = animationLayer.GetBakedMovieClip();
            while (animationLayer.IsCurrentAnimationPlaying())
            {
                clip.setColorAndOffset(new Vector4(1, 1, 1, 1), Vector4.zero);
                yield return null;
            }
            if (onDeathSound != null)
            {
                SoundManager.PlaySFXSound(onDeathSound, 1f);
            }
            ObjectPool.RemoveObject(gameObject);
            clip.setColorAndOffset(new Vector4(1, 1, 1, 1), Vector4.zero);
        }

        protected override void Update()
        {
            base.Update();
            if (playingDeathAnimation)
            {
                return;
            }
            if (animationLayer != null && idleSound != null)
            {
                if (animationLayer.GetBakedMovieClip().currentFrameNumber >= idleSoundFrame)
                {
                    if (idleSoundSource == null || (idleSoundSource != null && !idleSoundSource.isPlaying))
                    {
                        idleSoundSource = SoundManager.PlaySFXSound(idleSound, 1f);

                        Vector2 deltaSpot = GameManager.instance.player.transform.position - transform.position;
                        // Volume is 0.8 minus distance/2000, floored at 0, times the SFX setting.
                        // At distance 800 that is 0.4 of the setting, and beyond 1600 it is
                        // silent.
                        idleSoundSource.volume = Mathf.Max(0.8f - deltaSpot.magnitude / 2000f, 0) * SoundManager.GetSFXVolume();
                    }
                }          
            }
        }

        // Returning false means the player will take damage
        public override bool OnHit(PlayerController player)
        {
            // A live enemy deals one damage, starts dying and returns true. Hits while it is dying
            // deal nothing and return false.
            if (!playingDeathAnimation)
            {
                player.GetComponent<PlayerHealth>().TakeDamage(1);
                OnDeath();
                return true;
            }
            return !playingDeathAnimation;
        }
    }
}
