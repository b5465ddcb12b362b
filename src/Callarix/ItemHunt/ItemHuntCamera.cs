/*
 * Camera that follows a target at a fixed offset while the item hunt is running, either jumping
 * there or moving at a capped speed, then clamps its x and z into a box.
 */
namespace Callarix.ItemHunt
{
    using UnityEngine;

    public class ItemHuntCamera : MonoBehaviour
    {
        [SerializeField]
        public Transform followObject;
        [SerializeField]
        public Vector3 offset;

        [SerializeField]
        protected float minX;
        [SerializeField]
        protected float maxX;
        [SerializeField]
        protected float minZ;
        [SerializeField]
        protected float maxZ;
        [SerializeField]
        protected float stepSpeed = -1;

        public bool snapX;
        public bool snapY;

        public void SetTarget(ItemHuntCharacter target)
        {
            this.followObject = target.transform;
            // The camera jumps to the bare offset, not target plus offset; the next Update then
            // moves it toward the target.
            this.transform.position = offset;
        }

        void Update()
        {
            // Dont do any following if the game isnt running, or if there's no target.
            if (followObject == null || !ItemHuntController.Instance.IsGameRunning)
            {
                return;
            }

            Vector3 desiredPosition = offset + new Vector3(followObject.position.x, followObject.position.y, followObject.position.z);

            // A stepSpeed of -1 means jump straight to the desired position; otherwise the camera
            // moves at most stepSpeed × deltaTime per frame, e.g. 5 at 0.02 s is 0.1 units.
            if (stepSpeed == -1)
            {
                transform.position = desiredPosition;
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, desiredPosition, stepSpeed * Time.deltaTime);
            }

            if (snapX || snapY)
            {
                transform.position = new Vector3(snapX ? desiredPosition.x : transform.position.x, snapY ? desiredPosition.y : transform.position.y, transform.position.z);
            }

            // Clamping runs last, so the x and z bounds override both smoothing and snapping; y is
            // never clamped.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, Mathf.Clamp(transform.position.z, minZ, maxZ));
        }
    }
}
