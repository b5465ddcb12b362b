/*
 * Shows a parent gate puzzle: a question naming one colour and one shape, and four buttons of
 * which only one has both. The other three show the right shape in the wrong colour, the wrong
 * shape in the right colour, and both wrong, in random slots. Pressing the right button hides the
 * panel and runs the callback given to ConfigureParentalAdviceScreen; any other button builds a
 * new puzzle.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ParentGatePanel : Panel{

    [SerializeField]
    private TMP_Text title_TMP;

    [SerializeField]
    private TMP_Text message_TMP;

    [SerializeField]
    private TMP_Text question_TMP;

    [SerializeField]
    private Animator panelAnim;

    [SerializeField]
    private Image[] buttons;

    [SerializeField]
    private string[] colourNames;

    [SerializeField]
    private Color[] colours;

    [SerializeField]
    private string[] shapeNames;

    [SerializeField]
    private Sprite[] shapeImages;

    [SerializeField]
    private GameObject backButton;

    private System.Action callback;

    private int correctButton;
    private bool[] buttonConfigured;

    private bool showBackButton = true;

    /// <summary>
    /// A null or empty term keeps the current title or message text; the callback waits until the
    /// right button is pressed.
    /// </summary>
    public void ConfigureParentalAdviceScreen(string titleTerm, string messageTerm, System.Action onSuccess, bool showBackButton = true)
    {
        callback = onSuccess;
        this.showBackButton = showBackButton;

        if (!string.IsNullOrEmpty(titleTerm))
        {
            title_TMP.SetText(I2.Loc.ScriptLocalization.Get(titleTerm));
        }

        if (!string.IsNullOrEmpty(messageTerm))
        {
            message_TMP.SetText(I2.Loc.ScriptLocalization.Get(messageTerm));
        }

        if (backButton != null)
        {
            backButton.SetActive(showBackButton);
        }

        SetupPanel();
    }

    private void SetupPanel()
    {
        buttonConfigured = new bool[4];

        //Select a random colour, and a separate random other colour
        int correctColour = Random.Range(0, colourNames.Length);
        // colourNames and shapeNames need at least two entries each, or these reroll loops never
        // end; colours and shapeImages are read at the same indexes, so they must line up with the
        // name arrays.
        int otherColour = Random.Range(0, colourNames.Length);
        while (otherColour == correctColour)
            otherColour = Random.Range(0, colourNames.Length);
        
        //Select a random shape, and a separate random other shape
        int correctShape = Random.Range(0, shapeNames.Length);
        int otherShape = Random.Range(0, shapeNames.Length);
        while (otherShape == correctShape)
            otherShape = Random.Range(0, shapeNames.Length);

        correctButton = Random.Range(0, 4);
        buttons[correctButton].sprite = shapeImages[correctShape];
        buttons[correctButton].color = colours[correctColour];
        buttonConfigured[correctButton] = true;

        // Each distractor rerolls until an unused slot comes up; with the answer in slot 2, the
        // three distractors land in 0, 1 and 3 in random order.
        var otherButton = Random.Range(0, 4);
        while (buttonConfigured[otherButton])
        {
            otherButton = Random.Range(0, 4);
        }
        buttons[otherButton].sprite = shapeImages[correctShape];
        buttons[otherButton].color = colours[otherColour];
        buttonConfigured[otherButton] = true;

        otherButton = Random.Range(0, 4);
        while (buttonConfigured[otherButton])
        {
            otherButton = Random.Range(0, 4);
        }
        buttons[otherButton].sprite = shapeImages[otherShape];
        buttons[otherButton].color = colours[correctColour];
        buttonConfigured[otherButton] = true;

        otherButton = Random.Range(0, 4);
        while (buttonConfigured[otherButton])
        {
            otherButton = Random.Range(0, 4);
        }
        buttons[otherButton].sprite = shapeImages[otherShape];
        buttons[otherButton].color = colours[otherColour];
        buttonConfigured[otherButton] = true;

        // The localized template receives the correct colour name as {0} and the shape name as
        // {1}.
        var q = string.Format(I2.Loc.ScriptLocalization.Get("ParentGate/ParentMessageQuestion"),
            I2.Loc.ScriptLocalization.Get(colourNames[correctColour]),
            I2.Loc.ScriptLocalization.Get(shapeNames[correctShape]));

        question_TMP.SetText(q);

        Show();
    }
    
    public void ButtonClicked(int index)
    {
        if (index == correctButton)
        {
            // ConfigureParentalAdviceScreen must have set the callback before any button can be
            // pressed.
            Hide(true);
            callback();
        }
        else
        {
            SetupPanel();
        }
    }
}
