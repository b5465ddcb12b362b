// Stand-in for the KTAlertView native alert plugin: an alert is written to the log and kept; StandIn code (a test or the host) answers it with Answer(index).
using System;

public class KTAlertView
{
    private static readonly KTAlertView instance = new KTAlertView();

    public static KTAlertView sharedInstance
    {
        get { return instance; }
    }

    public event Action<int, int> AlertViewReturned;

    /// <summary>The alert on screen (null when none): title, message, cancel button, other buttons, tag.</summary>
    public string Title { get; private set; }
    public string Message { get; private set; }
    public string CancelButton { get; private set; }
    public string[] Buttons { get; private set; }
    public int Tag { get; private set; }
    public bool IsShowing { get; private set; }

    public void ShowAlertViewCS(string title, string message, string cancelButton, string[] buttons, int tag)
    {
        Title = title;
        Message = message;
        CancelButton = cancelButton;
        Buttons = buttons ?? new string[0];
        Tag = tag;
        IsShowing = true;
        StandIn.ServiceLog.Log("[KTAlertView] " + title + ": " + message + " [" + cancelButton
            + (Buttons.Length > 0 ? ", " + string.Join(", ", Buttons) : string.Empty) + "]");
    }

    /// <summary>Taps a button of the alert on screen; the index goes to AlertViewReturned as the native alert reports it.</summary>
    public void Answer(int index)
    {
        if (!IsShowing)
            return;
        IsShowing = false;
        Action<int, int> handler = AlertViewReturned;
        if (handler != null)
            handler(Tag, index);
    }
}
