/*
 * A full-screen touch blocker. It starts hidden at zero scale. OpenShieldButton scales it to the
 * screen's pixel size and activates it, and CloseShieldButton shrinks and deactivates it.
 */
using UnityEngine;


/// <summary>
/// 盾牌,用来触摸时销毁拼图UI,或者吓跑旁边的鸟。
/// </summary>
public class ShieldButton : MonoBehaviour 
{
    private Vector3 realScale;
    private BoxCollider box;
    void Awake()
    {
		// The screen size is captured once, so later resolution changes do not affect it.
		realScale = new Vector3(Screen.width, Screen.height, 1);
        gameObject.transform.localScale = Vector3.zero;
    }

    #region 属性
    public BoxCollider BoxCollider
    {
        get
        {
            return box;
        }
    }

    #endregion

    #region 外部调用

    public void OpenShieldButton()
    {
        gameObject.transform.localScale = realScale;
        gameObject.SetActive(true);
    }


    public void CloseShieldButton()
    {
        gameObject.transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }
    #endregion

	// Update is called once per frame
    void Update()
    {
      
    }

}
