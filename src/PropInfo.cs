/*
 * Shows an item's name and description in a panel placed offset from the slot that opened it,
 * until Sure hides it again.
 */
using UnityEngine;

public class PropInfo : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel infoLabel;

	public void SetUp(PlayerItem playerItem, Transform transform)
	{
		// A null item leaves the panel unchanged.
		if (playerItem != null)
		{
			gameObject.SetActive(true);
			gameObject.transform.localPosition = transform.localPosition + new Vector3(20, -100, 0);

			Item item = ResourcesMgr.Instance.GetItem(playerItem.ItemId);

            nameLabel.text = item.Name;
            infoLabel.text = item.Description;
		}
	}

	void Start () 
	{
	
	}

	public void Sure()
	{
		gameObject.SetActive(false);
	}
}
