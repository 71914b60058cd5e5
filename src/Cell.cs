using UnityEngine;

/// <summary>
/// One row of a CellMgr list: Refresh fills it from one element of the list.
/// </summary>
public abstract class Cell : MonoBehaviour
{
    public abstract void Refresh(object obj);
}
