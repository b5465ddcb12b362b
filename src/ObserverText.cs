/*
 * Shows an observed value in the text component on the same object. FormatString names the value
 * in braces, e.g. "{PlayerCurrency.Gems}" or "x{PlayerCurrency.Keys}" (see Observable.Find); the
 * braces are replaced by the value. When a number changes, the text counts from the number it
 * shows to the new one over TweenTime seconds.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ObserverText : MonoBehaviour
{
    [SerializeField]
    private string formatString;
    [SerializeField]
    private float tweenTime = 1f;

    private static readonly Regex NamePattern = new Regex(@"\{([^{}]+)\}");
    private static readonly Regex NumberPattern = new Regex(@"-?\d+(\.\d+)?");

    private IObservableValue observed;
    private ValueChangedEvent changedHandler;

    // The number on screen, and the count from tweenFrom to Value in progress.
    private float shownValue;
    private float tweenFrom;
    private float tweenElapsed;
    private bool tweening;
    // Set on a change; the count starts at the next Update, from the number the text shows then,
    // so a panel can write the old number into the text after the change.
    private bool tweenPending;

    public string FormatString
    {
        get { return formatString; }
        set
        {
            Unbind();
            formatString = value;
            Bind(true);
        }
    }

    public float TweenTime
    {
        get { return tweenTime; }
    }

    /// <summary>The observed value as a number; 0 when unbound or not a number.</summary>
    public float Value
    {
        get
        {
            float number;
            return observed != null && TryGetNumber(observed.BoxedValue, out number) ? number : 0f;
        }
    }

    protected virtual void Awake()
    {
        changedHandler = OnValueChanged;
    }

    protected virtual void OnEnable()
    {
        // The first bind shows the value at once; later changes count.
        Bind(false);
    }

    protected virtual void Update()
    {
        if (observed == null)
        {
            // The owner of the value (e.g. a singleton) may not exist yet at enable.
            Bind(false);
            return;
        }

        if (tweenPending)
        {
            tweenPending = false;
            // A text that shows no number yet jumps straight to the value.
            float number;
            tweenFrom = TryReadShownNumber(out number) ? number : Value;
            tweenElapsed = 0f;
            tweening = true;
        }

        if (tweening)
        {
            tweenElapsed += Time.deltaTime;
            float t = tweenTime > 0f ? Math.Min(1f, tweenElapsed / tweenTime) : 1f;
            shownValue = tweenFrom + (Value - tweenFrom) * t;
            if (t >= 1f)
            {
                tweening = false;
            }
            ShowText();
        }
    }

    protected virtual void OnDestroy()
    {
        Unbind();
    }

    /// <summary>Called when the observed value changes and when it is first bound.</summary>
    protected virtual void OnValueChanged()
    {
        float number;
        if (observed != null && TryGetNumber(observed.BoxedValue, out number))
        {
            tweenPending = true;
        }
        else
        {
            ShowText();
        }
    }

    private void Bind(bool countToValue)
    {
        if (observed != null || string.IsNullOrEmpty(formatString))
        {
            return;
        }
        Match match = NamePattern.Match(formatString);
        if (!match.Success)
        {
            return;
        }
        observed = ObservableLookup.Find(match.Groups[1].Value) as IObservableValue;
        if (observed == null)
        {
            return;
        }
        if (changedHandler == null)
        {
            changedHandler = OnValueChanged;
        }
        observed.AddObserver(changedHandler);

        if (!countToValue)
        {
            shownValue = Value;
            ShowText();
        }
        OnValueChanged();
    }

    private void Unbind()
    {
        if (observed != null)
        {
            observed.RemoveObserver(changedHandler);
            observed = null;
        }
        tweening = false;
        tweenPending = false;
    }

    private void ShowText()
    {
        if (observed == null)
        {
            return;
        }
        float number;
        string shown;
        if (TryGetNumber(observed.BoxedValue, out number))
        {
            shown = IsWholeNumber(observed.BoxedValue)
                ? ((int)Math.Round(shownValue)).ToString()
                : shownValue.ToString("0.##", CultureInfo.InvariantCulture);
        }
        else
        {
            shown = observed.BoxedValue == null ? string.Empty : observed.BoxedValue.ToString();
        }
        SetText(NamePattern.Replace(formatString, shown, 1));
    }

    private bool TryReadShownNumber(out float number)
    {
        number = 0f;
        string text = GetText();
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        Match match = NumberPattern.Match(text);
        return match.Success && float.TryParse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    private string GetText()
    {
        TMP_Text tmpText = GetComponent<TMP_Text>();
        if (tmpText != null)
        {
            return tmpText.text;
        }
        Text uiText = GetComponent<Text>();
        return uiText != null ? uiText.text : null;
    }

    private void SetText(string text)
    {
        TMP_Text tmpText = GetComponent<TMP_Text>();
        if (tmpText != null)
        {
            tmpText.text = text;
            return;
        }
        Text uiText = GetComponent<Text>();
        if (uiText != null)
        {
            uiText.text = text;
        }
    }

    private static bool TryGetNumber(object value, out float number)
    {
        number = 0f;
        if (value == null || value is Enum || value is bool)
        {
            return false;
        }
        switch (Type.GetTypeCode(value.GetType()))
        {
            case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
            case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
            case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                number = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                return true;
            default:
                return false;
        }
    }

    private static bool IsWholeNumber(object value)
    {
        TypeCode code = Type.GetTypeCode(value.GetType());
        return code != TypeCode.Single && code != TypeCode.Double && code != TypeCode.Decimal;
    }
}
