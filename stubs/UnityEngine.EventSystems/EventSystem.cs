// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI): the current event system, the selected object, and whether a press is over UI (only while StandIn.Pointer delivers one).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem currentSystem;
        private static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return currentSystem; }
            set { currentSystem = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            enabledSystems.Add(this);
            if (currentSystem == null) currentSystem = this;
        }

        protected override void OnDisable()
        {
            // As Unity does, another enabled event system takes over.
            enabledSystems.Remove(this);
            if (currentSystem == this) currentSystem = enabledSystems.Count > 0 ? enabledSystems[0] : null;
            base.OnDisable();
        }

        // Deselects the previous object and selects the new one (ISelectHandler/IDeselectHandler), as Unity does.
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject) return;
            var data = new BaseEventData(this);
            GameObject previous = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            if (previous != null) ExecuteEvents.Execute(previous, data, ExecuteEvents.deselectHandler);
            if (selected != null) ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
        }

        // True only while the host delivers a press over a UI object (StandIn.Pointer).
        public bool IsPointerOverGameObject()
        {
            return StandIn.Pointer.IsOverUI;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return StandIn.Pointer.IsOverUI;
        }

        // No graphics raycasting: the only hit is the object the host is pressing, if it is UI.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (StandIn.Pointer.IsOverUI)
            {
                raycastResults.Add(new RaycastResult { gameObject = StandIn.Pointer.Pressed, screenPosition = eventData.position });
            }
        }
    }
}
