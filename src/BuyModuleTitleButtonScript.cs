/*
 * A shop tab button that swaps between chosen and unchosen sprite and label pairs, and on click
 * asks BuyModuleScript to show the list for its item type.
 */
using UnityEngine;

public class BuyModuleTitleButtonScript : MonoBehaviour {
    private ItemType itemType;

    public UIButton button;
    public UISprite choiceBackground;
    public UISprite unchoiceBackground;
    public UILabel choiceLabel;
    public UILabel unchoiceLabel;
    public BuyModuleScript buyModuleScript;
	// Use this for initialization
	void Start () {
        // The tab starts unchosen and stays so until Refresh is called with Choice.
        Refresh(TitleButtonStatus.Unchoice);
	}
	
    void Update() {
    }

    public void Refresh(TitleButtonStatus status) {
        if (status == TitleButtonStatus.Choice) {
            // The button's press tween is pointed at whichever background is visible, so the press
            // effect lands on the sprite actually shown.
            button.tweenTarget = choiceBackground.gameObject;
            choiceBackground.gameObject.SetActive(true);
            choiceLabel.gameObject.SetActive(true);
            unchoiceBackground.gameObject.SetActive(false);
            unchoiceLabel.gameObject.SetActive(false);
        }
        else {
            button.tweenTarget = unchoiceBackground.gameObject;
            choiceBackground.gameObject.SetActive(false);
            choiceLabel.gameObject.SetActive(false);
            unchoiceBackground.gameObject.SetActive(true);
            unchoiceLabel.gameObject.SetActive(true);
        }
    }

    void OnClick() {
        buyModuleScript.ShowItemInfoList(itemType);
    }

    public ItemType ItemType {
        get {
            return itemType;
        }
        set {
            itemType = value;
        }
    }
}
