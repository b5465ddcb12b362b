/*
 * Declares an empty component class in this namespace that adds nothing to MonoBehaviour.
 */
using UnityEngine;
using TMPro;

namespace Callarix.StationeryShop
{
    public class CallaRixtickerTeam : MonoBehaviour
    {

    }
}
