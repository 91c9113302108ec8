/*
 * Gives a MonoBehaviour type a single shared instance, found in the scene on first access or
 * created on a new persistent GameObject when none exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;
    public static T Instance {
        get
        {
            // Once the application is quitting, returns null so no new object is created during
            // shutdown.
            if (applicationIsQuitting)
            {
                return null;    // singleton in the process of being destroyed
            }
            // Locking keeps concurrent first accesses from each searching and creating an
            // instance.
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    // With more than one instance in the scene, the first one found is returned
                    // and no object is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);
                        // Keeps the created object alive across scene loads.
                        DontDestroyOnLoad(singleton);
                    }
                }
                return _instance;
            }
        }
    }
    public void OnApplicationQuit()
    {
        // The flag is static, so once one instance receives the quit message, Instance returns
        // null for that type.
        applicationIsQuitting = true;
    }
}
