/*
 * A Toggle whose listener shows the on state with the pressed colour or pressed sprite, and the
 * off state with the normal colour or the disabled sprite.
 */
using UnityEngine.UI;

class UI_ToggleButton : Toggle
{
	protected override void Awake()
	{
		base.Awake();
		onValueChanged.AddListener((value) => {
			switch (transition)
			{
				case Transition.ColorTint:
					image.color = isOn ? colors.pressedColor : colors.normalColor;
					break;
				case Transition.SpriteSwap:
					image.sprite = isOn ? spriteState.pressedSprite : spriteState.disabledSprite;
					break;
			}
		});
	}
}
