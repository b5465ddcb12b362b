/*
 * Interfaces that reach a skeleton, its data asset or its animation state without naming the
 * concrete component, plus callbacks for bone update phases and mesh generation.
 */
namespace Spine.Unity
{
	public interface IAnimationStateComponent
	{
		AnimationState AnimationState { get; }
	}

	public interface ISkeletonAnimation
	{
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		void LateUpdate();
		Skeleton Skeleton { get; }
	}

	public interface ISkeletonComponent
	{
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}

	public delegate void MeshGeneratorDelegate(MeshGenerator meshGenerator);

	public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
}
