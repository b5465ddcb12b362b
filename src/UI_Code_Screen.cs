/*
 * Handles entry of a redeem code. On enable it sets the renderer character to Poppette.
 * ValidateCode upper-cases any non-empty input, passes it to MasterController.ValidateCode and
 * clears the field, while CancelInput only clears it. Input is always read through the InputField
 * component of the serialized field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

using TMPro;
using I2.Loc;

public class UI_Code_Screen : MonoBehaviour 
{
    [SerializeField]
    private InputField codeInputField;
    
    [SerializeField]
    private GameObject caretObject;
    
    /// <summary>
    /// Used as a marker value: CaretPosition looks the caret object up by name only while this is
    /// still -1000.
    /// </summary>
    private float caret = -1000;

    private bool _isActivated = false;
    
    void OnEnable()
    {
        ShopkinRendererController.Instance.SetCharacter(ShopkinRendererController.RendererCharacter.Poppette);
        _isActivated = false;
    }
    
    private void Update()
    {
    }

    public void CaretPosition()
    {
        if(caret == -1000)
        {
            GameObject caretObject = GameObject.Find("UI_EnterCode_CodeInputField Input Caret");
            
            if(caretObject != null)
            {                
                Vector3 caretPosition = caretObject.transform.position;
                caretObject.transform.position = caretPosition;
            }
        }
    }
    
    /// <summary>
    /// Adds up the per-character widths from the child Text's cached generator, then divides by
    /// pixelsPerUnit. Returns 0 when there is no child Text.
    /// </summary>
    private float GetTextWidth() 
    {
        float width = 0;
        var textComponent = codeInputField.GetComponentInChildren<Text>();
    
        if (textComponent == null) 
            return width;
     
        var generator = textComponent.cachedTextGenerator;
        foreach (UICharInfo ch in generator.characters)
            width += ch.charWidth;
          
        width /= textComponent.pixelsPerUnit;
        return width;
     }
    
    private void ActivateInputField()
    {
        InputFieldComponent().Select();
        _isActivated = true;
    }

    private InputField InputFieldComponent()
    {
       return codeInputField.GetComponent<InputField>();
    }


    public void ValidateCode()
    {
        // Empty input returns without calling the validator or clearing the field.
        if (String.IsNullOrEmpty(InputFieldComponent().text))
        {            
            return;
        }
        
        Debug.Log("Validating code " + InputFieldComponent().text);
        // Upper-casing makes entry case-insensitive, e.g. "abc12" is sent as "ABC12".
        Singleton<MasterController>.Instance.ValidateCode(InputFieldComponent().text.ToUpper());
		InputFieldComponent().text = string.Empty;
	}

	public void CancelInput()
	{
		InputFieldComponent().text = string.Empty;
	}
}
