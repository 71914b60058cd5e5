/*
 * Gives each subclass T one instance, kept in static fields that are separate for every closed T.
 * The getter reuses the cached object, adopts a single scene object of type T, or else builds a
 * new GameObject carrying T. The quit flag stops any searching or creating once the application is
 * closing.
 */
using UnityEngine;

//经过忘记销毁测试，发现单件模版中singleton没有始终指向某一对象
public class SingletonDestroyable<T> : MonoBehaviour where T : SingletonDestroyable<T>
{
    private static T _mInstance;
    private static bool IsShutDown = false;

    void OnApplicationQuit()
    {
        IsShutDown = true;
    }

    protected static SingletonDestroyable<T> mInstance
    {
        get
        {
            if (_mInstance == null && !IsShutDown) //防止游戏关闭时，还销毁单件，导致这时又实例化一个，从而报unity错了
            {
                T[] objs = FindSceneObjectsOfType(typeof(T)) as T[];
                if (objs.Length > 0)
                {
                    if (objs.Length == 1)
                    {
                        _mInstance = objs[0];
                        _mInstance.gameObject.name = typeof(T).Name;
                        return _mInstance;
                    }
                    else
                    {
                        // When several exist, all of them are destroyed and a fresh one is created
                        // below. Destroy takes effect at frame end, so the old objects linger
                        // until then.
                        Debug.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
                        for (int i = 0, len = objs.Length; i < len; i++)
                        {
                            Destroy(objs[i].gameObject);
                        }
                    }
                }
                GameObject mCom = new GameObject(typeof(T).Name, typeof(T));
                _mInstance = mCom.GetComponent<T>();
            }
            return _mInstance;

        }
        set
        {
            // A value that is not a T becomes null through the as cast, so the next get searches
            // again.
            _mInstance = value as T;
        }
    }
}
