/*
 * Opens a two-part door by firing the "Open" trigger on the Animators of the left and right
 * objects. Start caches those Animators, so Open must not be called before Start runs.
 */
using UnityEngine;

namespace Callarix.HomeWares
{

    public class Door : MonoBehaviour
    {
        [SerializeField]
        private GameObject left;

        private Animator _leftAnim;

        [SerializeField]
        private GameObject right;

        private Animator _rightAnim;

        private void Start()
        {
            _leftAnim = left.GetComponent<Animator>();
            _rightAnim = right.GetComponent<Animator>();
        }


        public void Open()
        {
            _leftAnim.SetTrigger("Open");
            _rightAnim.SetTrigger("Open");
        }
    }
}
