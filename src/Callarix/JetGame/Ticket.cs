/*
 * A collectable that reports its collision type to JetGameController. It spawns an unparented
 * particle copy that removes itself after four seconds.
 */
using UnityEngine;

namespace Callarix.JetGame
{
    public class Ticket : Obstacle
    {
        [SerializeField]
        private ParticleSystem particleEffect;

        public Obstacle.JetCollisionType CollisionType()
        {
            return this.collisionType;
        }


        protected override void CollisionActions()
        {
            // The controller is told about the collision before the base collision handling runs.
            JetGameController.Instance.RegisterCollision(this.collisionType);
            base.CollisionActions();
        }

        protected override void PlayParticleEffect()
        {
            if (particleEffect == null) return;

            GameObject particle = Instantiate(particleEffect.gameObject, transform.position, Quaternion.identity);
            Destroy(particle, 4);
        }
    }
}
