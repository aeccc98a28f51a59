/*
 * Moves the lion up and down. New touches make it jump or roar, and gravity pulls it down each
 * frame on the game manager's clock. A downward raycast snaps it onto the ground, refills its
 * jumps and starts the run animation. Falling below the map disables it and reports a loss, and an
 * entity hit that counts knocks the map back through Spawner.
 */
using UnityEngine;

namespace LionBeachRacer
{
    // The lion: runs on the ground, jumps on a touch on the left half and roars on one on the right.
    public class PlayerController : MonoBehaviour
    {
        public float gravity = 4000f;
        public float jumpSpeed = 2000f;
        public int maxJumps = 2;
        public AudioClip jumpClip;
        public AudioClip[] excitedClips;
        /// <summary>
        /// Vertical speed, positive upward.
        /// </summary>
        float speed;
        /// <summary>
        /// Jumps left, refilled to maxJumps on landing.
        /// </summary>
        int jumps;
        bool running;
        Vector2 groundNormal = new Vector2(0, 1);

        void Start()
        {
            GetComponent<AnimationLayer>().SetDefaultAnimation("run");
        }

        void Update()
        {
            if (GameManager.instance.IsPaused())
            {
                return;
            }
            foreach (TouchInfo touch in TouchInfo.GetNewTouches())
            {
                // A touch at negative x jumps; any other touch roars.
                if (touch.position.x < 0)
                {
                    Jump();
                }
                else
                {
                    GetComponent<PlayerRoar>().Roar();
                }
            }

            float deltaTime = GameManager.instance.deltaTime;
            // At 30 frames a second gravity removes about 133 per frame, so a 2000 jump rises for
            // about 15 frames.
            speed -= gravity * deltaTime;
            // The ray reaches as far as the lion falls this frame, so a fast fall cannot pass
            // through the ground.
            RaycastHit2D ground = GroundBelow(Mathf.Max(-speed * deltaTime, 0));
            if (speed <= 0 && ground)
            {
                // Puts the feet on the hit point: the lion's centre sits half its collider height
                // above it.
                transform.position = new Vector3(transform.position.x, ground.point.y + GetComponent<Collider2D>().bounds.extents.y, transform.position.z);
                speed = 0;
                // Landing refills the jumps, so with maxJumps 2 the lion can jump once more in the
                // air.
                jumps = maxJumps;
                groundNormal = ground.normal;
                // The run animation starts only on the frame the lion lands.
                if (!running)
                {
                    GetComponent<AnimationLayer>().Play("run", true);
                }
                running = true;
            }
            else
            {
                transform.Translate(0, speed * deltaTime, 0);
                running = false;
            }

            if (transform.position.y < GameManager.instance.GetMapSize().min.y)
            {
                // Disabled first, so Update stops and Lost is reported once.
                enabled = false;
                GameManager.instance.Lost();
            }
        }

        /// <summary>
        /// Grounded only when not rising and ground lies within 1 unit of the feet.
        /// </summary>
        public bool isGrounded { get { return speed <= 0 && GroundBelow(0); } }

        // The ground within the fall of this frame below the lion's feet.
        RaycastHit2D GroundBelow(float fall)
        {
            // Cast from the lion's centre, as long as half its height plus 1 plus the fall.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, GetComponent<Collider2D>().bounds.extents.y + 1 + fall);
            // Anything not tagged Ground counts as no hit, because the default RaycastHit2D tests
            // false.
            return hit && hit.collider.tag == "Ground" ? hit : new RaycastHit2D();
        }

        // Whatever the lion runs into: a hit that knocks the map back.
        void OnTriggerEnter2D(Collider2D other)
        {
            Entity entity = other.GetComponent<Entity>();
            // Only an entity whose OnHit returns true knocks the map back.
            if (entity && entity.OnHit(this))
            {
                Spawner.instance.DoKnockback();
            }
        }

        public void Jump()
        {
            // With no jumps left, the touch does nothing.
            if (jumps <= 0)
            {
                return;
            }
            jumps--;
            speed = jumpSpeed;
            GetComponent<AnimationLayer>().Play("jump", false, true);
            SoundManager.PlaySFXSound(jumpClip);
        }

        public void SetSpeed(float speed)
        {
            this.speed = speed;
        }

        public void RemoveJumps()
        {
            jumps = 0;
        }

        public void RotateToGroundInstantly()
        {
            // Tilts the lion to the last ground normal: (0, 1) gives 0°, and (-0.5, 0.866) gives
            // 30°.
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-groundNormal.x, groundNormal.y) * 180 / Mathf.PI);
        }

        public void PlayExcitedVoiceOver()
        {
            // Random.Range with ints excludes the top, so any clip can play.
            SoundManager.PlaySFXSound(excitedClips[Random.Range(0, excitedClips.Length)]);
        }
    }
}
