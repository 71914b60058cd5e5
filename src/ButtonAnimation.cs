using UnityEngine;

/// <summary>
/// Draws the eye to a button: its scale swings a little around its resting scale.
/// </summary>
public class ButtonAnimation : MonoBehaviour
{
    public float amount = 0.05f;
    public float speed = 6f;
    private Vector3 initScale;

    void Awake()
    {
        initScale = transform.localScale;
    }

    void Update()
    {
        transform.localScale = initScale * (1f + amount * Mathf.Sin(Time.time * speed));
    }

    void OnDisable()
    {
        transform.localScale = initScale;
    }
}
