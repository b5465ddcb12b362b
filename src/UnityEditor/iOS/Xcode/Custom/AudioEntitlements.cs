using UnityEngine;

#if UNITY_EDITOR && UNITY_IOS
using UnityEditor.iOS.Xcode;
#endif

namespace UnityEditor.iOS.Xcode.Custom
{
	class AudioEntitlements
	{
		internal static readonly string Key = "inter-app-audio";
	}
}
