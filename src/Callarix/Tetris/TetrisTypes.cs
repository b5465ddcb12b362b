/*
 * Tetris colour themes, input sources, and the seven piece shapes I, T, O, L, J, S and Z.
 */
namespace Callarix.Tetris
{
	public enum ColorTheme
	{
		PASTEL,
		GRAM
	}

	public enum InputMethod
	{
		KeyboardInput,
		MouseInput,
		TouchInput
	}

	public enum ShapeType
	{
		I,
		T,
		O,
		L,
		J,
		S,
		Z
	}
}
