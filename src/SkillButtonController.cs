/*
 * Exposes three assignable GameObject references, ForzenButtonObj, FireButtonObj and
 * AjustButtonObj, one for each skill button.
 */
using UnityEngine;

/// <summary>
/// 技能按钮（冻结技能按钮，火焰技能按钮，瞄准偏移按钮）的控制器
/// </summary>
public class SkillButtonController : MonoBehaviour
{
    public GameObject ForzenButtonObj;
    public GameObject FireButtonObj;
    public GameObject AjustButtonObj;

    public void SetButton()
    {
   
    }

    void Update()
    {

    }


}
