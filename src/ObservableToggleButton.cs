/*
 * Toggle button bound to a named shared boolean. Start looks the boolean up, subscribes and syncs
 * the disabled sprite, which is shown when the value is false; each click flips the value, and the
 * observer then updates the sprite.
 */
using UnityEngine;

public class ObservableToggleButton : BetterButton
{

    protected override void Start()
    {
        base.Start();
        isChecked = Observable<bool>.Find(observableTarget);
        isChecked.AddObserver(OnCheckedChanged);
        OnCheckedChanged();
    }

    private void OnCheckedChanged()
    {
        disabledSprite.SetActive(!isChecked.Value);
    }

    public override void OnClick()
    {
        isChecked.Value = !isChecked.Value;
        PlayClick();
    }

    private void OnDestroy()
    {
        isChecked.RemoveObserver(OnCheckedChanged);
    }
    [SerializeField]
    private GameObject disabledSprite;
    [SerializeField]
    private string observableTarget;

    private Observable<bool> isChecked;
}
