/*
 * Shows a promotion for another game. ShowGameAnnouncementScreen copies the store links from the
 * announcement into the more-games button, loads the matching texture from Resources using the
 * path held in a serialized field, and then activates the screen. OnDisable unloads that texture,
 * so each showing loads it again.
 */
using Callarix.Constants.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_Game_Announcement_Screen : MonoBehaviour
{
    [SerializeField] private RawImage image;
    [SerializeField] private MoreGamesButton moreGamesButton;

    [Header("Game Images")]
    [SerializeField] private string callarixWorld;
    [SerializeField] private string brirezaDash;
    [SerializeField] private string callarixRun;
    [SerializeField] private string brirezaStyle;
    [SerializeField] private string stickerFun;
    [SerializeField] private string chefClub;

    protected void OnDisable()
    {
        // Releases the texture loaded by ShowGameAnnouncementScreen when the screen is hidden.
        Resources.UnloadAsset(image.texture);
    }

    public void ShowGameAnnouncementScreen(PONotification gameAnnouncement)
    {
        moreGamesButton.websiteIOS = gameAnnouncement.AppStoreLink;
        moreGamesButton.websiteAndroid = gameAnnouncement.PlayStoreLink;

        // GameName is matched exactly and is case-sensitive; a name with no case leaves the
        // image's current texture in place.
        switch (gameAnnouncement.GameName)
        {
            case "BrirezaDash":
                {
                    image.texture = Resources.Load<Texture2D>(brirezaDash);
                    break;
                }
            case "ChefClub":
                {
                    image.texture = Resources.Load<Texture2D>(chefClub);
                    break;
                }
			case "StickerFun":
				{
					image.texture = Resources.Load<Texture2D>(stickerFun);
					break;
				}
            case "CallarixRun":
                {
                    image.texture = Resources.Load<Texture2D>(callarixRun);
                    break;
                }
            case "BrirezaStyle":
                {
                    image.texture = Resources.Load<Texture2D>(brirezaStyle);
                    break;
                }
            case "CallarixWorld":
                {
                    image.texture = Resources.Load<Texture2D>(callarixWorld);
                    break;
                }
        }
        gameObject.SetActive(true);
    }
}
