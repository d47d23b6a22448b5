/*
 * Returns the scene's instance of component T, caching it in a static field per T and creating a
 * new GameObject holding T when asked and none exists.
 */
using UnityEngine;
using Veltafen;

[AddComponentMenu("Core/Singleton")]
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T GetSingleton(bool createIfNotExist = false)
    {
        // A destroyed component compares false here, so the cached value is looked up again.
        if (!_instance)
        {
            _instance = SceneUtils.FindObjectOfType<T>();
        }

        // if not present, create a new singleton
        if (!_instance && createIfNotExist)
        {
            System.Type type = typeof(T);
            GameObject singleton = new GameObject("Singleton" + type.Name, type);
            _instance = singleton.GetComponent<T>();
        }

        return _instance;
    }
}
