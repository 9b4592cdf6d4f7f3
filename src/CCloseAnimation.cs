using UnityEngine;

/// <summary>
/// Ends the draw of its gacha popup.
/// </summary>
public class CCloseAnimation : MonoBehaviour {
	public CUIPetGacha m_CUIPetGacha;

	public void close () {
		m_CUIPetGacha.close ();
	}
}
