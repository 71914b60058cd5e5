/*
 * Base class for UI modules. Awake finds the MainSceneScript at a fixed hierarchy path, resets the
 * time scale and applies the panel's adaptive scale; OpenModule forwards requests to that script.
 */
using UnityEngine;

public class BaseModuleScript : MonoBehaviour
{
    protected MainSceneScript mainSceneScript;

    public virtual void Awake()
    {
        // Subclasses that override Awake must call it, or mainSceneScript stays null and
        // OpenModule throws.
        mainSceneScript = GameObject.Find("UIRoot/Camera/Panel").GetComponent<MainSceneScript>();
        Time.timeScale = 1.0f;
        transform.localScale = PanelAdaptionScript.GetLocalScale();
    }

    // Use this for initialization
    void Start()
    {

    }

    public virtual void Open()
    {

    }

    public virtual void Close()
    {
    }

    public void OpenModule(Module module, object param)
    {
        mainSceneScript.OpenModule(module, param);
    }

    void OnEnable()
    {

    }

    public virtual void Refresh()
    {

    }
}
