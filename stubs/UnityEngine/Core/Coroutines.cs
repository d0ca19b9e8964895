// Stand-in for the Unity engine: yield instructions and coroutine handles (YieldInstruction, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, Coroutine, AsyncOperation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
    }

    public partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Base of waits that decide themselves: the coroutine waits while keepWaiting is true.</summary>
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset() { }
    }

    /// <summary>A running coroutine: its owner, its enumerator and what it waits for.</summary>
    public partial class Coroutine : YieldInstruction
    {
        internal enum Wait { Run, NextFrame, Seconds, EndOfFrame, Child, Condition }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Frame;
        internal double m_Time;
        internal object m_Condition;
        internal Coroutine m_NestedChild;
        internal List<Coroutine> m_Waiters;

        internal Coroutine() { }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        bool m_AllowSceneActivation = true;

        internal AsyncOperation(bool done)
        {
            m_IsDone = done;
        }

        public bool isDone => m_IsDone;

        public bool allowSceneActivation
        {
            get { return m_AllowSceneActivation; }
            set { m_AllowSceneActivation = value; }
        }

    }
}
