// Stand-in for UnityEngine.SocialPlatforms and UnityEngine.SocialPlatforms.Impl (Unity engine): the game only imports these namespaces, so each holds one empty type.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile
    {
    }
}
