/*
 * Draws an immediate-mode debug panel that edits static level settings. A top toggle reveals the
 * other controls. The LoadConfig button copies values from a LevelConfig component found by object
 * name. After that, the text fields, toggles and toolbars write their values back into the statics
 * on every GUI pass. Because the fields are static, other code reads them without a reference to
 * this component, and they keep their values after the component is destroyed.
 */
using UnityEngine;

public class LevelDebuger : MonoBehaviour
{
	public static bool UseDebuger;
	public static bool NeedTiming;
	public static float LimitTimeConfig = 60f;
	public static float TimeDeltaConfig = 1f;
	public static bool HasBoss;
	
	public static float FireCD = 5f;
	public static int FireCount = 1;
	public static FIRETYPE FireType;
	
	public static BOSSTYPE BossType = BOSSTYPE.STANDING;
	public static float Speed = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI()
	{
 		// The toggle result is stored in a static, so whether the panel shows is shared by every
 		// instance and persists across scenes.
 		UseDebuger = GUI.Toggle(new Rect(10, 0, 80, 30), UseDebuger,"");
		if(UseDebuger)
		{
			if(GUI.Button(new Rect(10,40,80,30),"LoadConfig"))
			{
				// If no object has this name, nothing changes and the current values stay.
				GameObject configObj = GameObject.Find("LevelConfig");
				if(configObj != null)
				{
					HasBoss = configObj.GetComponent<LevelConfig>().HasBoss;
					NeedTiming = configObj.GetComponent<LevelConfig>().NeedTiming;
					LimitTimeConfig = configObj.GetComponent<LevelConfig>().LimitTimeConfig;
					TimeDeltaConfig = configObj.GetComponent<LevelConfig>().TimeDeltaConfig;
					FireCD = configObj.GetComponent<LevelConfig>().FireCD;
					FireCount = configObj.GetComponent<LevelConfig>().FireCount;
					BossType = configObj.GetComponent<LevelConfig>().BossType;
					FireType = configObj.GetComponent<LevelConfig>().FireType;
				}
			}
			
			NeedTiming = GUI.Toggle(new Rect(10, 240, 80, 30), NeedTiming,"计时");
			HasBoss = GUI.Toggle(new Rect(10, 280, 80, 30), HasBoss,"Boss");
			
			// Each text field is re-parsed every GUI pass, so the static always holds the field's
			// latest numeric value.
			LimitTimeConfig = float.Parse(GUI.TextField(new Rect(10,80,80,30), LimitTimeConfig.ToString()));
			GUI.Label(new Rect(90,80,80,30),"时间限制");
			TimeDeltaConfig = float.Parse(GUI.TextField(new Rect(10,120,80,30), TimeDeltaConfig.ToString()));
			GUI.Label(new Rect(90,120,80,30),"时间减少");
			
			FireCD = float.Parse(GUI.TextField(new Rect(10,160,80,30), FireCD.ToString()));
			GUI.Label(new Rect(90,160,80,30),"发射CD");
			FireCount = int.Parse(GUI.TextField(new Rect(10,200,80,30), FireCount.ToString()));
			GUI.Label(new Rect(90,200,80,30),"发射数量");
			
			string[] fireTypeButtons = new string[]{"普通", "泡泡"};
			// The toolbar index is cast straight to FIRETYPE, so the label order must follow the
			// enum order: index 0 selects the enum's first value.
			FireType = (FIRETYPE)GUI.Toolbar(new Rect(10,320,210,30), (int)FireType, fireTypeButtons);
			
			string[] bossTypeButtons = new string[]{"移动","固定","闪现"};
			// BOSSTYPE is also cast from the toolbar index, so the three labels must match the
			// enum's first three values in order.
			BossType = (BOSSTYPE)GUI.Toolbar(new Rect(10,360,210,30), (int)BossType, bossTypeButtons);
			
			Speed = float.Parse(GUI.TextField(new Rect(10,400,80,30), Speed.ToString()));
			GUI.Label(new Rect(90,400,80,30),"移动速度");

		}
	}
}
