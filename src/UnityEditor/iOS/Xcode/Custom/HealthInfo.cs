using UnityEngine;

#if UNITY_EDITOR && UNITY_IOS
using UnityEditor.iOS.Xcode;
#endif

namespace UnityEditor.iOS.Xcode.Custom
{
	class HealthInfo
	{
		internal static readonly string Key = "UIRequiredDeviceCapabilities";
		internal static readonly string Value = "healthkit";
	}
}
