/*
 * Animator behaviour for an Obralio: when its Land state exits while it is on land and its mover
 * isn't waiting, it restarts the walk animation and sends it on to its target.
 */
namespace Callarix.HomeWares
{
    using UnityEngine;

    public class StateTransitionManager : StateMachineBehaviour
    {

        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Obralio shopkin = animator.GetComponentInParent<Obralio>();
            // Animators that are not under an Obralio are ignored.
            if (shopkin == null)
            {
                return;
            }
        }

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Obralio shopkin = animator.GetComponentInParent<Obralio>();
            if (shopkin == null)
            {
                return;
            }

            bool isReadyToClimb = stateInfo.IsName("Land") && shopkin.dragger.IsOnLand() && !shopkin.mover.IsWaiting();
            if (isReadyToClimb)
            {
                shopkin.mover.StartWalkingAnimation();
                shopkin.mover.MoveToTarget();
            }
        }
    }
}
