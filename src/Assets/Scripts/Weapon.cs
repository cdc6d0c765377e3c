/*
 * Holds weapon prefab data: name, fight mode, sound, trail texture and store flags. TweakForStore
 * mirrors the model's local scale on each axis whose flip flag is set, so calling it twice
 * restores the original scale.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

    public string name;
    public FightMode fightMode;
    public WeaponSound weaponSound;
    public Texture2D trailTexture;
    public bool tweakInStore;
    public bool flipXscale;
    public bool flipYscale;
    public bool flipZscale;
    public GameObject model;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawWireSphere(transform.position, .1f);
    }

    public void TweakForStore()
    {
        Debug.Log("tweak for store");
        int xDirection = (flipXscale == true) ? -1 : 1;
        int yDirection = (flipYscale == true) ? -1 : 1;
        int zDirection = (flipZscale == true) ? -1 : 1;
        model.transform.localScale = new Vector3(model.transform.localScale.x * xDirection, model.transform.localScale.y * yDirection, model.transform.localScale.z * zDirection);
    }
}
