/*
 * Fills a special-offer panel from one comma-separated data line and ties it to a purchase button.
 * The offer is shown only when the running app version is at least the version given in the data.
 * The offer is always registered with IAPController and the IAPButton, whether shown or not. The
 * localized texts are kept so OnShow can reapply them after a language change.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IAPSpecial : MonoBehaviour
{
	[SerializeField] TMP_Text title_TMP;
	[SerializeField] TMP_Text description_TMP;
	[SerializeField] TMP_Text quantity_TMP;
	private string titleEnglish;
	private string titleSpanish;
	private string titleJapanese;
	private string titleChinese;
	private string descriptionEnglish;
	private string descriptionSpanish;
	private string descriptionJapanese;
	private string descriptionChinese;
	private int[] iapVersion;
	[SerializeField] GameObject gem;
	[SerializeField] GameObject key;
	[SerializeField] GameObject box;
	[SerializeField] IAPButton IAPButton;

	public void Initialise(string data)
	{
		// Expects at least 15 fields: version a.b.c, IAP name, GiftType name, amount, four titles,
		// four descriptions (each in English, Spanish, Japanese, Chinese order), friendly ID,
		// color amount and tag. No field may contain a comma, and too few fields throws.
		string[] dataArray = data.Split(',');
		string[] versionArray = dataArray[0].Split('.');
		string iapName = dataArray[1];
		GiftOpenPanel.GiftType giftType = (GiftOpenPanel.GiftType)System.Enum.Parse(typeof(GiftOpenPanel.GiftType), dataArray[2]);
		int amount = int.Parse(dataArray[3]);
		titleEnglish = dataArray[4];
		titleSpanish = dataArray[5];
		titleJapanese = dataArray[6];
		titleChinese = dataArray[7];
		descriptionEnglish = dataArray[8];
		descriptionSpanish = dataArray[9];
		descriptionJapanese = dataArray[10];
		descriptionChinese = dataArray[11];
		string friendlyID = dataArray[12];
		int colorAmount = 0;
		// Only this field tolerates bad input and falls back to 0; the other numbers and the enum
		// name throw when they cannot be parsed.
		int.TryParse(dataArray[13], out colorAmount);
		string tag = dataArray[14];

		iapVersion = new int[] {
			int.Parse(versionArray[0]),
			int.Parse(versionArray[1]),
			int.Parse(versionArray[2])
		};
		string[] currentVersionByDot = Application.version.Split('.');
		int[] currentVersion = new int[]{
			int.Parse(currentVersionByDot[0]),
			int.Parse(currentVersionByDot[1]),
			int.Parse(currentVersionByDot[2])
		};

		// Compares major, then minor, then patch, and decides at the first part that differs.
		// Example: app 1.4.0 against offer 1.3.9 is reached because 4 > 3, and 1.3.2 against 1.3.2
		// is reached because the patch check uses >=.
		bool versionReached = currentVersion[0] != iapVersion[0] ? currentVersion[0] > iapVersion[0]
			: currentVersion[1] != iapVersion[1] ? currentVersion[1] > iapVersion[1]
			: currentVersion[2] >= iapVersion[2];

		// When the version is not reached, the object's active state and texts are left untouched,
		// yet both setup calls below still run.
		if(versionReached)
		{
			gameObject.SetActive(true);
			quantity_TMP.text = amount.ToString();
			gem.SetActive(giftType == GiftOpenPanel.GiftType.Gems);
			key.SetActive(giftType == GiftOpenPanel.GiftType.Keys);
			box.SetActive(giftType == GiftOpenPanel.GiftType.Boxes);
			ApplyTitleDescription();
		}
		IAPController.Instance.SetupSpecial(iapName, giftType, amount);
		// Passes iapName as the button's friendlyID; the parsed friendlyID, colorAmount and tag go
		// into the teamName, season and rarity parameters.
		IAPButton.Initialise(iapName, giftType, amount, 0, 0, friendlyID, colorAmount, tag);
	}

	private void ApplyTitleDescription()
	{
		// Any language other than these four leaves the title and description texts as they were.
		switch (LocalizationManager.CurrentLanguage)
		{
			case "English":
				title_TMP.text = titleEnglish;
				description_TMP.text = descriptionEnglish;
				break;

			case "Spanish":
				title_TMP.text = titleSpanish;
				description_TMP.text = descriptionSpanish;
				break;

			case "Japanese":
				title_TMP.text = titleJapanese;
				description_TMP.text = descriptionJapanese;
				break;

			case "Chinese":
				title_TMP.text = titleChinese;
				description_TMP.text = descriptionChinese;
				break;
		}
	}

	public void OnShow()
	{
		ApplyTitleDescription();
	}
}
