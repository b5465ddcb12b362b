/*
 * Declares an empty sub-panel; everything it does is inherited from TabSubPanel.
 */
using I2.Loc;
using UnityEngine.UI;

public class IAPKeySubPanel : TabSubPanel {}
