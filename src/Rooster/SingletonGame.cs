/*
 * Same lazy lookup as Singleton, except that a created object is not kept across scene loads and
 * there is no Awake duplicate check.
 */
using UnityEngine;

namespace Rooster
{
    public class SingletonGame<T> : MonoBehaviour
        where T : MonoBehaviour
    {
        public static T Instance
        {
            get
            {
                // Check for a singleton GameObject
                if (_instance == null)
                {
                    // The result is cached; once the instance is destroyed, Unity's null check
                    // makes the next access search again.
                    _instance = (T)FindObjectOfType(typeof(T));

                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    // Set up a singleton GameObject
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);
                    }
                }
                return _instance;
            }
        }

        private static T _instance;
    }
}
