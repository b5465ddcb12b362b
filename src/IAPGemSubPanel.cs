/*
 * Declares a TabSubPanel subtype with no members of its own, so it behaves exactly as its base.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using TorvaRa;

public class IAPGemSubPanel : TabSubPanel
{
}
