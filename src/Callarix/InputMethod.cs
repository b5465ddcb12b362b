/*
 * Input sources: keyboard, mouse or touch.
 */
namespace Callarix
{
	public enum InputMethod
	{
		KeyboardInput,
		MouseInput,
		TouchInput
	}
}
