/*
 * Names eight movement patterns; each circular plane appears clockwise and counterclockwise.
 */
using UnityEngine;


public enum eMoveMethod
{
    LeftRight,
    UpDown,
    CircularXY_Clockwise, CircularXY_CounterClockwise,
    CircularXZ_Clockwise, CircularXZ_CounterClockwise,
    CircularYZ_Clockwise, CircularYZ_CounterClockwise
}
