/*
 * Kills effect particles that leave the scene area. On start it stretches its own transform to the
 * width and height of the scene rect and to a fixed depth, so the BoxCollider on the same object
 * covers that volume. Each effect passed in gets its particle systems' trigger module aimed at
 * that collider: particles inside are left alone and particles outside are removed.
 */
using UnityEngine;

namespace Callarix.StationeryShop
{
    public class StationerySceneParticleBounds : MonoBehaviour
    {
        private static StationerySceneParticleBounds _instance;
        public static StationerySceneParticleBounds Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<StationerySceneParticleBounds>();
                }
                return _instance;
            }
        }

        [SerializeField]
        private RectTransform sceneBounds;

        [SerializeField]
        private float boundsDepth = 50;

        /// <summary>
        /// Clearing the static reference lets the next scene's instance be found afresh.
        /// </summary>
        private void OnDestroy()
        {
            _instance = null;
        }

        private void Start()
        {
            if (sceneBounds != null)
            {
                Resize(sceneBounds);
            }   
        }

        private void Resize(RectTransform dimensions)
        {
            // For a 1024 by 768 scene rect with the default depth, the scale becomes (1024, 768,
            // 50).
            transform.localScale = new Vector3(dimensions.rect.width, dimensions.rect.height, boundsDepth);
        }

        public void AddParticleBounds(GameObject particleEffect)
        {
            var systems = particleEffect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < systems.Length; ++i)
            {
                var trigger = systems[i].trigger;
                trigger.enabled = true;
                trigger.inside = ParticleSystemOverlapAction.Ignore;
                trigger.outside = ParticleSystemOverlapAction.Kill;

                // Only collider slot 0 is set, so this box is the sole boundary for each system.
                trigger.SetCollider(0, gameObject.GetComponent<BoxCollider>());
            }
        }
    }

}
