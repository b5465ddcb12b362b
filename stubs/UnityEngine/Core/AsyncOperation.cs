// Stand-in for UnityEngine.AsyncOperation (Unity engine): a background job that finishes on a later frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private bool m_IsDone;

        public bool isDone => m_IsDone;
        public bool allowSceneActivation { get; set; } = true;

        protected internal void Finish() => m_IsDone = true;
    }
}
