/*
 * Picks per-language text styling. The current I2 language selects one entry of the languages
 * array, and within that entry a TextSettings block is matched by TMP font asset.
 * GetLangaugeSettings and UseTextMeshPro each refresh the cached language before answering. On a
 * language change, OnLangauageChanged clears the saved player name and pushes the language to
 * every BasicTextUpdater and LocalizeMaterial in the scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SwitchTextMeshToText : MonoBehaviour {
    /// <summary>
    /// Cached by Instance and filled lazily by a scene search; this component never registers
    /// itself.
    /// </summary>
    private static SwitchTextMeshToText _instance;
    [System.Serializable]
    public class TextSettings {
        [Header("Font")]
        public bool overrideFontSettings = true;
        public TMP_FontAsset fontAsset;
        public Font replacementFont;
        [Header("Font Size")]
        public bool overrideFontSizeSettings = true;
        public int    manualFontSize;
        public float  fontScaleFactor;
        public float  minScaleFactor;
        [Header("Line Spacing")]
        public bool  overrideLineSpacingSettings;
        public float lineSpacing = 1f;
        [Header("Line Wrap")]
        public bool                 overrideLineWrapSettings;
        public VerticalWrapMode     textVerticalWrapMode = VerticalWrapMode.Overflow;
        public HorizontalWrapMode   textHorizontalWrapMode;
        [Header("Line Alignment")]
        public bool overrideLineAlignmentSettings;
        public TextAnchor textAlignment;
        [Header("Shadow")]
        public bool overrideShadowSettings = true;
        public Vector2 shadowDis;
        public bool useManualShadow;
        public Vector2 manualShadowDis;
        [Header("Shadow Color")]
        public bool overrideShadowColourSettings;
        public Color manualShadowColour;
        
        [Header("Outline")]
        public bool overrideOutlineSettings = true;
        public Vector2 outlineDis;
        public bool useManualOutline;
        public Vector2 manualOutlineDis;
        [Header("Outline Color")]
        public bool overrideOutlineColourSettings;
        public Color manualOutlineColour;
    };
    
    [System.Serializable]
    public struct LangaugeSettings {
        public string       language;
        public bool         useTextMesh;
        public TextSettings[]  settings;
    }
    
    /// <summary>
    /// Entry 0 is the fallback for any language without its own entry, so the array must not be
    /// empty.
    /// </summary>
    [SerializeField]
    protected LangaugeSettings[] languages;
    
    
    /// <summary>
    /// Returns null when no instance is in the scene; once found, it stays cached until destroyed,
    /// and after that Unity's null check triggers a fresh search.
    /// </summary>
    public static SwitchTextMeshToText Instance {
        get {
            if (_instance == null) {
                // Try and find an existing instance
                _instance = FindObjectOfType<SwitchTextMeshToText>();
            }
            
            return _instance;
        }
    }
    
    string currentLanguage = string.Empty;
    
    void OnEnable() {
        UpdateLanguage();
    }
    
    /// <summary>
    /// Struct copy of the chosen entry; its settings array is still shared with the serialized one.
    /// </summary>
    LangaugeSettings currentLanguageSetting;
    /// <summary>
    /// Skips the search when the language is unchanged. Otherwise it scans for an exact,
    /// case-sensitive name match, so a language such as "Japanese" with no entry resolves to
    /// languages[0].
    /// </summary>
    void UpdateLanguage() {
        string lang = I2.Loc.LocalizationManager.CurrentLanguage;
        if(currentLanguage == lang) {
            return;
        }
        
        currentLanguage = lang;
        
        currentLanguageSetting = languages[0];
        foreach(LangaugeSettings langSetting in languages) {
            if(langSetting.language == currentLanguage) {
                currentLanguageSetting = langSetting;
                break;
            }
        }
    }
    
    /// <summary>
    /// Returns the first block whose fontAsset is the given font. If none matches, it logs an error
    /// and returns a fresh default block (lineSpacing 1, Overflow wrap); an empty settings list
    /// returns that default without logging.
    /// </summary>
    public TextSettings GetLangaugeSettings(TMP_FontAsset font) {
        UpdateLanguage();
        
        if(currentLanguageSetting.settings.Length > 0) {
            TextSettings defaultSetting = currentLanguageSetting.settings[0];
            foreach(TextSettings curSetting in currentLanguageSetting.settings) {
                if(curSetting.fontAsset == font) {
                    return curSetting;
                }
            }
            
            Debug.LogError("Language setting not set for font: " + font + " and language " + currentLanguage);
        }
        
        return new TextSettings();
    }
    
    public bool UseTextMeshPro() {
        UpdateLanguage();
        
        return currentLanguageSetting.useTextMesh;
    }
	
	public void OnLangauageChanged() {
		string lang = I2.Loc.LocalizationManager.CurrentLanguage;
        // Compares against the cached language, refreshed here once the name is cleared, so a
        // later call for the same language keeps the name.
        if(currentLanguage != lang) {
            Debug.Log ("Language Changed, name cleared");
			PlayerController.Instance.PlayerName = string.Empty;
			PlayerController.Instance.SavePreferences();
			UpdateLanguage();
		} 
		
		UpdateBasicTextObjects();
	}
    
    /// <summary>
    /// Finds only active objects; disabled LocalizeMaterial components catch up in their own
    /// OnEnable.
    /// </summary>
    public void UpdateBasicTextObjects() {
        BasicTextUpdater[] basicTexts = FindObjectsOfType<BasicTextUpdater>();
        foreach(BasicTextUpdater basicText in basicTexts) {
            basicText.UpdateText(-1f);
        }
        
        LocalizeMaterial[] mats = FindObjectsOfType<LocalizeMaterial>();
        foreach(LocalizeMaterial mat in mats) {
            mat.Localize();
        }
    }
}
