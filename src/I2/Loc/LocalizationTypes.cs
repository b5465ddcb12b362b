/*
 * I2 Localization contracts and values: a source of parameter values, a loader that reads from
 * asset bundles, flags for auto-translated text, a translation request record, and enums for
 * language data, spreadsheet update mode, term asset type, and the input and plural tags.
 */
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue(string Param);
	}

	public interface IResourceManager_Bundles
	{
		T LoadFromBundle<T>(string path) where T : UnityEngine.Object;
	}

	/// <summary>
	/// Backed by a byte. AutoTranslated_All is 255, every bit, so it contains both the Normal (1)
	/// bit and the Touch (2) bit.
	/// </summary>
	public enum TranslationFlag : byte
	{
		AutoTranslated_Normal = 1,
		AutoTranslated_Touch = 2,
		AutoTranslated_All = 255
	}

	public struct TranslationRequest
	{
		public string Term;
		public string Text;
		public string LanguageCode;
		public string[] TargetLanguagesCode;
		public string[] Results;
	}

	public enum eLanguageDataFlags
	{
		DISABLED = 1
	}

	public enum eSpreadsheetUpdateMode
	{
		None,
		Replace,
		Merge,
		AddNewTerms
	}

	public enum eTermType
	{
		Text,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Material,
		TextMeshPFont,
		Object
	}

	public enum eTransTag_Input
	{
		Any,
		PC,
		Touch
	}

	public enum eTransTag_Plural
	{
		Any,
		Zero,
		One,
		Many
	}
}
