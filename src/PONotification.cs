/*
 * Maps a Parse "Notification" row onto typed properties and turns its free-text type field into an
 * enum value. Each accessor passes the C# property name to Parse's property store, which ties it
 * to the lowercase field named in the attribute above it. GetNotification fetches a single row
 * with no filter, so the notification returned is whatever row the server gives first.
 */
using Parse;
using System;
using System.Linq;
using System.Threading.Tasks;

[ParseClassName("Notification")]
public class PONotification : ParseObject
{
    [ParseFieldName("title")]
    public string Title
    {
        get { return GetProperty<string>("Title"); }
        set { SetProperty<string>(value, "Title"); }
    }

    [ParseFieldName("message")]
    public string Message
    {
        get { return GetProperty<string>("Message"); }
        set { SetProperty<string>(value, "Message"); }
    }

    [ParseFieldName("gameName")]
    public string GameName
    {
        get { return GetProperty<string>("GameName"); }
        set { SetProperty<string>(value, "GameName"); }
    }

    [ParseFieldName("appStoreLink")]
    public string AppStoreLink
    {
        get { return GetProperty<string>("AppStoreLink"); }
        set { SetProperty<string>(value, "AppStoreLink"); }
    }

    [ParseFieldName("playStoreLink")]
    public string PlayStoreLink
    {
        get { return GetProperty<string>("PlayStoreLink"); }
        set { SetProperty<string>(value, "PlayStoreLink"); }
    }

    [ParseFieldName("promotionStartDate")]
    public DateTime PromotionStartDate
    {
        get { return GetProperty<DateTime>("PromotionStartDate"); }
        set { SetProperty<DateTime>(value, "PromotionStartDate"); }
    }

    [ParseFieldName("promotionEndDate")]
    public DateTime PromotionEndDate
    {
        get { return GetProperty<DateTime>("PromotionEndDate"); }
        set { SetProperty<DateTime>(value, "PromotionEndDate"); }
    }

    [ParseFieldName("minVersion")]
    public string MinVersion
    {
        get { return GetProperty<string>("MinVersion"); }
        set { SetProperty<string>(value, "MinVersion"); }
    }

    [ParseFieldName("maxVersion")]
    public string MaxVersion
    {
        get { return GetProperty<string>("MaxVersion"); }
        set { SetProperty<string>(value, "MaxVersion"); }
    }

    [ParseFieldName("type")]
    public string Type
    {
        get { return GetProperty<string>("Type"); }
        set { SetProperty<string>(value, "Type"); }
    }

    /// <summary>
    /// Several spellings map to one value: "CP", "Cross Promotion" and "CrossPromotion" all give
    /// CrossPromotion. Matching is case-sensitive, and null or any other text falls through to
    /// None. This method hides object.GetType, so a call on a PONotification reference returns the
    /// enum instead.
    /// </summary>
    public NotificationType GetType()
    {
        switch (Type)
        {
            case "CrossPromotion":
            case "Cross Promotion":
            case "CP":
                return NotificationType.CrossPromotion;
            case "Disclaimer":
            case "D":
                return NotificationType.Disclaimer;
            case "LimitedOffer":
            case "Limited Offer":
            case "LO":
                return NotificationType.LimitedOffer;
        }
        return NotificationType.None;
    }

    /// <summary>
    /// The query has no constraints, so FirstAsync yields the first Notification row the server
    /// returns.
    /// </summary>
    public static Task<PONotification> GetNotification()
    {
        return new ParseQuery<PONotification>().FirstAsync();
    }

    /// <summary>
    /// LimitedOffer is 3, which equals CrossPromotion | Disclaimer, so HasFlag(CrossPromotion) is
    /// true for a LimitedOffer value. Compare these values with equality rather than bit tests.
    /// </summary>
    [Flags]
    public enum NotificationType
    {
        None = 0,
        CrossPromotion = 1,
        Disclaimer = 2,
        LimitedOffer = 3
    }
}
