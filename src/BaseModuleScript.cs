/*
 * Gives screen modules shared setup when they wake and lets them open other modules through the
 * main scene's script. Subclasses override Open, Close and Refresh.
 */
using UnityEngine;

public class BaseModuleScript : MonoBehaviour
{
    MainSceneScript mainSceneScript;
    // Use this for initialization
    public virtual void Awake()
    {
        // The UIRoot/Camera/Panel object must already exist with a MainSceneScript, since
        // OpenModule relies on it.
        mainSceneScript = GameObject.Find("UIRoot/Camera/Panel").GetComponent<MainSceneScript>();
        Time.timeScale = 1;
        transform.localScale = PanelAdaptionScript.GetLocalScale();
    }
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
