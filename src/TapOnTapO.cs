/*
 * Swaps two objects to show whether the primary mouse button is held: touchOn from press, touchOff
 * from release.
 */
using UnityEngine;
using TMPro;

public class TapOnTapO : MonoBehaviour
{
    public GameObject touchOn;
    public GameObject touchOff;

    void Start()
    {
    }

    void Update()
    {
        if( Input.GetMouseButtonDown(0) )
        {
            touchOn.SetActive( true );
            touchOff.SetActive( false );
        }
        else if( Input.GetMouseButtonUp( 0 ) )
        {
            touchOn.SetActive( false );
            touchOff.SetActive( true );
        }
    }
}
