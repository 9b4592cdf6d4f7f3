using UnityEngine;

/// <summary>
/// The pets walking in town; pets holds one template per pet, named by its index.
/// </summary>
public class CTownPetDirection : MonoBehaviour {
	public Transform pets;

	public void addPet (UserPet pet) {
		GameObject p = Instantiate (pets.FindChild (pet.itemindex).gameObject);
		p.name = pet.itemindex;
		p.transform.parent = transform;
		p.SetActive (true);
	}
}
