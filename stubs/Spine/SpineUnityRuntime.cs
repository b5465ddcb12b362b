// Stand-in for the Spine Unity runtime's types (Spine.Unity, Esoteric Software) that the project's own Spine files name; they hold nothing.
namespace Spine.Unity
{
    // The asset holding a skeleton's data (named by the project's ISkeletonComponent).
    public class SkeletonDataAsset
    {
    }

    // Builds skeleton meshes (named by the project's MeshGeneratorDelegate).
    public class MeshGenerator
    {
    }
}
