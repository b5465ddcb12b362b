/*
 * Keeps a legacy UI Text in step with a TextMeshProUGUI, so either one can show localized text
 * depending on the current language. UpdateText first refreshes the per-language entry from the
 * serialized languages array. UpdateTextP1 then picks which of the two components is shown, and
 * UpdateTextP2 copies the TMP text, wrapping, font, size, spacing, colour, alignment, outline and
 * shadow onto the Text. While the object is active, P2 runs one frame after P1 through a
 * coroutine; when it is inactive, both run at once. Each styling category uses the language
 * entry's first TextSettings when that category's override flag is set, and otherwise uses the
 * settings SwitchTextMeshToText returns for the TMP font.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;

//************************************//
//***General text updater for I2 for use with Ui and World text ***//
//************************************//

public class BasicTextUpdater : MonoBehaviour
{
	//Interface 
	public Text text;
	public TextMeshProUGUI tmp;
    /// <summary>
    /// Found lazily with GetComponent by Term, Start, SetTerm and AssignTextFields whenever it is
    /// unassigned.
    /// </summary>
    public Localize localizer;
    /// <summary>
    /// When true, UpdateTextP1 and GetActiveRectTransfrom pick the TMP component whatever the
    /// language settings say; the language itself is not changed.
    /// </summary>
    private bool forceEnglish = false;
    /// <summary>
    /// Counts empty-text retries; it is reset only in OnEnable, so Retry re-runs the update at most
    /// once per enable.
    /// </summary>
    private int attempt = 0;

	/// <summary>
	/// Language last handled by UpdateLanaguage; a call that sees the same
	/// LocalizationManager.CurrentLanguage returns early and keeps the cached settings.
	/// </summary>
	private string currentLanguage = string.Empty;
	/// <summary>
	/// Per-language entries; the first one whose language equals the current language becomes
	/// localLanguageSetting.
	/// </summary>
	[SerializeField] protected SwitchTextMeshToText.LangaugeSettings[] languages;
	protected SwitchTextMeshToText.LangaugeSettings globalLanguageSetting;
	protected SwitchTextMeshToText.LangaugeSettings localLanguageSetting;
	/// <summary>
	/// Set only when a match was found in languages; only then does that entry's useTextMesh
	/// replace the global TMP choice.
	/// </summary>
	private bool hasLocalLanguageSetting = false;

    public string Term
    {
        get
        {
            // Resolves the Localize lazily, so Term works even before Start; returns an empty
            // string when the object has none.
            if (localizer == null)
            {
                localizer = GetComponent<Localize>();
            }
			if (localizer != null)
			{
				return localizer.Term;
			}
			return string.Empty;
        }
    }

	private void Start()
    {
        localizer = GetComponent<Localize>();
		
	}

	private void OnEnable()
    {
        // Resetting here allows one fresh empty-text retry each time the object is enabled.
        attempt = 0;
		UpdateText();
    }   
 
    protected void UpdateLanaguage()
	{
		string newlanguage = LocalizationManager.CurrentLanguage;
		if (newlanguage == currentLanguage)
		{
			//no need
			return;
		}

		currentLanguage = newlanguage;
		// Both settings are reset before the scan, so a language with no matching entry leaves the
		// local settings at their defaults and hasLocalLanguageSetting false.
		globalLanguageSetting = new SwitchTextMeshToText.LangaugeSettings();
		localLanguageSetting = new SwitchTextMeshToText.LangaugeSettings();
		hasLocalLanguageSetting = false;

		for (int i = 0; i < this.languages.Length; i++)
		{
			if (this.languages[i].language == this.currentLanguage)
			{
				localLanguageSetting = this.languages[i];
				hasLocalLanguageSetting = true;
				break;
			}
		}
	}

    public void SetTerm(string messageTerm)
    {
        if (localizer == null)
        {
            localizer = GetComponent<Localize>();
        }
        // Re-enables the localizer in case SetText disabled it, so the new term is applied.
        localizer.enabled = true;
        try
        {
            // Failures are logged rather than thrown, and UpdateText still runs with whatever the
            // TMP component currently holds.
            localizer.SetTerm(messageTerm);
        }
        catch (Exception ex)
        {
            Debug.LogError("Failed to set term " + messageTerm + "\n" + ex.ToString());
        }
        UpdateText();
    }

