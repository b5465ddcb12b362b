/*
 * PBXSourceTree picks the base a file path is resolved against, and PBXFileType sorts files by
 * their build role.
 */
namespace UnityEditor.iOS.Xcode.Custom
{
	public enum PBXSourceTree
	{
		Absolute,
		Source,
		Group,
		Build,
		Developer,
		Sdk
	}
}

namespace UnityEditor.iOS.Xcode.Custom.PBX
{
	internal enum PBXFileType
	{
		NotBuildable,
		Framework,
		Source,
		Resource,
		CopyFile,
		ShellScript
	}
}
