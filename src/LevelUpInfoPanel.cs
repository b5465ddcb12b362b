/*
 * Declares an empty panel; everything it does is inherited from Panel.
 */
using UnityEngine;
using I2.Loc;
using TMPro;

public class LevelUpInfoPanel : Panel
{
}
