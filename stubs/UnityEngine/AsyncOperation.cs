// Stand-in for UnityEngine.AsyncOperation: an operation that a coroutine can wait for; done when the stand-in finishes it.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        internal void SetProgress(float progress)
        {
            m_Progress = progress;
        }

        internal void Complete()
        {
            if (m_IsDone)
                return;
            m_Progress = 1f;
            m_IsDone = true;
        }
    }
}
