/*
 * Passes every object that enters this 2D trigger and carries a Candy component to the
 * onCandyEnter listeners; other colliders are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Callarix.CandyShop
{
    [System.Serializable]
    public class ObralioEvent : UnityEvent<Candy> { }
    

    public class OnCandyHit : MonoBehaviour
    {
        public ObralioEvent onCandyEnter;
        private void OnTriggerEnter2D(Collider2D other)
        {
            var candy = other.GetComponent<Candy>();
            if (candy != null)
                onCandyEnter.Invoke(candy);
        }
    }
}
