/*
 * An obstacle that reports its collision type to the jet game controller before the base behaviour
 * destroys it. Its effect is a copy of the cloud particle, removed after four seconds.
 */
using UnityEngine;
using DG.Tweening;
using Callarix.JetGame;

namespace Callarix.JetGame
{
    public class Cloud : Obstacle
    {
        protected override void CollisionActions()
        {
            JetGameController.Instance.RegisterCollision(collisionType);
			base.CollisionActions();
        }

        protected override void PlayParticleEffect()
        {
            GameObject particleSystem = Instantiate(JetGameController.Instance.cloudParticle.gameObject, transform.position, Quaternion.identity);
            Destroy(particleSystem, 4f);
        }
    }
}
