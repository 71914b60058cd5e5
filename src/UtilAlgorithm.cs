/*
 * Static helpers for game code: a clamp on frame time, a colour table by kind, a range check for
 * normal kinds, a random pick among shootable kinds, and the current stage lookup.
 */
using UnityEngine;
using System.Collections.Generic;
public class UtilAlgorithm {
	
	static Dictionary<int,Color> colorDic = new Dictionary<int,Color>();
	public static int PUSHKIND = 0;
	public static int RUNKIND = 1;
	
    public static int KINDCOUNT = 6;
	
	#region INLINE
	public static float GetDeltaTime()
	{
		float t = Time.deltaTime;
		// Capping at 0.033 s (one frame at 30 fps) stops a long hitch from moving things in one
		// big jump.
		if(t > 0.033f)
		{
			t = 0.033f;
		}
		return t;
	}
	
	public static void InitDic()
	{
		// Clearing first lets InitDic run again without duplicate keys. Until it runs,
		// GetColorByKind returns white.
		colorDic.Clear();
		colorDic.Add(1,new Color(0.9f,0.4f,0.1f,1));
		colorDic.Add(2,Color.yellow);
		colorDic.Add(3,new Color(0,0.8f,1,1));
		colorDic.Add(4,Color.red);
		colorDic.Add(5,new Color(0.9f,0,1,1));
		colorDic.Add(6,Color.green);
		colorDic.Add(9,Color.red);
	}
	
	public static Color GetColorByKind(int kind)
	{
		if(colorDic.ContainsKey(kind))
		{
			return colorDic[kind];
		}
		
		return Color.white; 
	}
	
	public static bool IsNormalBird(int kind){
		// Only kinds 1 to 6 are normal. Kind 0 and kind 9 are not.
		return kind <= KINDCOUNT && kind > 0;
	}
	
	public static int GetRandomKind()
	{
		int kind=1;
        List<int> m = MonsterListMgr.Instance.GetShootableMonster();
        kind = m[Random.Range(0, m.Count)];
		
		return kind;
	}
	
	public static Stage GetCurStage()
	{
        Stage curStage = null;
        if (LevelMgr.Instance.GetCurLevel() < 0)
        {
            // A negative level maps to the stage at chapter -1, level 1.
            curStage = ResourcesMgr.Instance.GetStage(-1, 1);
        }else{
			curStage = ResourcesMgr.Instance.GetStage(LevelMgr.Instance.CurChapter,LevelMgr.Instance.GetCurLevel());
		}
        if (curStage == null)
        {
            // The failure is only logged, and null is still returned.
            Debug.LogError("Get stage failed!<<<<");
        }
		return curStage;
	}

	#endregion
}
