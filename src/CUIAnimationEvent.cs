using UnityEngine;

/// <summary>
/// Animation events of the drawn pet and the sword, handed on to the gacha.
/// </summary>
public class CUIAnimationEvent : MonoBehaviour {
	public CUIPetGacha m_CUIPetGacha;

	public void setData () {
		m_CUIPetGacha.setData ();
	}

	public void NextEvent () {
		m_CUIPetGacha.NextEvent ();
	}
}
