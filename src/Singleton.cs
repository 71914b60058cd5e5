using UnityEngine;

/// <summary>
/// A manager that lives for the whole game: the one in the scene, or else a new object named
/// after T, kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T _mInstance;

    protected static Singleton<T> mInstance
    {
        get
        {
            if (_mInstance == null)
            {
                T[] objs = FindSceneObjectsOfType(typeof(T)) as T[];
                if (objs.Length > 0)
                {
                    _mInstance = objs[0];
                }
                else
                {
                    GameObject mCom = new GameObject(typeof(T).Name, typeof(T));
                    _mInstance = mCom.GetComponent<T>();
                }
                DontDestroyOnLoad(_mInstance.gameObject);
            }
            return _mInstance;
        }
        set
        {
            _mInstance = value as T;
        }
    }

    public static T Instance
    {
        get { return (T)mInstance; }
        set { mInstance = value; }
    }
}
