using UnityEngine;

#if UNITY_EDITOR && UNITY_IOS
using UnityEditor.iOS.Xcode;
#endif

namespace UnityEditor.iOS.Xcode.Custom
{
	class WirelessAccessoryConfigurationEntitlements
	{
		internal static readonly string Key = "com.apple.external-accessory.wireless-configuration";
	}
}
