/*
 * Exercises the gacha flow through the scene: entry popups that check dia and inventory and charge
 * a price, then pet and weapon draws that branch on whether the drawn item is new, owned, or at
 * its strength cap. Each draw helper activates the PetGacha object, starts a normal draw, then
 * calls setData on the spawned animation event, which brings the reveal up without waiting for the
 * clip. After a reveal, ButtonEvent picks an action by index (0 strengthen or sell, 1 close, 2
 * get) and NextEvent applies it, so most tests call the two in that order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaEntryTests : SceneTest
{
	[Fact]
	public void ConfirmedDrawsPayTheirPriceInDia()
	{
		// 40 dia covers the 12-dia weapon draw and then the 20-dia gold pet draw, leaving 28 and
		// then 8.
		Player.dia = 40;
		UI.popupgacha();
		CPublicPopup popup = CPublicPopup.Instance;
		Assert.True(popup.gameObject.activeInHierarchy);
		Assert.Equal("Draw a weapon?", popup.text.text);
		Assert.Equal("12", popup.price.text);
		popup.ok();
		Assert.Equal(28, Player.dia);
		// lastprice keeps the price of the last confirmed draw; PetAtItsCapSellsForTheLastPrice
		// relies on it as the sale value.
		Assert.Equal(12, popup.lastprice);
		Assert.False(popup.gameObject.activeInHierarchy);
		// A confirmed weapon draw opens UI/gacha and leaves UI/DepthGacha closed.
		Assert.True(Obj("UI/gacha").activeSelf);
		Assert.False(Obj("UI/DepthGacha").activeSelf);

		UI.popupgoldpet();
		popup.ok();
		Assert.Equal(8, Player.dia);
		Assert.Equal(20, popup.lastprice);
		Assert.True(Obj("UI/PetGacha").activeSelf);
		Assert.Equal("egg_gold", Get<CUIPetGacha>("UI/PetGacha").EggMaterial.mainTexture.name);
		// The spent dia must survive a restart, so the charge is saved as well as applied.
		Restart();
		Assert.Equal(8, Player.dia);
	}

	[Fact]
	public void TooFewDiaOnlyTells()
	{
		// 19 dia is not enough for a pet draw, so the popup only informs: the dia icon is hidden,
		// and ok changes neither dia nor the pet gacha.
		Player.dia = 19;
		UI.popuppet();
		CPublicPopup popup = CPublicPopup.Instance;
		Assert.Equal("Not enough dia.", popup.text.text);
		Assert.False(popup.dia.activeSelf);
		popup.ok();
		Assert.Equal(19, Player.dia);
		Assert.False(Obj("UI/PetGacha").activeSelf);
	}

	[Fact]
	public void NineteenWeaponsFillTheInventory()
	{
		Player.dia = 100;
		// Nineteen owned weapons count as a full inventory, so the weapon draw is refused before
		// any dia is taken, even though 100 would cover it.
		for (int i = 0; i < 19; i++) CPrefabManager.Instance.userweapons.Add(new UserWeapon("Sword", "sw_basic", 100, 2, 0, 10, 0));
		UI.popupgacha();
		Assert.Equal("Your inventory is full.", CPublicPopup.Instance.text.text);
		Assert.True(CPublicPopup.Instance.gameObject.activeInHierarchy);
		CPublicPopup.Instance.ok();
		Assert.Equal(100, Player.dia);
		Assert.False(Obj("UI/gacha").activeSelf);
	}
}

public class PetDrawTests : SceneTest
{
	CUIPetGacha gacha { get { return Get<CUIPetGacha>("UI/PetGacha"); } }

	void Draw()
	{
		Obj("UI/PetGacha").SetActive(true);
		gacha.PetGachaStart("nomal");
		// The spawned pet sits two levels under body, and its animation event must be fired for
		// the result labels and buttons to be set.
		gacha.body.GetChild(0).GetChild(0).GetComponent<CUIAnimationEvent>().setData();
	}

	/// <summary>
	/// Owns both drawable pets, so any draw lands on an owned one; the 3 passed before strength is
	/// the cap a new pet gets, so Own(3) puts both at their cap.
	/// </summary>
	void Own(int strength)
	{
		foreach (string pet in new[] { "pet_cat", "pet_dog" }) CPrefabManager.Instance.userpets.Add(new UserPet(pet, pet, 3, strength));
	}

	[Fact]
	public void NewPetJoinsTownAndSave()
	{
		Draw();
		UserPet pet = Assert.Single(CPrefabManager.Instance.userpets);
		Assert.Equal(0, pet.strength);
		Assert.Equal(3, pet.maxstrength);
		// A new pet also appears in the town under its item index and becomes the default pet.
		Assert.NotNull(Obj("UI/Objects/Town/" + pet.itemindex));
		Assert.Equal(pet.itemindex, CPrefabManager.Instance.default_pet.name);
		Assert.True(gacha.okbutton_Pet.activeSelf);
		Assert.False(gacha.strengthbutton_Pet.activeSelf);
		// A new item's icon starts at scale zero and only grows once closing begins.
		Assert.Equal(Vector3.zero, gacha.Item_Icon_Pet.transform.localScale);
		Assert.True(Obj("UI/PetGacha/gachapopup_r").activeSelf);
		string atk = pet.itemindex == "pet_cat" ? "ATK + 10" : "ATK + 15";
		Assert.Equal(atk, Get<TextMesh>("UI/PetGacha/gachapopup_r/Item/Labels/DisplayAtk").text);
		// The sorting order is applied one frame after the reveal.
		Frames(1);
		Assert.Equal(42, gacha.body.GetChild(0).GetComponentInChildren<Renderer>().sortingOrder);

		// Closing waits for the icon to grow, then the popup is idle again.
		gacha.ButtonEvent(1);
		gacha.NextEvent();
		Assert.True(gacha.Item_Icon_Pet.GetComponent<Animator>().GetBool("Sizeup"));
		// The popup is still open 45 frames after closing starts and gone by frame 55, with the
		// spawned pet removed from body.
		Frames(45);
		Assert.True(Obj("UI/PetGacha").activeSelf);
		Frames(10);
		Assert.False(Obj("UI/PetGacha").activeSelf);
		Assert.Equal(0, gacha.body.childCount);
		Restart();
		Assert.Equal(pet.itemindex, Assert.Single(CPrefabManager.Instance.userpets).itemindex);
	}

	[Fact]
	public void OwnedPetAddsNothingAndOffersStrengthen()
	{
		Own(0);
		Draw();
		Assert.Equal(2, CPrefabManager.Instance.userpets.Count);
		Assert.True(gacha.strengthbutton_Pet.activeSelf);
		Assert.False(gacha.okbutton_Pet.activeSelf);
		// An owned pet is not spawned in the town again.
		Assert.Equal(0, Obj("UI/Objects/Town").transform.childCount);
	}

	[Fact]
	public void StrengthenRaisesThePetOneLevel()
	{
		Own(0);
		Draw();
		gacha.ButtonEvent(0);
		Assert.True(gacha.body.GetChild(0).GetComponentInChildren<Animator>().GetBool("go"));
		gacha.NextEvent();
		UserPet pet = CPrefabManager.Instance.userpets.Single(p => p.strength == 1);
		bool cat = pet.itemindex == "pet_cat";
		// Strength 0 to 1 raises cat ATK from 10 to 12 (+2) and dog ATK from 15 to 18 (+3); the
		// name shows Lv 2, so the shown level is strength plus one.
		Assert.Equal(cat ? "ATK + 12" : "ATK + 18", Get<TextMesh>("UI/PetGacha/gachapopup_r/Item/Labels/DisplayAtk").text);
		Assert.Equal(cat ? "Hp + 320" : "Hp + 425", Get<TextMesh>("UI/PetGacha/gachapopup_r/Item/Labels/DisplayHp").text);
		Assert.Equal(cat ? "<color=lime>( +2 ) </color>" : "<color=lime>( +3 ) </color>", Get<TextMesh>("UI/PetGacha/gachapopup_r/Item/Labels/AddAtk").text);
		Assert.Equal((cat ? "Cat" : "Dog") + "Lv 2", Get<TextMesh>("UI/PetGacha/gachapopup_r/Item/Labels/Name").text);

		// The next tap closes at once.
		gacha.ButtonEvent(0);
		Assert.False(Obj("UI/PetGacha").activeSelf);
		Assert.Equal("", Get<TextMesh>("UI/PetGacha/gachapopup_r/Item/Labels/AddAtk").text);
	}

	[Fact]
	public void PetAtItsCapSellsForTheLastPrice()
	{
		Own(3);
		// Dia starts this test at zero and ends at exactly the 20 set here, so the sale pays
		// lastprice and nothing more.
		CPublicPopup.Instance.lastprice = 20;
		Draw();
		gacha.ButtonEvent(0);
		Assert.True(gacha.body.GetChild(0).GetComponentInChildren<Animator>().GetBool("GetDia"));
		gacha.NextEvent();
		Assert.Equal(20, Player.dia);
		Frames(26);
		Assert.False(Obj("UI/PetGacha").activeSelf);
	}
}

public class WeaponDrawTests : SceneTest
{
	CUIPetGacha gacha { get { return Get<CUIPetGacha>("UI/PetGacha"); } }

	void Draw()
	{
		Obj("UI/PetGacha").SetActive(true);
		gacha.WeaponGachaStart("nomal");
		gacha.Swordbody.GetComponent<CUIAnimationEvent>().setData();
	}

	/// <summary>
	/// Maps the sword sprite's name to an item index by plain replacement, so a sprite named
	/// SwordLage/Swfire gives sw_fire.
	/// </summary>
	static string Drawn()
	{
		return Get<SpriteRenderer>("UI/PetGacha/Swordbody/Sword/Object002").sprite.name.Replace("SwordLage/Sw", "sw_");
	}

	void OwnAll(int strength)
	{
		// Owned weapons behind other entries: each one sits past the prefab list's length.
		for (int i = 0; i < 3; i++) CPrefabManager.Instance.userweapons.Add(new UserWeapon("Old", "sw_old", 50, 2, 0, 5, 0));
		string[] names = { "sw_basic", "sw_fire", "sw_ice" };
		// The three drawable weapons get third arguments 100, 300 and 500, attack 10, 20 and 30,
		// and last argument 0, 1 and 2, which the cap test reads back as tableindex.
		for (int i = 0; i < 3; i++) CPrefabManager.Instance.userweapons.Add(new UserWeapon(names[i], names[i], 100 * (2 * i + 1), 2, strength, 10 * (i + 1), i));
	}

	[Fact]
	public void NewWeaponOffersGet()
	{
		Draw();
		Assert.True(gacha.getbutton_Weapon.activeSelf);
		Assert.False(gacha.strengthbutton_Weapon.activeSelf);
		Assert.Equal(Vector3.zero, gacha.Item_Icon_Weapon.transform.localScale);
		Assert.True(Obj("UI/PetGacha/gachapopup_weapon").activeSelf);
		string name = new[] { "Sword", "Fire Sword", "Ice Sword" }[new[] { "sw_basic", "sw_fire", "sw_ice" }.ToList().IndexOf(Drawn())];
		Assert.Equal(name + "Lv 1", Get<TextMesh>("UI/PetGacha/gachapopup_weapon/Item/Labels/Name").text);
		// A new weapon is not added to the inventory until Get is chosen.
		Assert.Empty(CPrefabManager.Instance.userweapons);
	}

	[Fact]
	public void OwnedWeaponOffersStrengthen()
	{
		OwnAll(0);
		Draw();
		Assert.True(gacha.strengthbutton_Weapon.activeSelf);
		Assert.False(gacha.getbutton_Weapon.activeSelf);
		// An owned weapon's icon shows at 0.8 scale, against zero for a new one.
		Assert.Equal(0.8f, gacha.Item_Icon_Weapon.transform.localScale.x);
		Assert.Equal(6, CPrefabManager.Instance.userweapons.Count);
	}

	[Fact]
	public void StrengthenAddsAGainBetweenTheRowsMinAndMax()
	{
		OwnAll(0);
		Draw();
		UserWeapon w = CPrefabManager.Instance.userweapons.Single(x => x.itemindex == Drawn());
		int before = w.atk;
		gacha.ButtonEvent(0);
		gacha.NextEvent();
		Assert.Equal(1, w.strength);
		int gain = w.atk - before;
		Assert.Equal(gain, Player.addatk);
		// The gain bounds are a tenth and three tenths of the base attack in integer division: a
		// base of 25 gives addmin 2 and addmax 7.
		Assert.Equal(CGameSystemManager.Instance.getWeaponAttack(w.itemindex) / 10, Player.addmin);
		Assert.Equal(CGameSystemManager.Instance.getWeaponAttack(w.itemindex) * 3 / 10, Player.addmax);
		// The gain is exactly one of the two bounds, never a value between them.
		Assert.True(gain == Player.addmin || gain == Player.addmax);
		Assert.Equal("<color=lime>( +" + gain + " ) </color>", Get<TextMesh>("UI/PetGacha/gachapopup_weapon/Item/Labels/AddAtk").text);
		Assert.True(gacha.okbutton_Weapon.activeSelf);
		// setSuccess spawns Great when the gain was addmax and Success when it was addmin, then
		// resets addatk to zero.
		bool great = gain != Player.addmin;
		gacha.setSuccess();
		Assert.NotNull(Obj(great ? "Great(Clone)" : "Success(Clone)"));
		Assert.Equal(0, Player.addatk);
	}

	[Fact]
	public void WeaponAtItsCapSellsForHalfItsPrice()
	{
		// Strength 5 puts every owned weapon at its cap, so action 0 sells for gold instead of
		// strengthening.
		OwnAll(5);
		Draw();
		UserWeapon w = CPrefabManager.Instance.userweapons.Single(x => x.itemindex == Drawn());
		gacha.ButtonEvent(0);
		Assert.True(gacha.Swordbody.GetComponent<Animator>().GetBool("GetGold"));
		gacha.NextEvent();
		// The sale pays half the prefab's price string in integer division: a price of "300" gives
		// 150 gold.
		Assert.Equal(int.Parse(CPrefabManager.Instance.weapone[w.tableindex].GetComponent<CPrebfSettingData>().price) / 2, Player.gold);
		Frames(26);
		Assert.False(Obj("UI/PetGacha").activeSelf);
	}

	[Fact]
	public void GetEquipsTheWeaponOnThePlayer()
	{
		Draw();
		string drawn = Drawn();
		gacha.ButtonEvent(2);
		gacha.NextEvent();
		// The equipped weapon is instantiated under the player's hand one frame after Get.
		Frames(1);
		Transform hand = Obj("Player/Body/Body/Weapon").transform;
		Assert.Equal(drawn + "(Clone)", Assert.Single(hand.Cast<Transform>()).name);
		CPlayerController player = Get<CPlayerController>("Player");
		Assert.Same(hand.GetChild(0).Find("WeaponArea"), player.weapon);
		Assert.Equal(drawn, Assert.Single(CPrefabManager.Instance.userweapons).itemindex);
		Assert.Equal(drawn, CPrefabManager.Instance.default_weapone.name);
		// The skill buttons follow the weapon's skill count: one skill shows Skill, two or more
		// also show Skill2.
		int skills = player.weaponecollision.skillbullet.Length;
		Assert.Equal(skills > 0, Obj("UI/HUD/Joystick/Canvas/Skill").activeSelf);
		Assert.Equal(skills > 1, Obj("UI/HUD/Joystick/Canvas/Skill2").activeSelf);
		if (skills > 0) Assert.Same(player.weaponecollision.skillbullet[0], Get<CButtonGetEventRight>("UI/HUD/Joystick/Canvas/Skill").skill);
		Restart();
		Assert.Equal(drawn, CPrefabManager.Instance.default_weapone.name);
	}

	[Fact]
	public void CloseReturnsThePopupToIdle()
	{
		Draw();
		gacha.ButtonEvent(1);
		gacha.NextEvent();
		// 51 frames are enough for both the weapon popup and the gacha object to close.
		Frames(51);
		Assert.False(Obj("UI/PetGacha/gachapopup_weapon").activeSelf);
		Assert.False(Obj("UI/PetGacha").activeSelf);
		// A second draw after closing still reaches Get and adds the weapon, so closing leaves the
		// popup ready for reuse.
		Draw();
		gacha.ButtonEvent(2);
		gacha.NextEvent();
		Assert.Single(CPrefabManager.Instance.userweapons);
	}
}
