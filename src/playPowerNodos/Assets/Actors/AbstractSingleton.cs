/*
 * Lazy singleton base for MonoBehaviours. The accessor returns the cached instance, or else one
 * found in the scene, or else a new persistent GameObject named after the type.
 */
using UnityEngine;


namespace NSSingleton
{
    public abstract class AbstractSingleton<T> : MonoBehaviour where T : AbstractSingleton<T>
    {
        protected static T instance;
        public static T _instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = (new GameObject(typeof(T).ToString())).AddComponent<T>();
                        // Only an instance created here is kept across scene loads; an instance
                        // found in the scene keeps its own lifetime.
                        DontDestroyOnLoad(instance.gameObject);
                    }
                }
                return instance;
            }
        }

        public static void DestroySingleton()
        {
            // After destruction Unity's null check on instance is true, so the next _instance call
            // finds or creates a new one.
            Destroy(instance.gameObject);
        }
    }
}
