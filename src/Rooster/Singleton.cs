/*
 * Generic lazy singleton for MonoBehaviours. Instance finds an existing component of type T in the
 * scene, or creates a GameObject holding one and keeps it across scene loads.
 */
using UnityEngine;

namespace Rooster
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get
            {
                // Check for a singleton GameObject
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    // When more than one exists, the first one found is returned as is and nothing
                    // is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    // Set up a singleton GameObject
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof (T);
                        // Only a created instance survives scene loads; an instance found in the
                        // scene is not marked this way.
                        DontDestroyOnLoad(singleton);
                    }
                }
                return _instance;
            }
        }

        private static T _instance;

        // Call Awake in subclass with base.Awake();
        public virtual void Awake()
        {
            // Subclasses must call base.Awake(). When two or more exist, the one the search
            // returns second is destroyed.
            T[] instances = FindObjectsOfType<T>();
            if (instances.Length > 1)
            {
                Destroy(instances[1].gameObject);
            }
        }
    }
}
