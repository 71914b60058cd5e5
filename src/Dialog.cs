using UnityEngine;

/// <summary>
/// The message box: Open shows the message with OK and Cancel, OpenSingle with OK only. OK closes
/// the box and runs the callback given with the message; Cancel only closes it.
/// </summary>
public class Dialog : MonoBehaviour
{
    public UILabel messageLabel;
    /// <summary>
    /// The Cancel button, shown by Open only.
    /// </summary>
    public GameObject cancelButton;
    private Callback callback;

    public void Open(string message, Callback callback)
    {
        Show(message, callback, true);
    }

    public void OpenSingle(string message, Callback callback)
    {
        Show(message, callback, false);
    }

    private void Show(string message, Callback callback, bool withCancel)
    {
        messageLabel.text = message;
        this.callback = callback;
        cancelButton.SetActive(withCancel);
        gameObject.SetActive(true);
    }

    public void OK()
    {
        gameObject.SetActive(false);
        Callback done = callback;
        callback = null;
        if (done != null)
            done();
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
        callback = null;
    }
}
