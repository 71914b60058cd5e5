/*
 * A Unity component that stores one weekly task's id, day, description, stage id and an int-to-int
 * item map, all readable and writable through unchecked properties.
 */
using UnityEngine; 
using System.Collections.Generic; 
public class WeekTasks : MonoBehaviour {

	private int id;
	private string day;
	private string description;
	private int stageId; 
	/// <summary>
	/// Starts empty, so ItemDic is non-null until a caller assigns another map.
	/// </summary>
	private Dictionary<int,int> itemDic = new Dictionary<int, int>();
	
	public int Id{
		get {
			return id;
		}
		set {
			id = value;
		}
	}
	public string Day{
		get {
			return day;
		}
		set {
			day = value;
		}
	}
	public string Description{
		get {
			return description;
		}
		set {
			description = value;
		}
	}
	public int StageId{
		get {
			return stageId;
		}
		set {
			stageId = value;
		}
	}

	public Dictionary<int,int> ItemDic{
		get {
			return itemDic;
		}
		set {
			// Replaces the stored reference, so later changes to the caller's dictionary show
			// here.
			itemDic = value;
		}
	}
}
