using UnityEngine.UI;

namespace LaserLightPanic
{
    public class TrophyActivator : AbstractTrophyActivator
    {
        public UnityEngine.GameObject extraHeart;
        public UnityEngine.GameObject axeThrower;
        public UnityEngine.GameObject floorPlating;
        public Button axesButton;
        public Button floorButton;

        protected override void ActivateTrophy1()
        {
            // Increase the player's max health and give an extra heart
            extraHeart.SetActive(true);

            PlayerHealth playerHealth = GameManager.instance.player.GetComponent<PlayerHealth>();
            playerHealth.maxLives++;
            playerHealth.AddHealth(1);
        }
        protected override void ActivateTrophy2()
        {
            // Already in game - one hit shield
            base.ActivateTrophy2();
        }

        protected override void ActivateTrophy3()
        {
            // Already in game - second chance button
            base.ActivateTrophy3();
        }

        protected override void ActivateTrophy4()
        {
            // Change costume stevonnie
            GameManager.instance.player.GetComponent<PlayerInput>().costumePrefix = "stevonnie";
            GameManager.instance.player.GetComponent<AnimationLayer>().Play("laser_player_stevonnie_idle", true, true);
        }

        protected override void ActivateTrophy5()
        {
            // Change costume diamond armor          
            GameManager.instance.player.GetComponent<PlayerInput>().costumePrefix = "armor";
            GameManager.instance.player.GetComponent<AnimationLayer>().Play("laser_player_armor_idle", true, true);
        }

        public override void UseTrophy1()
        {
            // Blast could be useful for staying alive
        }
        public override void UseTrophy2()
        {
            base.UseTrophy2();

            // Axe thrower could be useful in some situations -> need to be unlocked in menu!
            axeThrower.SetActive(true);
        }

        public override void UseTrophy3()
        {
            base.UseTrophy3();

            // Big platform could be useful in some situations -> need to be unlocked in menu!
            floorPlating.SetActive(true);
            floorPlating.GetComponent<FloorPlating>().StartPowerup();
        }
    }
}
