using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif
	
[DisallowMultipleComponent]
public class Shape : MonoBehaviour
{
	public int ID;
	public bool useNumbers;
	[HideInInspector] public int counter;
	[Range (0, 500)] public int threeStarsTimePeriod = 10;
	[Range (0, 500)] public int twoStarsTimePeriod = 20;

	void Start ()
	{
		counter = 0;
	}
}
