using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A popup whose visible part is its "Body" child, which the dialog sets in Awake: Open shows the
/// body, Close hides it. The dialog manager keeps the dialogs put on it, in the order opened.
/// </summary>
public class BaseDialog : MonoBehaviour
{
    private static readonly List<BaseDialog> baseDialogMgr = new List<BaseDialog>();

    public GameObject Body;

    public void Open()
    {
        Body.SetActive(true);
    }

    public void Close()
    {
        Body.SetActive(false);
    }

    public void PutToBaseDialogMgr()
    {
        baseDialogMgr.Remove(this);
        baseDialogMgr.Add(this);
    }

    public void RemoveFromBaseDialogMgr()
    {
        baseDialogMgr.Remove(this);
    }
}
