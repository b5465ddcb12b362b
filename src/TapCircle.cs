/*
 * Exposes an outer and an inner circle Image, set in the inspector; it has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapCircle : MonoBehaviour
{
    [SerializeField] public Image outerCircle = null;
    [SerializeField] public Image innerCircle = null;
}
