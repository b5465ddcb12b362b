/*
 * Turns a quick press on a 3D collider into a click and invokes the inspector-assigned actions. A
 * press counts only if it did not start or end over UI, the pointer stayed within 30 pixels of
 * where it started, and it was released within 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Class used to get button presses in 3D.
/// </summary>
public class Button3D : MonoBehaviour
{
    [SerializeField]
    private Button.ButtonClickedEvent onClickActions;

    private bool pressed;
    private System.DateTime pressStartTime;
    private Vector2 pressStartPos;

    public void OnMouseDown()
    {
        if (InputHelper.IsPointerOverUI())
        {
            return;
        }

        this.pressStartTime = System.DateTime.Now;
        pressed = true;
        pressStartPos = Input.mousePosition;
    }

    void Update()
    {
        if (pressed)
        {
            // Moving more than 30 pixels cancels the press, so a drag across the object never
            // fires a click.
            if (Vector2.Distance(pressStartPos, Input.mousePosition) > 30)
            {
                pressed = false;
            }
        }
    }

    public void OnMouseUp()
    {
        // Releasing over UI always cancels the press, even if it began on the object.
        if (InputHelper.IsPointerOverUI())
        {
            pressed = false;
            return;
        }

        if (this.pressed)
        {
            // if its been less than .2 seconds, count as a click
            if ((System.DateTime.Now - this.pressStartTime).TotalSeconds < .2f)
            {
                if (this.onClickActions != null)
                {
                    this.onClickActions.Invoke();
                }
            }
        }

        this.pressed = false;
    }
}
