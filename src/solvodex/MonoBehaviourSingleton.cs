using UnityEngine;

namespace solvodex
{
    /// <summary>
    /// The toolkit's singleton base: the project's SingletonManager (static Instance) with a Start
    /// that subclasses override and call.
    /// </summary>
    public class MonoBehaviourSingleton<T> : SingletonManager<T> where T : MonoBehaviour
    {
        protected virtual void Start()
        {
        }
    }
}
