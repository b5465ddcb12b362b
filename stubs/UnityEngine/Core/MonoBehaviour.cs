// Stand-in for UnityEngine.MonoBehaviour (Unity engine): coroutines, Invoke and print; the lifecycle is run by StandIn.Lifecycle.
using System.Collections;
using StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        // --- Coroutines ----------------------------------------------------

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);

        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);

        public void StopAllCoroutines() => Coroutines.StopAll(this);

        // --- Invoke --------------------------------------------------------

        public void Invoke(string methodName, float time) => Invoker.Add(this, methodName, time, -1f);

        /// <summary>
        /// In this stub only the by-name overload exists, while Unity also has a parameterless
        /// CancelInvoke that cancels every pending Invoke on the behaviour.
        /// </summary>
        public void CancelInvoke(string methodName) => Invoker.Cancel(this, methodName);
    }
}
