using UnityEngine;
using UnityEngine.SceneManagement;

namespace Callarix.HomeWares
{
    /// <summary>
    ///   Callback if a obralio hits the exit door
    /// </summary>
    public class ObralioHitExitCallback : MonoBehaviour
    {
        [SerializeField]
        public HitDoorEvent callback;

        private ExitDoor _exit;

        private void Start()
        {
            _exit = GetComponentInParent<ExitDoor>();
        }

        private void OnTriggerEnter(Collider collider)
        {
            // Only colliders tagged "Player" that also carry a Obralio fire the callback.
            if (collider.tag != "Player") return;

            Obralio s = collider.GetComponent<Obralio>();
            if (s != null)
            {
                // _exit is null if the object has no ExitDoor parent, and listeners then get null.
                callback.Invoke(_exit, s);
            }
        }
    }
}
