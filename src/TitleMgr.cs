/*
 * Keeps three tab buttons for lives, gold and diamonds in step. Start tags each button with its
 * item type. Refresh marks the button that matches the given type as chosen and the others as not
 * chosen.
 */
using UnityEngine;

public class TitleMgr : MonoBehaviour {
	public BuyModuleTitleButtonScript liveButton;
	public BuyModuleTitleButtonScript goldButton;
	public BuyModuleTitleButtonScript diamondButton;

	// Use this for initialization
	void Start () {
		liveButton.ItemType = ItemType.Live;
		goldButton.ItemType = ItemType.Gold;
		diamondButton.ItemType = ItemType.Diamond;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Refresh(ItemType itemType) {
		BuyModuleTitleButtonScript script = null;

		switch (itemType) {
		case ItemType.Diamond:
			script = diamondButton;
			break;

		case ItemType.Gold:
			script = goldButton;
			break;

		case ItemType.Live:
			script = liveButton;
			break;
		}
		// All three are reset before the match is set, so only one ends up chosen.
		liveButton.Refresh(TitleButtonStatus.Unchoice);
		goldButton.Refresh(TitleButtonStatus.Unchoice);
		diamondButton.Refresh(TitleButtonStatus.Unchoice);
		script.Refresh(TitleButtonStatus.Choice);
	}
}
