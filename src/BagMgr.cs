/*
 * Builds a 16-slot bag dialog from the player's item dictionary. SetUp clears the previous slots,
 * copies the items into a list padded with nulls, clones the hidden prefab once per slot under the
 * grid, and moves each clone to a fixed row and column offset. OpenBag runs Awake's one-time Body
 * lookup if it hasn't run yet, rebuilds the slots and opens the dialog. It also registers the
 * dialog in LevelChooseController's forbid dictionary under its ToString key, and CloseBag removes
 * that same key.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagMgr : BaseDialog {
	public Prop propPre;
	public GameObject grid;
	public GameObject bagObj;
	private float pointY;
	private List<PlayerItem> playerItemList = new List<PlayerItem>();
	private List<Prop> propList = new List<Prop> ();
	private bool isInited;
	private List<PlayerItem> allPlayerItemList = new List<PlayerItem>();


	public void SetUp()
	{
		Clear();
		Dictionary<int, PlayerItem> dic = Player.Instance.GetPlayerItemDic ();
		foreach (KeyValuePair<int, PlayerItem> kv in dic)
		{
			playerItemList.Add(kv.Value);
		}
		// The bag is a fixed 4x4 grid. Empty slots are padded with null up to 16. With more than
		// 16 items the first 16 fill it.
		if (playerItemList.Count > 16) playerItemList.RemoveRange(16, playerItemList.Count - 16);
		if (playerItemList.Count<=16)
		{
			for (int i = 0; i < playerItemList.Count; i++)
			{
				allPlayerItemList.Add(playerItemList[i]);
			}
			for (int i = playerItemList.Count; i < 16; i++)
			{
				allPlayerItemList.Add(null);
			}
		}
		foreach(PlayerItem pi in allPlayerItemList)
		{
			// The parent is set before scale and position are copied, so those copied values are
			// read relative to the grid.
			GameObject obj= Instantiate(propPre.gameObject) as GameObject;
			obj.transform.parent=grid.transform;
			obj.transform.localScale=propPre.transform.localScale;
			obj.transform.localPosition=propPre.transform.localPosition;
			obj.SetActive (true);
			Prop p = obj.GetComponent<Prop>();
			p.SetUp(pi);
			propList.Add(p);
		}
		// Clones were activated one by one above, so hiding the prefab leaves them visible.
		propPre.gameObject.SetActive(false);

		for(int i=0;i<propList.Count;i++)
		{
			// Slots are placed row by row: for example, i = 6 gives row 1 and column 2, which is
			// position (59.61, 34.7, 0).
			int row=i/4;
			int column=i%4;
			switch(row)
			{
			case 0:
				pointY=148.4f;
				break;
			case 1:
				pointY=34.7f;
				break;
			case 2:
				pointY=-76.7f;
				break;
			case 3:
				pointY=-190.6f;
				break;
			}
			switch(column)
			{
			case 0:
				propList[i].transform.localPosition=new Vector3(-172.8f,pointY,0);
				break;
			case 1:
				propList[i].transform.localPosition=new Vector3(-57.6f,pointY,0);
				break;
			case 2:
				propList[i].transform.localPosition=new Vector3(59.61f,pointY,0);
				break;
			case 3:
				propList[i].transform.localPosition=new Vector3(175.15f,pointY,0);
				break;
			}
		}
	
	}
	/// <summary>
	/// Because the lists are reused, a second SetUp without this would add 16 more slots beside the
	/// old ones.
	/// </summary>
	private void Clear()
	{
		foreach(Prop p in propList)
		{
			if(p!=null)
			{
				Destroy(p.gameObject);
			}
		}
		playerItemList.Clear ();
		propList.Clear ();
		allPlayerItemList.Clear();
	}
	void Awake()
	{
		// This flag lets OpenBag's own Awake call and Unity's call look up Body only once.
		if(!isInited)
		{
			Body=transform.Find("Body").gameObject;	

			isInited=true;
		}
	}
	void Start()
	{
		
	}

	public void OpenBag()
	{
		if(!isInited)
		{
			Awake();
		}
		SetUp ();
		Open();
		// The key must match the one CloseBag removes, or the entry stays behind.
		LevelChooseController.PutForbitDic(this.ToString(),1);
	}
	
	public void CloseBag()
	{
		Close();
		LevelChooseController.RemoveForbitDic (this.ToString());
	}

}
