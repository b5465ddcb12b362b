/*
 * A click asks the shop controller to show items for the team named after this GameObject.
 */
using UnityEngine;
using Callarix.StationeryShop;

namespace Callarix.StationeryShop
{
    public class TeamClicker : MonoBehaviour
    {
        public void OnClick()
        {
            StationeryShopController.Instance.ShowCallarixForTeam(name);
        }
    }
}
