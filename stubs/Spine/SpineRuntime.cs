// Stand-in for the Spine runtime's core types (Spine, Esoteric Software) that the project's own Spine files name; they hold nothing.
namespace Spine
{
    // A page of a texture atlas (named by the project's TextureLoader interface).
    public class AtlasPage
    {
    }

    // The animation state of a skeleton (named by the project's IAnimationStateComponent).
    public class AnimationState
    {
    }

    // A posed skeleton (named by the project's ISkeletonAnimation and ISkeletonComponent).
    public class Skeleton
    {
    }
}
