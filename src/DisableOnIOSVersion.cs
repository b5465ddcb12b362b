/*
 * Holds a minVersion number, serialized so it can be set in the Inspector.
 */
using UnityEngine;

public class DisableOnIOSVersion : MonoBehaviour {
    [SerializeField]
    float minVersion;
}
