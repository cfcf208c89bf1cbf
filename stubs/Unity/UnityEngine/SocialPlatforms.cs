// Stand-in for the UnityEngine.SocialPlatforms namespace, which the game names in a using and uses
// nothing of.
namespace UnityEngine.SocialPlatforms
{
	internal static class Namespace { }
}
