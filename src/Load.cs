using UnityEngine;

/// <summary>
/// The modal spinner over the screen while a request runs: Open shows it (type 1: reaching the
/// server), Close hides it.
/// </summary>
public class Load : MonoBehaviour
{
    public UILabel tipLabel;

    public void Open(int type)
    {
        tipLabel.text = type == 1 ? "正在连接服务器..." : "加载中...";
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
