/*
 * Only publishes itself as the static Instance when it awakes, and it holds no other state.
 */
namespace Callarix.TrolleyStack
{
    using TorvaRa;
    using UnityEngine;

    public class TrolleyStackUIManager : MonoBehaviour
    {
        public static TrolleyStackUIManager Instance;

        private void Awake()
        {
            Instance = this;
        }
    }
}
