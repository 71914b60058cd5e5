/*
 * Shows or hides the shop panel by moving it to the origin or back to where it started, and
 * switches the item list and the title to the chosen item type.
 */
using UnityEngine;

public class BuyModuleScript : BaseModuleScript {
    private Vector3 initPosition;

    private ItemType itemType;
    public GameObject itemInfoObj;
    public ItemInfoMgr itemInfoMgr;
    private ItemInfoMgr tmpItemInfoMgr;
    public TitleMgr titleMgr;
	// Use this for initialization
	void Start () {
        initPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void Open() {
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }
    public override void Close() {
        transform.localPosition = initPosition;
        gameObject.SetActive(false);
    }

    public void ShowItemInfoList(ItemType itemType) {
        // Picking the type already showing does nothing; since itemType starts at the enum's
        // default value, picking that type first does not refresh either.
        if (this.itemType != itemType) {
            this.itemType = itemType;
            itemInfoMgr.Refresh(itemType);
            titleMgr.Refresh(itemType);
        }
    }
}
