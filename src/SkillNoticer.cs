using UnityEngine;
/// <summary>
/// 用于区分技能对象发射炮弹的类
/// </summary>
public class SkillNoticer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
