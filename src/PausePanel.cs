/*
 * Pause menu for a minigame: showing it pauses through MasterController, and its buttons resume,
 * restart, quit to the street or replay the current game's tutorial. HowTo pauses again, picks the
 * speech-bubble or GIF panel from TutorialType, and a single or multi-item call from the message
 * count.
 */
using UnityEngine;

using Callarix;
using SmartLocalization;
using I2.Loc;


public class PausePanel : Panel
{
    #region Public Methods

    public void Quit()
    {
        MasterController.Instance.ReturnToStreet(MasterController.Instance.currentGame);
    }

    public void Restart()
    {
        MasterController.Instance.RestartScene();
        this.Hide(true);
    }
    protected override void OnShow()
    {
        base.OnShow();
        MasterController.Instance.PauseGame(0.0f);
    }

    public void Resume()
    {
        this.Hide(true);
        MasterController.Instance.ResumeGame(0.0f);
    }

    public void HowTo()
    {
        var gameController = Callarix.GameController.Instance;

        string[] messages = gameController.TutorialMessages;
        var type = gameController.TutorialType;

        MasterController.Instance.PauseGame(0.0f);

        // Only a length of exactly one uses the single call; an empty array takes the multi-item
        // branch.
        if (messages.Length == 1)
        {
            if (type == TutorialType.Text)
            {
                PanelManager.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage(messages[0], gameController.TutorialCharacter, null);
            }
            else
            {
                PanelManager.Instance.GetPanel<GifPanel>().ShowSingleGif(messages[0], null);
            }
        }
        else
        {
            if (type == TutorialType.Text)
            {
                PanelManager.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(messages, gameController.TutorialCharacter, null);
            }
            else
            {
                // The frame-time modifier is read from a GameController found in the scene, not
                // from Instance.
                PanelManager.Instance.GetPanel<GifPanel>().ShowMultipleGifs(messages, null, GameObject.FindObjectOfType<Callarix.GameController>().GifFrameTimeModifier);
            }
        }
    }

    #endregion // Public Methods
}
