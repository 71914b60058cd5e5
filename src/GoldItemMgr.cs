/*
 * Builds the shop's gold list by cloning a hidden template under a grid for each goods with ItemId
 * 1 that is shown in the shop. Start loads a BonusDialog prefab as a child if none was assigned,
 * hooks Close to the "GoldItemMgrClose" message and fills the list. OnDestroy removes that hook.
 * Open refills the list each time, and Close restores the normal time scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldItemMgr : MonoBehaviour {
    public GameObject goldItemPar;
    public UIGrid grid;
    public UIPanel panel;
    public BonusDialog bonus;
    private List<GameObject> goldItemList = new List<GameObject>();
	// Use this for initialization
	void Start () {
        // The template only serves as a source for clones, so it is hidden itself.
        goldItemPar.SetActive(false);
        if (bonus == null) {
            GameObject go = Instantiate(Resources.Load("Prefabs/BonusDialog")) as GameObject;
            go.transform.parent = gameObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            bonus = go.GetComponent<BonusDialog>();
        }
        Messenger.AddListener("GoldItemMgrClose", Close);
        Refresh();
	}
	
    void Update() {
    }

    private void Refresh() {
        // Clear destroys the previous clones first, so repeated Open calls do not pile up entries.
        Clear();
        List<Goods> goodsList = ResourcesMgr.Instance.GoodsList;
        foreach (Goods goods in goodsList) {
            if (goods.ItemId == 1 && goods.ShowInShop == true) {
                GameObject goldItemObj = Instantiate(goldItemPar, goldItemPar.transform.localPosition, goldItemPar.transform.localRotation) as GameObject;
                goldItemObj.transform.parent = grid.transform;
                goldItemObj.transform.localScale = goldItemPar.transform.localScale;
                goldItemObj.SetActive(true);
                GoldItem goldItem = goldItemObj.GetComponent<GoldItem>();
                goldItem.SetGoods(goods);
                // Each entry gets a back reference to this manager.
                goldItem.goldItemMgr = this;
                goldItemList.Add(goldItemObj);
            }
        }
        // The grid lays out the new children on its next update rather than at once.
        grid.repositionNow = true;
        panel.Refresh();
    }

    private void Clear() {
        foreach (GameObject goldItemObj in goldItemList) {
            Destroy(goldItemObj);
        }
        goldItemList.Clear();
    }

    public void Open() {
        gameObject.SetActive(true);
        Refresh();
    }

    public void Close() {
        gameObject.SetActive(false);
        // Closing sets Time.timeScale back to 1, while Open leaves it as it is.
        Time.timeScale = 1;
    }

    public void OnDestroy() {
        Messenger.RemoveListener("GoldItemMgrClose", Close);
    }

}
