/*
 * Fills one daily-login reward cell. It reads the day's state from Player's DailyLoginDic by the
 * DailyLogin Id and flattens the day's item dictionary into alternating id and amount entries. It
 * then shows one or two item icons with counts and switches the received, off and day sprites by
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyItem : MonoBehaviour {
	public UISprite receiveSprite;
	public UISprite[] paopaoSprite;
	public UISprite[] itemSprite;
	public UISprite offSprite; 
	public UISprite daySprite; 
	public UILabel[] amountLabel;  

	private int state;
	Dictionary<int,int> dailyLoginDic=new Dictionary<int, int>();
	Dictionary<int, int> dailyitemDic=new Dictionary<int, int>();
	private List<int> dailyitemList=new List<int>();

	public void SetUp(DailyLogin dailyLogin)
	{	
		dailyitemList.Clear ();
		dailyLoginDic=Player.Instance.DailyLoginDic;
		dailyitemDic=dailyLogin.ItemDic;

		//获取每日状态
		foreach(KeyValuePair<int,int> i in dailyLoginDic)
		{
			if(i.Key==dailyLogin.Id)
			{
				state=i.Value;
			}
		}

		// The list reads id, amount, id, amount, so a count of 4 means two items and 2 means one;
		// other counts set no icons.
		foreach(KeyValuePair<int,int> j in dailyitemDic)
		{
			dailyitemList.Add(j.Key);
			dailyitemList.Add(j.Value);
		}

		//从数据库获取数据
		if(dailyitemList.Count==4)
		{
			Item itemOne=ResourcesMgr.Instance.GetItem(dailyitemList[0]);
			Item itemTwo=ResourcesMgr.Instance.GetItem(dailyitemList[2]);
			itemSprite[0].spriteName=itemOne.Img;
			itemSprite[1].spriteName=itemTwo.Img;
			amountLabel[0].text="x"+dailyitemList[1];
			amountLabel[1].text="x"+dailyitemList[3];
			// Item types 1, 2 and 3 hide paopaoSprite; every other type shows it.
			if(itemOne.ItemType==1||itemOne.ItemType==2||itemOne.ItemType==3)
			{
				paopaoSprite[0].gameObject.SetActive(false);
			}else{
				paopaoSprite[0].gameObject.SetActive(true);
			}
			if(itemTwo.ItemType==1||itemTwo.ItemType==2||itemTwo.ItemType==3)
			{
				paopaoSprite[1].gameObject.SetActive(false);
			}else{
				paopaoSprite[1].gameObject.SetActive(true);
			}
		}
		if(dailyitemList.Count==2)
		{
			Item itemOne=ResourcesMgr.Instance.GetItem(dailyitemList[0]);
			itemSprite[0].spriteName=itemOne.Img;
			amountLabel[0].text="x"+dailyitemList[1];
			if(itemOne.ItemType==1||itemOne.ItemType==2||itemOne.ItemType==3)
			{
				paopaoSprite[0].gameObject.SetActive(false);
			}else{
				paopaoSprite[0].gameObject.SetActive(true);
			}
		}

		//根据每日状态
		switch (state)
		{
		// State 1 shows offSprite and receiveSprite, and states 2 and 3 hide both. If the Id is
		// missing from DailyLoginDic, state keeps its value from an earlier SetUp.
		case 1:
			offSprite.gameObject.SetActive(true);
			receiveSprite.gameObject.SetActive(true);
			daySprite.spriteName="dailyLogin_otherday";
			break;
		case 2:
			offSprite.gameObject.SetActive(false);
			receiveSprite.gameObject.SetActive(false);
			daySprite.spriteName="dailyLogin_today";
			break;
		case 3:
			offSprite.gameObject.SetActive(false);
			receiveSprite.gameObject.SetActive(false);
			daySprite.spriteName="dailyLogin_otherday";
			break;

		}

		// With no state-3 day, count stays 8 and day 7 gets the today sprite. If the first state-3
		// entry met is day 4, day 3 gets it instead, overriding the switch above.
		int count = 8;
		foreach (KeyValuePair<int,int> kv in dailyLoginDic)
		{
			if (kv.Value == 3)
			{
				count = kv.Key;
				break;
			}
		}
		if (dailyLogin.Id == count - 1)
		{
			daySprite.spriteName = "dailyLogin_today";
		}
	}

}
