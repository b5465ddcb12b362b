/*
 * Declares an empty panel; everything it does is inherited from Panel.
 */
using Kakera;
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesPanel : Panel
{
}
