/*
 * A toggle button drawn with sprites: the pressed sprite when on, the disabled sprite when off,
 * and the greyed sprite once greyed out. After greying out, presses are ignored. Setting isOn
 * redraws the sprite, and a press flips the value and raises onValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TouchToggleButton : MonoBehaviour
{
	[SerializeField]
	protected Image TargetGraphic;
	[SerializeField]
	protected Sprite PressedSprite;
	[SerializeField]
	protected Sprite DisabledSprite;
    [SerializeField]
    protected Sprite GreyedSprite;
		
	[SerializeField]
	protected Toggle.ToggleEvent onValueChanged;	
    protected bool greyedOut;
	
	protected bool _isOn;
	public bool isOn 
	{
        get { return _isOn; }
        set { _isOn = value; UpdateValues(); }
	}
	
	void OnEnable()
	{
		UpdateValues();
	}

	private void UpdateValues()
	{
		TargetGraphic.sprite = isOn ? PressedSprite : DisabledSprite;
	}

	public void OnPressed()
	{
        if(greyedOut)
            return;
            
		isOn = !isOn;
		TargetGraphic.sprite = isOn ? PressedSprite : DisabledSprite;
		onValueChanged.Invoke(isOn);
	}
    
    public void GreyOutButton()
    {
        TargetGraphic.sprite = GreyedSprite;
        greyedOut = true;
    }
}
