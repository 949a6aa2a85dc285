using UnityEngine;

namespace RalneDex.Common
{
    /// <summary>
    /// The scene's one T (a subclass counts). It is looked up again once the old one is destroyed by a
    /// scene change, and made on a new object when the scene has none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
