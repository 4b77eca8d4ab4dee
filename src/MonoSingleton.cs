using UnityEngine;

/// <summary>
/// GetInstance returns the instance that woke last. Only when none ever woke is one made, on a new object kept
/// across scene loads; a destroyed one is still returned, so its fields stay readable.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T GetInstance()
    {
        // A plain reference test: Unity's null would also match a destroyed instance.
        if ((object)instance == null)
        {
            GameObject obj = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(obj);
            obj.AddComponent<T>();
        }
        return instance;
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
