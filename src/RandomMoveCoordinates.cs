/*
 * Declares axis choices for random movement: none, one plane, or all three.
 */
using UnityEngine;
using UnityEngine.UI;

public enum RandomMoveCoordinates
{
    None, XY, XZ, YZ, XYZ
};
