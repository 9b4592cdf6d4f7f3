/*
 * Declares a seven-value fade-mode enum, four of whose values are tied to collisions.
 */
using UnityEngine;
using UnityEngine.UI;

public enum FadeInOutStatus
{
    In, Out, InOut, In_OutAfterCollision, InAfterCollision, OutAfterCollision, InOutAfterCollision
}
