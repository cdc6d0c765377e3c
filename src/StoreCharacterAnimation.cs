/*
 * Attaches a weapon model to a store character and plays the idle clip matching the weapon's fight
 * mode. EquipWeapon reads the mode from the prefab's Weapon component, stops the current clip,
 * binds the model, then plays the mode's idle clip. BindWeapon destroys the previously bound copy
 * first, so only one weapon per character is tracked.
 */
using UnityEngine;

public class StoreCharacterAnimation : MonoBehaviour
{
	public Animation animatedMesh;
	public string idleAnimation;
	public string swordIdleAnimation;
	public string stickIdleAnimation;
	public Transform swordPivot;
	public Transform stickPivot;
	
	private GameObject weapon;
	private Vector3 scaleOffset = new Vector3(3.0f, 3.0f, 3.0f);

	// equiping weapon with animation
	public void EquipWeapon(GameObject weaponPrefab)
	{
		var storeWeapon = weaponPrefab.GetComponent<Weapon>();
		switch (storeWeapon.fightMode)
		{
		// KungFu still goes through BindWeapon, which removes the held weapon but creates none,
		// leaving the character unarmed.
		case FightMode.KungFu:
			animatedMesh.Stop();
			BindWeapon(weaponPrefab, FightMode.KungFu);
			animatedMesh.Play(idleAnimation);
			break;
		case FightMode.Sword:
			animatedMesh.Stop();
			BindWeapon(weaponPrefab, FightMode.Sword);
			animatedMesh.Play(swordIdleAnimation);
			break;
		case FightMode.Stick:
			animatedMesh.Stop();
			BindWeapon(weaponPrefab, FightMode.Stick);
			animatedMesh.Play(stickIdleAnimation);
			break;
		}
	}

	// equiping weapon without animation (just for changing)
	private void BindWeapon(GameObject weaponPrefab, FightMode fightmode)
	{
		if (weapon != null)
		{
			Destroy(weapon);
			weapon = null;
		}
		switch (fightmode)
		{
		case FightMode.Sword:
			weapon = Instantiate(weaponPrefab, swordPivot.position, Quaternion.identity);

			weapon.transform.rotation = swordPivot.rotation;
			weapon.transform.position = swordPivot.position;

			// Both turns are about the weapon's own axes, starting from the pivot's rotation: 90
			// degrees around X, then 90 around Y.
			weapon.transform.Rotate(90.0f, 0.0f, 0.0f);
			weapon.transform.Rotate(0.0f, 90.0f, 0.0f);
       
			weapon.transform.localScale = scaleOffset;
			// Assigning parent keeps the world pose, so the 3x scale set above is the world size
			// rather than relative to the pivot.
			weapon.transform.parent = swordPivot;
			break;
		case FightMode.Stick:
			weapon = Instantiate(weaponPrefab, stickPivot.position, Quaternion.identity);

			weapon.transform.rotation = stickPivot.rotation;
			weapon.transform.position = stickPivot.position;

			weapon.transform.Rotate(90.0f, 0.0f, 0.0f);
			weapon.transform.Rotate(0.0f, 90.0f, 0.0f);
       
			weapon.transform.localScale = scaleOffset;
			weapon.transform.parent = stickPivot;
			break;
		}
		// Null here for KungFu or any unmatched mode, which skips the store tweak.
		if (weapon != null)
		{
			var weaponComponent = weapon.GetComponent<Weapon>();
			if (weaponComponent.tweakInStore)
			{
				weaponComponent.TweakForStore();
			}
		}
	}
}
