/*
 * Flies a pie toward a random screen point. Each time the object is enabled it picks a speed, aims
 * horizontally at a point from ChefClubController and sets a launch velocity. Update then applies
 * its own gravity every frame and turns the model along the velocity. A pie that passes the
 * target's z, or touches the controller's object, counts as a miss: the controller is told, a
 * tinted splat is spawned with a sorting offset, and an explosion plays. Taps go to the controller
 * through OnTouch.
 */
using UnityEngine;

namespace Callarix.ChefClub
{
    [RequireComponent(typeof(Rigidbody))]
    public class ThrownPie : MonoBehaviour
    {
        [SerializeField] private GameObject splatPrefab = null;
        [SerializeField] private float normalSpeed = 0;
        [SerializeField] private float slowSpeed = 0;
        /// <summary>
        /// Compared with Random.value, which lies between 0 and 1; 0.25 makes about a quarter of
        /// throws use slowSpeed.
        /// </summary>
        [SerializeField] private float slowSpeedChance = 0;
        /// <summary>
        /// Applied by hand in Update each frame.
        /// </summary>
        [SerializeField] private float gravity = 0;

        private Rigidbody body;
        private Vector3 targetPoint;

        [SerializeField] private Color color = new Color();
        [SerializeField] private GameObject normalExplodePrefab = null;
        [SerializeField] private GameObject bonusExplodePrefab = null;

        [System.NonSerialized] public bool canBeThrown = true;
        [System.NonSerialized] private float speed;
        [SerializeField] private float difPercent = 1.0f;

        /// <summary>
        /// -1 marks a coin through isCoin; a value of 0 or more means not a coin.
        /// </summary>
        [System.NonSerialized] public int index = -1;

        public bool isCoin
        {
            get { return index < 0; }
        }

        private void Awake()
        {
            body = GetComponent<Rigidbody>();
        }

        private void OnEnable()
        {
            // Drawn again on every enable, so a reused pie can switch between speeds.
            speed = Random.value < slowSpeedChance ? slowSpeed : normalSpeed;
            PickTarget();
        }

        private void PickTarget()
        {
            // Without a controller the pie keeps whatever velocity it already had.
            if (ChefClubController.Instance == null)
            {
                return;
            }

            Vector3 targetPoint = ChefClubController.Instance.GetRandomScreenPos();
            this.targetPoint = targetPoint;

            transform.LookAt(new Vector3(targetPoint.x, transform.position.y, targetPoint.z));

            // Horizontal distance to the target, measured at the pie's own height; time is how
            // long that takes at speed, and a speed of 0 makes it infinite.
            float distance = Vector3.Distance(new Vector3(targetPoint.x, transform.position.y, targetPoint.z), transform.position);
            float time = distance / speed;
            // Positive when the target lies below the pie.
            float heightReq = transform.position.y - targetPoint.y;

            float bestDif = float.MaxValue;
            float yVel = 0.0f;
            float fallTime = 0.0f;
            // Tries factors from 0 in steps of 0.05 while below 1, keeping the one whose arc ends
            // nearest the target height.
            for (float dif = 0.0f; dif < 1.0f; dif += 0.05f)
            {
                yVel = (time * gravity) - (dif * heightReq);
                fallTime = yVel / 2.0f;
                float heightReached = fallTime * time + (.5f * (-gravity) * time * time);
                Vector3 offset = new Vector3(0.0f, heightReached, 0.0f);
                // Reduces to the target's x and z at the pie's height plus heightReached, so the
                // distance measures only the vertical miss.
                Vector3 currentPos = transform.position - (transform.position - new Vector3(this.targetPoint.x, transform.position.y, this.targetPoint.z)) + offset;
                float dis = Vector3.Distance(this.targetPoint, currentPos);
                if (dis < bestDif)
                {
                    bestDif = dis;
                    difPercent = dif;
                }
            }

            // The exact factor that lands the arc on the target height, outside the searched range.
            if (time > 0.0f)
            {
                difPercent = 2.0f / time;
            }

            // Vertical launch speed is (time * gravity - difPercent * heightReq) / 2. For example,
            // time 2, gravity 10, heightReq 4 and difPercent 1 give yVel 16 and 8 upward; after 2
            // s the pie has moved 16 - 20 = -4, landing exactly at the target height.
            yVel = (time * gravity) - (difPercent * heightReq);
            fallTime = yVel / 2.0f;

            body.velocity = transform.forward * speed;
            // Keeps the horizontal speed along the aimed forward direction and replaces only the
            // vertical part.
            body.velocity = new Vector3(body.velocity.x, fallTime, body.velocity.z);
        }

        private void Update()
        {
            body.velocity += new Vector3(0, -gravity * Time.deltaTime, 0);

            // Faces opposite the direction of travel, following the arc as it bends.
            transform.LookAt(transform.position - body.velocity);

            // A miss once the pie is more than 0.5 units past the target toward -z.
            if (transform.position.z < targetPoint.z - 0.5f)
            {
                MissPie();
            }
        }

        public void OnTouch()
        {
            ChefClubController.Instance.OnPieTapped(this);
        }

        private void OnTriggerEnter(Collider other)
        {
            // Matches the controller's object by name, not by reference.
            if (other.name == ChefClubController.Instance.gameObject.name)
            {
                MissPie();
            }
        }

        private void MissPie()
        {
            // Read before OnPieHitScreen and negated; PieSplat multiplies it by its layer stride
            // to set this splat's sorting band.
            int pieCount = -ChefClubController.Instance.pieSplatCount;
            ChefClubController.Instance.OnPieHitScreen(this);
            if (splatPrefab != null)
            {
                GameObject splat = Instantiate(splatPrefab, transform.position, Quaternion.identity);
                PieSplat pieSplat = splat.GetComponent<PieSplat>();
                pieSplat.SetColor(color);
                pieSplat.SetLayerOrderOffset(pieCount);
            }

            PlayNormalExplode();
        }

        public void PlayNormalExplode()
        {
            Instantiate(normalExplodePrefab, transform.position, Quaternion.identity);
        }

        public void PlayBonusExplode()
        {
            Instantiate(bonusExplodePrefab, transform.position, Quaternion.identity);
            // The bonus effect also plays the normal explosion.
            PlayNormalExplode();
        }
    }
}
