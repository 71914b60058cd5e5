using UnityEngine;

/// <summary>
/// 星级显示: the star rating shown under a level button. LevelButton finds it among its children
/// and hides it, showing its number label instead.
/// </summary>
public class StarShower : MonoBehaviour
{
}
