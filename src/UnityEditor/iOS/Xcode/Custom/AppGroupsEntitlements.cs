using UnityEngine;

#if UNITY_EDITOR && UNITY_IOS
using UnityEditor.iOS.Xcode;
#endif

namespace UnityEditor.iOS.Xcode.Custom
{
	class AppGroupsEntitlements
	{
		internal static readonly string Key = "com.apple.security.application-groups";
	}
}