    public void SetText(string text)
    {
        tmp.enabled = true;
        tmp.text = text;
        // Makes TMP regenerate now so its state reflects the new string before UpdateText copies
        // it.
        tmp.ForceMeshUpdate();
        if (localizer != null)
        {
            // Disabling the localizer stops it from replacing this literal text with its term's
            // translation.
            localizer.enabled = false;
        }
        UpdateText();
    }

	public void UpdateText(float tmpFontSize = -1)
	{
		UpdateLanaguage();

		// An inactive object cannot run coroutines, so the update is applied in one step instead.
		if (this.gameObject.activeInHierarchy)
		{
			// A tmpFontSize above zero replaces TMP's own size in UpdateTextP2; the default -1
			// keeps it.
			StartCoroutine(UpdateTextRoutine(tmpFontSize));
		}
		else
		{
			UpdateTextImmediate(tmpFontSize);
		}
	}

	public void ForceEnglish(bool force)
	{
		forceEnglish = force;
	}

    public void AssignTextFields()
    {
        if (this.text == null)
        {
            this.text = this.GetComponentInChildren<Text>(true);
        }
        if (this.tmp == null)
        {
			this.tmp = this.GetComponent<TextMeshProUGUI>();
        }
        if (this.localizer == null)
        {
			this.localizer = this.GetComponent<Localize>();			
        }
    }

	public RectTransform GetActiveRectTransfrom()
	{
        if (this.text == null)
        {
            this.text = this.GetComponentInChildren<Text>(true);
        }
        if (this.tmp == null)
        {
            this.tmp = this.GetComponent<TextMeshProUGUI>();
        }

        // Applies the same per-language useTextMesh override that UpdateTextP1 applies.
        UpdateLanaguage();
        // Same choice as UpdateTextP1, so this returns the rect of the component that is actually
        // displayed.
        var useTextMesh = SwitchTextMeshToText.Instance.UseTextMeshPro();
        if (hasLocalLanguageSetting)
        {
            useTextMesh = this.localLanguageSetting.useTextMesh;
        }
        if (forceEnglish || useTextMesh)
        {
			return this.tmp.GetComponent<RectTransform>();
        }
        else
        {
			return this.text.GetComponent<RectTransform>();
        }
    }

	private void UpdateTextP1()
	{
        if (this.text == null)
        {
            this.text = this.GetComponentInChildren<Text>(true);
        }
        if (this.tmp == null)
        {
            this.tmp = this.GetComponent<TextMeshProUGUI>();
        }

        // The Text is looked up among children, including inactive ones, and its whole GameObject
        // is toggled below, while TMP is only enabled or disabled.
        var textObject = this.text.gameObject;
        var useTextMesh = SwitchTextMeshToText.Instance.UseTextMeshPro();
        if (hasLocalLanguageSetting)
		{
            useTextMesh = this.localLanguageSetting.useTextMesh;
        }

        if (forceEnglish || useTextMesh)
        {
            textObject.SetActive(false);
            this.tmp.enabled = true;
        }
        else
        {
            textObject.SetActive(true);
            this.tmp.enabled = false;
        }
    }

