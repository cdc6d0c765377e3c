/*
 * Registers itself in Collector and finds a weapon object by its Weapon component's name; the
 * first match wins, and no match gives null.
 */
using UnityEngine;

public class Weapon_Storage : MonoBehaviour
{
    public GameObject[] weapons;

    void Start()
    {
        Collector.weaponStorage = this;
    }

    public GameObject GetWeaponByName(string name)
    {
        foreach (GameObject weapon in weapons)
        {
            if (weapon.GetComponent<Weapon>().name == name)
            {
                return weapon;
            }
        }
        return null;
    }
}
