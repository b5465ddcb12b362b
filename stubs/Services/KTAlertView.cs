// Stand-in for the KTAlertView native alert plugin: an alert is written to the log; nothing answers it.
using System;

public class KTAlertView
{
    private static readonly KTAlertView instance = new KTAlertView();

    public static KTAlertView sharedInstance
    {
        get { return instance; }
    }

    public event Action<int, int> AlertViewReturned;

    public void ShowAlertViewCS(string title, string message, string cancelButton, string[] buttons, int tag)
    {
        StandIn.ServiceLog.Log("[KTAlertView] " + title + ": " + message + " [" + cancelButton
            + (buttons != null && buttons.Length > 0 ? ", " + string.Join(", ", buttons) : string.Empty) + "]");
    }
}
