// Stand-in for ROTD_TouchPad, an outside touch-pad script: the game's files name only its nested
// event enum (the first parameter of TouchPadDelegate) and no value of it, and nothing raises it.
using UnityEngine;

public class ROTD_TouchPad : MonoBehaviour
{
    /// <summary>What happened to the finger; the game's files name no value.</summary>
    public enum TOUCH_EVENT
    {
    }
}
