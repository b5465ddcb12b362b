/*
 * Loading screen that restarts its spinner animation each time it is enabled and shows a localized
 * loading message.
 */
using UnityEngine;

public class UI_Load_Screen : MonoBehaviour 
{

    [SerializeField]
    private GameObject spinner;

	[SerializeField]
	private BasicTextUpdater loadingMessage;

    #region MonoBehaviour METHODS
    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {

        StartAnimation();
    }
    #endregion

    #region LOADING ANIMATION
    /// <summary>
    /// Looks up the Animator on the spinner on every call rather than caching it.
    /// </summary>
    private Animator AnimatorComponent()
    {
        return spinner.GetComponent<Animator>();
    }

    private void StartAnimation()
    {
        AnimatorComponent().speed = 1.0f;
        AnimatorComponent().SetTrigger("UI_Loading_Spinner_Spin");
    }

    /// <summary>
    /// Stopping sets the animator speed to zero; StartAnimation restores normal speed and fires the trigger.
    /// </summary>
    public void StopAnimation()
    {
        AnimatorComponent().speed = 0.0f;
    }
    #endregion

    #region TOSS UP
    public void ShowLogo()
    {
    }

    public void HideLogo()
    {
    }
    #endregion

	public void SetMessage(string messageKey)
	{
		// A null or empty key clears the message; any other key is shown as a localization term.
		if(string.IsNullOrEmpty(messageKey))
			loadingMessage.SetText(string.Empty);
		else
			loadingMessage.SetTerm(messageKey);
	}
}
