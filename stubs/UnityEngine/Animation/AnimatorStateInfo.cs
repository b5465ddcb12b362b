// Stand-in for UnityEngine.AnimatorStateInfo and AnimatorClipInfo (Unity engine): a state that has finished playing.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName ?? "";
        }

        public bool IsName(string name) => name == (stateName ?? "");

        // No state carries a tag.
        public bool IsTag(string tag) => false;

        public int fullPathHash => Animator.StringToHash(stateName ?? "");

        // Every state reports itself finished.
        public float normalizedTime => 1f;
    }

    public struct AnimatorClipInfo
    {
        internal AnimatorClipInfo(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; }

        public override string ToString() => "AnimatorClipInfo(" + (clip != null ? clip.name : "") + ")";
    }
}
