using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list of cells: Refresh puts one copy of the cell template per element of the data
/// under the grid, in order, each filled by its Cell.Refresh, in place of the rows it had; the
/// grid lays them out and hides those outside the scroll view's clipping.
/// </summary>
public class CellMgr : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIBetterGrid grid;
    /// <summary>
    /// The row copied for each element, kept inactive outside the grid.
    /// </summary>
    public Cell cell;
    private List<Cell> cells = new List<Cell>();

    public void Refresh(List<object> data)
    {
        foreach (Cell old in cells)
        {
            old.transform.parent = null;
            Destroy(old.gameObject);
        }
        cells.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            GameObject go = Instantiate(cell.gameObject) as GameObject;
            // The grid orders its rows by name.
            go.name = i.ToString("D4");
            go.transform.parent = grid.transform;
            go.transform.localScale = cell.transform.localScale;
            go.SetActive(true);
            Cell row = go.GetComponent<Cell>();
            row.Refresh(data[i]);
            cells.Add(row);
        }
        grid.SortAlphabetically();
        scrollView.ResetPosition();
        grid.WrapContent();
    }
}