	private void UpdateTextP2(float tmpFontSize)
	{
        var textObject = this.text.gameObject;
        var tmpMat = this.tmp.fontMaterial;

		// Global settings for this TMP font, used for every category that the local entry does not
		// override.
		var currentSettings = SwitchTextMeshToText.Instance.GetLangaugeSettings(tmp.font);

        SwitchTextMeshToText.TextSettings localSettings = null;
        SwitchTextMeshToText.TextSettings mySettings = null;

        // Only the first TextSettings of the matched entry is used; with no match or an empty
        // array, mySettings stays null and every category falls back to currentSettings.
        if (localLanguageSetting.settings != null && localLanguageSetting.settings.Length >= 1)
        {
            mySettings = localLanguageSetting.settings[0];
        }

        this.text.text = this.tmp.text;

        // An empty copy triggers one retry: Retry re-runs UpdateText and this pass stops; if the
        // retried pass also finds no text, it carries on with the empty string.
        if (string.IsNullOrEmpty(this.text.text))
        {
			if (Retry())
            {
                return;
            }
        }

		//******************************//
		//  Non Destrcutive Updates
		//******************************//   

		//OverflowStle
		if (mySettings != null && mySettings.overrideLineWrapSettings)
        {
            localSettings = mySettings;
        }
        else
        {
            localSettings = currentSettings;
        }
        if (localSettings.overrideLineWrapSettings)
        {
            this.text.horizontalOverflow = localSettings.textHorizontalWrapMode;
            this.text.verticalOverflow = localSettings.textVerticalWrapMode;
        }
        else
        {
			// Default wrapping when neither source overrides it.
			this.text.horizontalOverflow = HorizontalWrapMode.Wrap;
            this.text.verticalOverflow = VerticalWrapMode.Overflow;
        }
		// The |= can only switch best fit on from TMP auto-sizing; a manual font size below
		// switches it off again.
		this.text.resizeTextForBestFit |= tmp.enableAutoSizing;

		//Font
		if (mySettings != null && mySettings.overrideFontSettings)
        {
            localSettings = mySettings;
        }
        else
        {
            localSettings = currentSettings;
        }
        this.text.font = localSettings.replacementFont;

		//FontSize
		if (mySettings != null && mySettings.overrideFontSizeSettings)
        {
            localSettings = mySettings;
        }
        else
        {
            localSettings = currentSettings;
        }
        // A positive manualFontSize fixes the size and disables best fit. Otherwise the base size
        // is tmpFontSize when above zero, else fontSizeMax when TMP auto-sizes, else TMP fontSize;
        // with base 36, fontScaleFactor 0.9 and minScaleFactor 0.5, the Text gets 32 (32.4
        // truncated) and a best-fit range of 18 to 32.
        if (localSettings.manualFontSize > 0)
        {
            this.text.resizeTextForBestFit = false;
            this.text.fontSize = localSettings.manualFontSize;

        }
        else
        {
            float fontSize = tmp.fontSize;
            if (tmpFontSize > 0)
            {
                fontSize = tmpFontSize;
            }
            else if (tmp.enableAutoSizing)
            {
                fontSize = tmp.fontSizeMax;
                this.text.resizeTextForBestFit = true;
            }
            this.text.fontSize = (int)(fontSize * localSettings.fontScaleFactor);
            this.text.resizeTextMinSize = (int)(fontSize * localSettings.minScaleFactor);
            this.text.resizeTextMaxSize = this.text.fontSize;
        }

        // Without best fit, vertical overflow is forced to Overflow, replacing any wrap mode set
        // above.
        if (!this.text.resizeTextForBestFit)
        {
            this.text.verticalOverflow = VerticalWrapMode.Overflow;
        }
        
		//LineSpacing
		if (mySettings != null && mySettings.overrideLineSpacingSettings)
        {
            localSettings = mySettings;
        }
        else
        {
            localSettings = currentSettings;
        }
        if (localSettings.overrideLineSpacingSettings)
        {
            text.lineSpacing = localSettings.lineSpacing;
        }
        else
        {
            this.text.lineSpacing = 1;
        }
		//ColoursTeXT and 
		if ((tmp.faceColor.a > 0) && (this.tmp.color.a > 0))
		{
			// Both colours visible: they are multiplied per channel, e.g. face (1,1,1,1) times
			// vertex (1,0,0,0.5) gives (1,0,0,0.5).
			this.text.color = tmp.faceColor * this.tmp.color;
		}
		else if (tmp.faceColor.a == 0)
		{
			// A transparent face colour falls back to the vertex colour; the last branch covers a
			// visible face colour with a transparent vertex colour.
			this.text.color = this.tmp.color;
		}
		else
		{
			this.text.color = tmp.faceColor;
		}     
		//Alignment
		if (mySettings != null && mySettings.overrideLineAlignmentSettings)
        {
            localSettings = mySettings;
        }
        else
        {
            localSettings = currentSettings;
        }
        if (localSettings.overrideLineAlignmentSettings)
        {
            this.text.alignment = localSettings.textAlignment;
        }
        else
        {
            // TMP alignments without a case here fall to UpperLeft.
            switch (tmp.alignment)
            {
            case TextAlignmentOptions.Left:
            case TextAlignmentOptions.BaselineLeft:
					this.text.alignment = TextAnchor.MiddleLeft;
					break;
            case TextAlignmentOptions.BottomLeft:
                this.text.alignment = TextAnchor.LowerLeft;
                break;
            case TextAlignmentOptions.BottomRight:
                this.text.alignment = TextAnchor.LowerRight;
                break;
            case TextAlignmentOptions.Right:
            case TextAlignmentOptions.BaselineRight:
                this.text.alignment = TextAnchor.MiddleRight;
                break;
            case TextAlignmentOptions.TopRight:
                this.text.alignment = TextAnchor.UpperRight;
                break;
            case TextAlignmentOptions.TopLeft:
                this.text.alignment = TextAnchor.UpperLeft;
                break;
            case TextAlignmentOptions.Top:
                this.text.alignment = TextAnchor.UpperCenter;
                break;
            case TextAlignmentOptions.Bottom:
                this.text.alignment = TextAnchor.LowerCenter;
                break;
            case TextAlignmentOptions.Center:
            case TextAlignmentOptions.Baseline:
					this.text.alignment = TextAnchor.MiddleCenter;
					break;
            default:
					this.text.alignment = TextAnchor.UpperLeft;
					break;
            }
        }
        //Shadow and Outline

        Outline[] outlines = textObject.GetComponents<Outline>();
        // Earlier effects are removed so repeated updates do not stack them; Outline derives from
        // Shadow, so the shadow lookup below also returns these outlines, and Destroy takes effect
        // at the end of the frame.
        for (int i = 0; i < outlines.Length; i++)
        {
            UnityEngine.Object.Destroy(outlines[i]);
        }
        Shadow[] shadows = textObject.GetComponents<Shadow>();
        for (int i = 0; i < shadows.Length; i++)
        {
            UnityEngine.Object.Destroy(shadows[i]);
        }

		//Outline
		if (mySettings != null && mySettings.overrideOutlineSettings)
        {
            localSettings = mySettings;
        }
        else
        {
            localSettings = currentSettings;
        }

		// A new Outline is added on every update and enabled only when needed.
		Outline outline = textObject.AddComponent<Outline>();
        // An automatic outline needs a positive TMP outline width, a visible outline colour and a
        // non-zero outlineDis.
        outline.enabled = localSettings.useManualOutline || (tmp.outlineWidth > 0 && tmp.outlineColor.a > 0 && localSettings.outlineDis.magnitude > 0);
		if (outline.enabled)
		{
            if (localSettings.useManualOutline)
            {
                outline.effectDistance = localSettings.manualOutlineDis;
            }
            else
            {
                // TMP width scales the configured distance, e.g. width 0.2 times (5,-5) gives
                // (1,-1).
                outline.effectDistance = tmp.outlineWidth * localSettings.outlineDis;
            }

            if (localSettings.overrideOutlineColourSettings)
            {
                outline.effectColor = localSettings.manualOutlineColour;
            }
            else
            {
                outline.effectColor = tmp.outlineColor;
            }
        }

		//Shadow
		if (mySettings != null && mySettings.overrideShadowSettings)
        {
            localSettings = mySettings;
        }
        else
        {
            localSettings = currentSettings;
        }
		Shadow shadow = textObject.AddComponent<Shadow>();
		// An automatic shadow follows the TMP material's underlay keyword and needs a non-zero
		// shadowDis.
		shadow.enabled = localSettings.useManualShadow || (tmpMat.IsKeywordEnabled("UNDERLAY_ON") && localSettings.shadowDis.magnitude > 0);
		if (shadow.enabled)
		{
            if (localSettings.useManualShadow)
            {
                shadow.effectDistance = localSettings.manualShadowDis;
            }
            else
            {
                // Each axis scales the underlay offset, e.g. shadowDis (2,2) with offsets
                // (0.5,-0.5) gives (1,-1).
                shadow.effectDistance = new Vector2(localSettings.shadowDis.x * tmpMat.GetFloat(ShaderUtilities.ID_UnderlayOffsetX),
                                                localSettings.shadowDis.y * tmpMat.GetFloat(ShaderUtilities.ID_UnderlayOffsetY));
            }

            if (localSettings.overrideShadowColourSettings)
            {
                shadow.effectColor = localSettings.manualShadowColour;
            }
            else
            {
                shadow.effectColor = tmpMat.GetColor(ShaderUtilities.ID_UnderlayColor);
            }
		}

	}

	private void UpdateTextImmediate(float tmpFontSize)
	{
		UpdateTextP1();		
		UpdateTextP2(tmpFontSize);
    }
		                        
    private IEnumerator UpdateTextRoutine(float tmpFontSize)
    {
		UpdateTextP1();
		
		// Waits one frame after switching components before copying the styles.
		yield return 0;

		UpdateTextP2(tmpFontSize);
    }       

    private bool Retry()
    {
        // A second request in the same enable period returns false, so UpdateTextP2 continues with
        // the empty text.
        if (attempt > 0)
        {
            return false;
        }
        attempt++;
        // Re-runs the whole update; returning true tells UpdateTextP2 to abandon this pass.
        this.UpdateText();
        return true;

    }
}
