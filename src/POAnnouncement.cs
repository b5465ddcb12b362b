/*
 * Maps an Announcements record from Parse with a title, announcement text and numeric id, each
 * read and written through the ParseObject property store by field name. GetLatestAnnouncement
 * calls the announcements cloud function with the last check date and returns the task for its
 * result.
 */
using Parse;
using Callarix.Constants.Parse;
using System;
using System.Threading.Tasks;

[ParseClassName("Announcements")]
public class POAnnouncement : ParseObject
{
	[ParseFieldName("title")]
	public string Title
	{
		get
		{
			return GetProperty<string>();
		}
		set
		{
			SetProperty<string>(value);
		}
	}

	[ParseFieldName("announcement")]
	public string Announcement
	{
		get
		{
			return GetProperty<string>();
		}
		set
		{
			SetProperty<string>(value);
		}
	}

    [ParseFieldName("announcement_id")]
    public int ID
    {
        get
        {
            return GetProperty<int>();
        }
        set
        {
            SetProperty<int>(value);
        }
    }

	public static Task<POAnnouncement> GetLatestAnnouncement(DateTime lastCheckDate)
	{
		return ParseUtil.GetRoutine<POAnnouncement>(lastCheckDate, CloudCode.CheckAnnouncements);
	}
}
