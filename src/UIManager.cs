/*
 * Keeps one UI camera alive across scene loads once the tutorial flag is 1 and the scene name
 * lacks "Chapter0". Static fields let other code show that camera and destroy the bosshp and Draw
 * objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIManager : MonoBehaviour {
 
	public static GameObject UICameraGame;
    public static UIManager m_UIManager;
    public GameObject m_UICameraGame;

	public static GameObject bosshp;
	public static GameObject Draw;

    bool checktuto()
    {
        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        if (sceneName.Contains("Chapter0"))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

	IEnumerator Start () {
		yield return new WaitForEndOfFrame ();
        Debug.Log(PlayerPrefs.GetInt("tuto"));
        Debug.Log(checktuto());
        // Only the first instance that passes both checks becomes the singleton; any other
        // instance destroys just this component, not its GameObject.
        if (m_UIManager == null && PlayerPrefs.GetInt("tuto")==1 && checktuto())
        {
			m_UIManager = this;
			UICameraGame = Instantiate (m_UICameraGame);
            DontDestroyOnLoad(UICameraGame);
            // Stays hidden until UICamerainit runs.
            UICameraGame.SetActive(false);
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this);
        }
	}

	public static void UICamerainit()
	{
		// Shows the kept UI camera and runs the per-scene setup its Start skipped.
		UICameraGame.SetActive(true);
		UICameraGame.GetComponent<CUIController>().init();
	}

	/// <summary>
	/// Nulling each field after Destroy makes later calls skip objects already removed.
	/// </summary>
	public static void Removeaddobj ()
	{
		if (bosshp !=null)
		{
			Destroy (bosshp);
			bosshp = null;
		}
		if (Draw != null)
		{
			Destroy (Draw);
			Draw = null;
		}
	}
}
