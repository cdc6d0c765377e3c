/*
 * A test harness: pressing keys 1 to 4 looks up the weapon named by weapon1 to weapon4 in the
 * storage and equips it on every listed store character, skipping names for which the storage
 * returns nothing.
 */
using UnityEngine;

public class Test_StoreCharacters : MonoBehaviour {

    public Weapon_Storage weaponStorage;
    public StoreCharacterAnimation[] characters;
    /// <summary>
    /// The names are looked up exactly as given, so they can be changed in the Inspector to test
    /// other weapons.
    /// </summary>
    public string weapon1 = "axe", weapon2 = "baseball_beat", weapon3 = "board", weapon4;
    
	void Update () {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            if (weaponStorage.GetWeaponByName(weapon1) != null)
            {
                // The one object returned by the lookup is passed to each character's EquipWeapon
                // in turn.
                GameObject weapon = weaponStorage.GetWeaponByName(weapon1);
                foreach (StoreCharacterAnimation charAnimation in characters)
                {
                    charAnimation.EquipWeapon(weapon);
                }
            }
        }

        // Each key block repeats the same lookup-and-equip steps with its own name.
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (weaponStorage.GetWeaponByName(weapon2) != null)
            {
                GameObject weapon = weaponStorage.GetWeaponByName(weapon2);
                foreach (StoreCharacterAnimation charAnimation in characters)
                {
                    charAnimation.EquipWeapon(weapon);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            if (weaponStorage.GetWeaponByName(weapon3) != null)
            {
                GameObject weapon = weaponStorage.GetWeaponByName(weapon3);
                foreach (StoreCharacterAnimation charAnimation in characters)
                {
                    charAnimation.EquipWeapon(weapon);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            if (weaponStorage.GetWeaponByName(weapon4) != null)
            {
                GameObject weapon = weaponStorage.GetWeaponByName(weapon4);
                foreach (StoreCharacterAnimation charAnimation in characters)
                {
                    charAnimation.EquipWeapon(weapon);
                }
            }
        }
    }
}
