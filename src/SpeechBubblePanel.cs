/*
 * Shows localized character speech bubbles, either one term or a sequence, while the game is
 * paused, and runs a completion callback once the last message is dismissed. Each Show call builds
 * the term list and displays the first term. Each later Close call moves on to the next term. Only
 * after the last term does it clear the callback, resume the game, close the panel and run it.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class SpeechBubblePanel : Panel
{
    public delegate void OnTutorialComplete();

    [SerializeField] private Localize shopkinName;
    [SerializeField] private Localize message;

    private List<string> shopkinMessageTerms;
    private int currentMessageID;

    /// <summary>
    /// Callbacks are added with +=, so several queued before completion all run; it is set to null
    /// once fired.
    /// </summary>
    private OnTutorialComplete onCompleteCallback;

    private bool canAdvance = true;

    public void ShowSingleMessage(string messageTerm, ShopkinRendererController.RendererCharacter character,
        OnTutorialComplete callback)
    {
        Show();
        this.shopkinMessageTerms = new List<string>();
        this.shopkinMessageTerms.Add(messageTerm);
        onCompleteCallback += callback;
        this.ShowMessage(messageTerm, character);
        StartCoroutine(Wait(0.5f));

    }

    /// <summary>
    /// Keeps Close from advancing for the given seconds by holding canAdvance false; real time,
    /// since the panel pauses the game.
    /// </summary>
    IEnumerator Wait(float duration) {
        canAdvance = false;
        yield return new WaitForSecondsRealtime(duration);
        canAdvance = true;
    }

    public void ShowMultipleMessages(string[] terms, ShopkinRendererController.RendererCharacter character,
        OnTutorialComplete callback)
    {
        // With no terms there is nothing to show, so the callback runs at once and the panel never
        // opens or pauses the game.
        if (terms == null || terms.Length == 0)
        {
            if (callback != null)
                callback();
            return;
        }

        Show();
        this.onCompleteCallback += callback;
        this.shopkinMessageTerms = new List<string>(terms);
        currentMessageID = 0;
        this.ShowMessage(this.shopkinMessageTerms[currentMessageID], character);
        StartCoroutine(Wait(0.5f));
    }

    private void ShowMessage(string term, ShopkinRendererController.RendererCharacter character)
    {
        Singleton<MasterController>.Instance.PauseGame(0.0f);

        ShopkinRendererController.Instance.SetCharacter(character);

        // In Chinese the name term is emptied; otherwise it is built from the enum name, such as
        // CharacterName/Poppette.
        this.shopkinName.Term = LocalizationManager.CurrentLanguage == "Chinese"
            ? string.Empty
            : "CharacterName/" + character.ToString();

        SetMessageTerm(term);
    }

    private void SetMessageTerm(string messageTerm)
    {
        this.message.Term = messageTerm;
    }

    public override void Close()
    {
        if (!canAdvance) return;
        currentMessageID++;
        if (currentMessageID < this.shopkinMessageTerms.Count)
        {
            this.SetMessageTerm(this.shopkinMessageTerms[currentMessageID]);
        }
        else
        {
            // The callback runs once the panel has closed and been cleared, so one that shows the
            // next message (the next tutorial step's) keeps the panel up and its own callback.
            OnTutorialComplete callback = this.onCompleteCallback;
            this.onCompleteCallback = null;
            Singleton<MasterController>.Instance.ResumeGame(0.0f);
            base.Close();
            if (callback != null)
            {
                callback();
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        Singleton<MasterController>.Instance.PauseGame(0.0f);
    }
}
