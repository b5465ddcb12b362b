/*
 * An exit door tied to a group index. Init stores the index, passes it to the Banner to pick its
 * texture, and looks up the fail and success Animators by hierarchy path. ShowSuccess and
 * ShowFailure fire the "Start" trigger on those Animators, so Init must run before either is
 * called.
 */
using UnityEngine;

namespace Callarix.HomeWares
{
    public class ExitDoor : MonoBehaviour
    {
        private int _group;

        /// <summary>
        /// Index for group
        /// </summary>
        public int group
        {
            get { return _group; }
        }

        [SerializeField]
        private Banner _banner;

        [SerializeField]
        public GameObject leaveDoorObject;

        [SerializeField]
        public ObralioHitExitCallback hitExitObject;

        [SerializeField]
        private Transform _doorSpawn;

        public Transform DoorSpawn
        {
            get { return _doorSpawn; }
        }

        private Animator _doorFailAnimator;
        private Animator _doorSuccessAnimator;


        public void Init(int group)
        {
            _group = group;
            _banner.SetGroup(group);

            // transform.Find returns null when the child path is absent, so the hierarchy must
            // contain these exact names.
            var failAnim = transform.Find("DoorSpawn/Door/HomewaresDoorFail").gameObject;
            _doorFailAnimator = failAnim.GetComponent<Animator>();
            var successAnim = transform.Find("DoorSpawn/Door/HomewaresDoorSuccess").gameObject;
            _doorSuccessAnimator = successAnim.GetComponent<Animator>();
        }

        public void ShowSuccess()
        {
            _doorSuccessAnimator.SetTrigger("Start");
        }

        public void ShowFailure()
        {
            _doorFailAnimator.SetTrigger("Start");
        }
    }
}
