/*
 * Core Spine runtime types: blend and texture wrap modes, mix direction and pose, path constraint
 * position, rotate and spacing modes, the updatable and constraint interfaces, a texture loader
 * contract, and the bone transform mode flags.
 */
using System;

namespace Spine
{
	public enum BlendMode
	{
		Normal,
		Additive,
		Multiply,
		Screen
	}

	public interface IUpdatable
	{
		void Update();
	}

	public interface IConstraint : IUpdatable
	{
		int Order { get; }
	}

	public enum MixDirection
	{
		In,
		Out
	}

	public enum MixPose
	{
		Setup,
		Current,
		CurrentLayered
	}

	public enum PositionMode
	{
		Fixed,
		Percent
	}

	public enum RotateMode
	{
		Tangent,
		Chain,
		ChainScale
	}

	public enum SpacingMode
	{
		Length,
		Fixed,
		Percent
	}

	public interface TextureLoader
	{
		void Load(AtlasPage page, string path);
		void Unload(object texture);
	}

	public enum TextureWrap
	{
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}

	/// <summary>
	/// With Flags, Normal (0) sets no bit. NoScaleOrReflection (6) is NoScale (2) plus bit 4, and
	/// OnlyTranslation (7) sets all three bits: 1, 2 and 4.
	/// </summary>
	[Flags]
	public enum TransformMode
	{
		Normal = 0,
		OnlyTranslation = 7,
		NoRotationOrReflection = 1,
		NoScale = 2,
		NoScaleOrReflection = 6
	}
}
