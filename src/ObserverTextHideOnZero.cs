/*
 * Extends the observed text by hiding a linked object whenever the value casts to zero.
 */
using TMPro;
using UnityEngine;

public class ObserverTextHideOnZero : ObserverText
{
    [SerializeField]
    private GameObject hideOnZero;

    protected override void OnValueChanged()
    {
        base.OnValueChanged();
        hideOnZero.SetActive(!((int)Value == 0));
    }
}
