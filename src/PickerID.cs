/*
 * Unity component holding an integer ID, default 1, editable in the Inspector.
 */
using UnityEngine;

public class PickerID : MonoBehaviour {

    public int ID = 1;
}
