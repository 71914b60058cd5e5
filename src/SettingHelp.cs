/*
 * Builds the help list once in Start. For each item whose SkillId is in a fixed set of twelve ids,
 * it adds that skill's SkillInfo, then hands the whole list to cellMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingHelp : MonoBehaviour
{
	public CellMgr cellMgr;
	// Use this for initialization
	void Start () 
	{
		List<object> list = new List<object>();
		// The list gets one entry per matching item, so two items with the same skill give two
		// entries.
		foreach (Item item in ResourcesMgr.Instance.ItemList) 
		{
			if(item.SkillId != 0)
			{
				int skillId = item.SkillId;
				if(skillId == 1 || skillId == 2 || skillId == 9  || skillId == 21
				   || skillId == 22 || skillId == 23 || skillId == 24
				   || skillId == 25 || skillId == 26 || skillId == 27
				   || skillId == 28 || skillId == 29)
				{
					SkillInfo skillInfo = ResourcesMgr.Instance.GetSkillInfo(skillId);
					list.Add(skillInfo);
				}
			}
		}
		cellMgr.Refresh (list);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnEnable()
	{
		LevelChooseController.PutForbitDic(this.ToString(), 1);
		// Scrolls the list back to its start each time the panel is shown.
		cellMgr.scrollView.SetDragAmount (0, 0, false);
	}

	void OnDisable()
	{
		LevelChooseController.RemoveForbitDic(this.ToString());
	}

	public void Close()
	{
		gameObject.SetActive (false);
	}

}
