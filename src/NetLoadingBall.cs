using UnityEngine;

/// <summary>
/// One ball of the net loading spinner: Move makes it hop once, up by height and back, in
/// duration seconds; Refresh puts it back where it stood.
/// </summary>
public class NetLoadingBall : MonoBehaviour
{
    public float height = 20f;
    public float duration = 0.3f;

    private Vector3 startPosition;
    private bool placed;
    private float time = -1f;
    private Callback onFinished;

    public void Refresh()
    {
        Place();
        time = -1f;
        onFinished = null;
        transform.localPosition = startPosition;
    }

    public void Move()
    {
        Move(null);
    }

    public void Move(Callback onFinished)
    {
        Place();
        this.onFinished = onFinished;
        time = 0f;
    }

    private void Place()
    {
        if (!placed)
        {
            startPosition = transform.localPosition;
            placed = true;
        }
    }

    private void Update()
    {
        if (time < 0f)
        {
            return;
        }
        time += Time.deltaTime;
        float t = Mathf.Min(time / duration, 1f);
        transform.localPosition = startPosition + Vector3.up * height * Mathf.Sin(t * Mathf.PI);
        if (t >= 1f)
        {
            time = -1f;
            Callback callback = onFinished;
            onFinished = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
