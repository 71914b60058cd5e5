/*
 * Fills a scrolling list with one entry for each goods of the selected item type that is shown in
 * the shop. Refresh destroys the old entries and the old grid copy, clones the template grid and
 * fills the clone, so the original grid stays empty. LoadItemInfoList adds entries to the current
 * clone, or builds one through Refresh if none exists. The panel's position and clip offset are
 * reset so the list opens scrolled to its start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemInfoMgr : MonoBehaviour  {
    public GameObject itemInfoObj;
    public UIGrid grid;

    private UIGrid tmpGrid;

    public UIPanel panel;
    private Vector3 initPosition;
    private Vector4 initClipRange;

    public UIScrollView scrollView;

    private List<GameObject> itemInfoList = new List<GameObject>();
	// Use this for initialization
	void Start () {
        // The entry template is hidden, and each clone is made active when it is added.
        itemInfoObj.SetActive(false);
        // The panel's starting position is stored so initPanel can undo any scrolling later.
        initPosition = panel.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// If no working grid exists yet, Refresh builds one and loads the list in its place.
    /// </summary>
    public void LoadItemInfoList(ItemType itemType) {
        if (tmpGrid == null) {
            Refresh(itemType);
            return;
        }
        // Entries are added without clearing, so calling this twice on the same grid duplicates
        // them.
        List<Goods> goodsList = ResourcesMgr.Instance.GoodsList;
        foreach (Goods goods in goodsList) {
            if (goods.ItemType == itemType && goods.ShowInShop == true) {
                GameObject itemInfoObj = Instantiate(this.itemInfoObj, this.itemInfoObj.transform.localPosition, this.itemInfoObj.transform.localRotation) as GameObject;
                itemInfoObj.transform.parent = tmpGrid.transform;
                itemInfoObj.transform.localScale = this.itemInfoObj.transform.localScale;
                itemInfoObj.SetActive(true);
                ItemInfo itemInfo = itemInfoObj.GetComponent<ItemInfo>();
                itemInfo.SetGoods(goods);
                itemInfoList.Add(itemInfoObj);
            }
        }
        tmpGrid.Reposition();
    }

    public void Refresh(ItemType itemType) {
        DestoryItemInfoList();
        initPanel();
        // The grid itself is cloned and left untouched, so it serves as a clean template for each
        // refresh.
        GameObject gridObj = Instantiate(grid.gameObject) as GameObject;
        gridObj.transform.parent = grid.transform.parent;
        gridObj.transform.localPosition = grid.transform.localPosition;
        gridObj.transform.localScale = grid.transform.localScale;
        tmpGrid = gridObj.GetComponent<UIGrid>();
        LoadItemInfoList(itemType);
        // The panel is reset again after the new entries are added.
        initPanel();
    }
    public void DestoryItemInfoList() {
        foreach (GameObject go in itemInfoList) {
            Destroy(go);
        }
        itemInfoList.Clear();
        // Destroy takes effect at the end of the frame; Refresh replaces tmpGrid straight after
        // this call.
        if (tmpGrid != null) {
            Destroy(tmpGrid.gameObject);
        }
    }

    private void initPanel() {
        panel.transform.localPosition = initPosition;
        // Zeroing the clip offset together with restoring the position undoes the scroll view's
        // offset.
        panel.clipOffset = Vector2.zero;
    }
}
