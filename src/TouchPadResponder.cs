/*
 * Callback signature for touch pad events, carrying screen, GUI and world positions.
 */
using UnityEngine;

public delegate void TouchPadDelegate(ROTD_TouchPad.TOUCH_EVENT touchEvent, Vector2 screenPosition,Vector3 guiPosition,Vector3 worldPosition);
