/*
 * Writes a pet's or weapon's name, level and stats into the TextMesh labels under this popup's
 * Labels child; pet names are translated, and pet stats come from CGameSystemManager.
 */
using UnityEngine;

/// <summary>
/// Fills the item popup's labels for a pet or a weapon.
/// </summary>
public class CUIPopupdatasetting : MonoBehaviour {

	public void setPetData (UserPet pet) {
		Transform labels = transform.FindChild ("Labels");
		labels.FindChild ("Name").GetComponent<TextMesh> ().text = CTransLateSystemManager.Instance.getTransLation (pet.itemindex) + "Lv " + (pet.strength + 1);
		// Each pet stat is its base plus strength times its per-level gain, so base 10, gain 3 and
		// strength 2 show "ATK + 16"; the level shown is strength + 1.
		labels.FindChild ("DisplayAtk").GetComponent<TextMesh> ().text = "ATK + " + (CGameSystemManager.Instance.getPetAtt (pet.itemindex) + (pet.strength * CGameSystemManager.Instance.getPetUpAtt (pet.itemindex)));
		labels.FindChild ("DisplayHp").GetComponent<TextMesh> ().text = "Hp + " + (CGameSystemManager.Instance.getPetHp (pet.itemindex) + (pet.strength * CGameSystemManager.Instance.getPetUpHp (pet.itemindex)));
	}

	public void setDataGacha (UserWeapon weapon) {
		Transform labels = transform.FindChild ("Labels");
		labels.FindChild ("Name").GetComponent<TextMesh> ().text = weapon.name + "Lv " + (weapon.strength + 1);
		labels.FindChild ("DisplayAtk").GetComponent<TextMesh> ().text = "ATK + " + weapon.atk;
	}
}
