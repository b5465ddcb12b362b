/*
 * Static helpers that report touches and check whether any touch is over UI; with no touches they
 * return empty results or false.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class InputHelper : MonoBehaviour
{

   static TouchCreator lastFakeTouch;

   static public bool IsPointerOverUI()
   {
      foreach (Touch t in GetTouches())
      {
         // Each touch is checked by its finger ID, and the first one over a UI object returns
         // true.
         if (EventSystem.current.IsPointerOverGameObject(t.fingerId))
         {
            return true;
         }
      }

      return false;
   }

   static public List<Touch> GetTouches()
   {
      if (Input.touchCount > 0)
      {
         return new List<Touch>(Input.touches);
      }

      return new List<Touch>();
   }

   static public int touchCount
   {
      get
      {
         return GetTouches().Count;
      }
   }

   static public List<Touch> touches
   {
      get
      {
         return GetTouches();
      }
   }

   /// <summary>
   /// Returns the live touch when the index is in range; otherwise the list indexer throws
   /// ArgumentOutOfRangeException.
   /// </summary>
   static public UnityEngine.Touch GetTouch(int touchIndex)
   {

      if (Input.touchCount > touchIndex)
      {
         return Input.GetTouch(touchIndex);
      }
      return GetTouches()[touchIndex];
   }
}
