using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows what a purchase or a reward granted: one row "name xAmount" for each item, cloned from
/// the row template and laid out downwards from it. Close hides the dialog.
/// </summary>
public class BonusDialog : MonoBehaviour
{
    public UILabel itemPre;
    public float rowHeight = 40f;
    private List<GameObject> rowList = new List<GameObject>();

    /// <summary>
    /// rewards: item id to amount.
    /// </summary>
    public void Open(Dictionary<int, int> rewards)
    {
        gameObject.SetActive(true);
        itemPre.gameObject.SetActive(false);
        foreach (GameObject row in rowList)
        {
            Destroy(row);
        }
        rowList.Clear();
        foreach (KeyValuePair<int, int> kv in rewards)
        {
            GameObject row = Instantiate(itemPre.gameObject) as GameObject;
            row.transform.parent = itemPre.transform.parent;
            row.transform.localScale = itemPre.transform.localScale;
            row.transform.localPosition = itemPre.transform.localPosition + new Vector3(0, -rowHeight * rowList.Count, 0);
            row.SetActive(true);
            row.GetComponent<UILabel>().text = ResourcesMgr.Instance.GetItem(kv.Key).Name + " x" + kv.Value;
            rowList.Add(row);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
