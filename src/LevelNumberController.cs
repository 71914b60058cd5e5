using UnityEngine;

/// <summary>
/// Shows how far the player has come: the furthest stage reached.
/// </summary>
public class LevelNumberController : MonoBehaviour
{
    public UILabel numberText;

    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        numberText.text = Player.Instance.MaxStageId.ToString();
    }
}
