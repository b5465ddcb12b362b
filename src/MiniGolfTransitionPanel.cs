/*
 * Adds nothing to Panel; MiniGolfUI toggles its GameObject on and off.
 */
using UnityEngine;

public class MiniGolfTransitionPanel : Panel {
}
