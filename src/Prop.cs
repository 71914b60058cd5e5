/*
 * Shows one inventory item slot. SetUp fills the icon and "x amount" label from the item's
 * resource data, or hides the slot when given null. OpenPropInfo then hands the stored item to the
 * shared info panel and plays a punch animation on the background.
 */
using UnityEngine;

public class Prop : MonoBehaviour 
{
	public UISprite propSprite;
	public UILabel propNumber;
	public BoxCollider boxCollider;

	public PropInfo propInfo;
	public GameObject bgObj;

	private PlayerItem _playerItem;

	public void SetUp(PlayerItem playerItem)
	{
		// Closes any open description whenever the slot is refreshed.
		propInfo.gameObject.SetActive(false);

        if (playerItem != null)
        {
            _playerItem = playerItem;
            Item item = ResourcesMgr.Instance.GetItem(playerItem.ItemId);

            SetActive(true);
            propSprite.spriteName = item.Img;
            propNumber.text = "x " + playerItem.Amount;

            UISpriteData sprite = propSprite.atlas.GetSprite(item.Img);
            // A sprite missing from the atlas keeps its previous size.
            if (sprite == null)
                return;
            // Fits the icon into an 86-pixel box while keeping its ratio: a 172x86 sprite gives 2,
            // so it is 86 wide and 43 high.
            float _scale = (float)sprite.width / sprite.height;
            if (_scale > 1)
            {
                propSprite.width = 86;
                propSprite.height = (int)(86 / _scale);
            }
            else
            {
                propSprite.width = (int)(86 * _scale);
                propSprite.height = 86;
            }
        }
        else
            SetActive(false);
	}

    void SetActive(bool flag)
    {
        propSprite.gameObject.SetActive(flag);
        propNumber.gameObject.SetActive(flag);
        boxCollider.enabled = flag;
    }

	void Start () 
	{
	
	}

	public void OpenPropInfo()
	{
		propInfo.SetUp(_playerItem, transform);
		ButtonAnim();
	}

	void ButtonAnim()
	{
		// Stopping the running punch and resetting the scale before restarting keeps repeated taps
		// from compounding the scale.
		iTween.StopByName(bgObj, bgObj.name);
		bgObj.transform.localScale = Vector3.one;
		Invoke("ButtonAnim1", 0.01f);
	}

	void ButtonAnim1()
	{
		iTween.PunchScale(bgObj, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.1f), "time", 1.5f, 
		                                     "name", bgObj.name));
	}
}
