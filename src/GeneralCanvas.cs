using UnityEngine;
using UnityEngine.UI;

#if UNITY_EDITOR
using UnityEditor;
#endif
	
[DisallowMultipleComponent]
public class GeneralCanvas : MonoBehaviour
{
	public static GeneralCanvas instance;
	public AudioClip lazerSound;
	[HideInInspector] public AudioSource[] audioSources;

	void Awake ()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else
		{
			Canvas canvas = instance.GetComponent<Canvas>();
			if (canvas.worldCamera == null)
				canvas.worldCamera = Camera.main;
			Destroy (gameObject);
		}
		audioSources = GetComponents<AudioSource> ();
	}
	
	public void PlayLazerSound ()
	{
		audioSources[1].clip = lazerSound;
		audioSources[1].Play ();
	}
}
