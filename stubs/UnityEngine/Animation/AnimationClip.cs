// Stand-in for UnityEngine.AnimationClip, RuntimeAnimatorController, StateMachineBehaviour and the legacy
// Animation component (Unity engine): they keep the values set; nothing is animated.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // A blank clip lasts one second unless set.
        public float length { get; set; } = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animation : Behaviour
    {
    }
}
