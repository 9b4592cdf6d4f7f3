/*
 * An empty Unity component with no fields or methods.
 */
using UnityEngine;

/// <summary>
/// Unity allows only one such component per GameObject.
/// </summary>
[DisallowMultipleComponent]
public class DotCreator : MonoBehaviour
{
}
