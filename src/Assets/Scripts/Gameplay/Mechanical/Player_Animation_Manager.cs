/*
 * Chooses which attack animations the player mesh plays, based on the current fight mode, and
 * steps through them in order. LeftPunch and RightPunch decide whether a tap plays a front or a
 * back attack, and they flip the mesh by the sign of its x scale. Initiate_Front_Punch and
 * Initiate_Back_Punch play the clip, start the optional trail coroutine and play a sound, then
 * advance their index with wraparound. EquipWeapon spawns the weapon prefab, copies its sound and
 * trail texture, and switches the technique, which resets the player to the idle clip before the
 * weapon is attached to a pivot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One attack entry. name is the animation clip to play, specialSFX chooses the weapon sound over
/// the plain punch, and trailIndex selects the element of trail that is shown when hasTrail is set.
/// </summary>
[System.Serializable]
public class Attack
{
    public string name;
    public bool specialSFX;
    public bool hasTrail;
    public int trailIndex;
}
public class Player_Animation_Manager : MonoBehaviour {
    // Props
    public FightMode fightMode;
    public GameObject playerMesh;
    public GameObject weapon;
    [Header("*Kung fu*")]
    public Attack[] kungfuFrontKick;
    public Attack[] kungfuBackKick;
    [Header("*Sword*")]
    public Attack[] swordFrontKick;
    public Attack[] swordBackKick;
    [Header("*Stick*")]
    public Attack[] stickFrontKick;
    public Attack[] stickBackKick;
    [Header("*Falls*")]
    public string[] falls;

    // Idles
    [Header("*Idle*")]
    public string kungfuIdle;
    public string swordIdle;
    public string stickIdle;

    // Trail
    public Material trailMaterial;
    [Header("Trails")]
    public GameObject[] trail;

    // Equipment
    public Transform pivotOfSword;
    public Transform pivotOfStick;

    // Sound
    public Sound soundComponent;
    public WeaponSound weaponSound;

    // Private
    private Attack[] currentFrontKicks;
    private Attack[] currentBackKicks;
    /// <summary>
    /// direction is the facing sign (1 or -1) multiplied into the mesh x scale;
    /// directionOfLastPunch is the side of the most recent tap.
    /// </summary>
    private int direction;
    private int directionOfLastPunch;
    private Animation animationComponent;
    private Vector3 startScale;
    /// <summary>
    /// Positions within the current arrays, wrapped by the cached counts below.
    /// </summary>
    private int indexOfPunch;
    private int indexOfBackPunch;
    private int amountOfPunches;
    private int amountOfBackPunches;

    // Use this for initialization
    void Start () {
        // Captured before Initiate_New_Fight_Tehnique runs, because the reset it triggers rebuilds
        // localScale from startScale.
        startScale = playerMesh.transform.lossyScale;

        Initiate_New_Fight_Tehnique(fightMode);
    }

    // Takes in list of all available punches
    public void Initiate_New_Fight_Tehnique(FightMode tehnique)
    {
        // KungFuAdvanced shares the kung fu lists. Any mode not listed here leaves the previously
        // selected arrays in place.
        switch (tehnique)
        {
            case FightMode.KungFu:
            case FightMode.KungFuAdvanced:
                currentFrontKicks = kungfuFrontKick;
                currentBackKicks = kungfuBackKick;
                break;
            case FightMode.Sword:
                currentFrontKicks = swordFrontKick;
                currentBackKicks = swordBackKick;
                break;
            case FightMode.Stick:
                currentFrontKicks = stickFrontKick;
                currentBackKicks = stickBackKick;
                break;
        }

        fightMode = tehnique;
        animationComponent = playerMesh.GetComponent<Animation>();
        // Counts are cached here and used for the index wraparound in the punch methods.
        amountOfPunches = currentFrontKicks.Length;
        amountOfBackPunches = currentBackKicks.Length;

        // Starts both sequences again at their first attack, faces the mesh right and plays the
        // mode's idle clip.
        Reset_Player_Animation();
    }

    public void Reset_Player_Animation()
    {
        indexOfBackPunch = 0;
        indexOfPunch = 0;

        direction = 1;
        directionOfLastPunch = 1;
        // Only the x sign changes, so the mesh is mirrored and not resized.
        playerMesh.transform.localScale = new Vector3(startScale.x * direction, startScale.y, startScale.z);

        switch (fightMode)
        {
            case FightMode.KungFu:
                animationComponent.Play(kungfuIdle);
                break;
            case FightMode.KungFuAdvanced:
                animationComponent.Play(kungfuIdle);
                break;
            case FightMode.Sword:
                animationComponent.Play(swordIdle);
                break;
            case FightMode.Stick:
                animationComponent.Play(stickIdle);
                break;
        }
    }

    public void EquipWeapon(GameObject weapon)
    {
        // The new instance is created before the old weapon is destroyed, and the field then
        // points at the new one.
        GameObject instance = Instantiate(weapon, Vector3.zero, Quaternion.identity);
        var weaponObj = instance.GetComponent<Weapon>();
        if(this.weapon != null)
        {
            Destroy(this.weapon);
        }
        this.weapon = instance;

        weaponSound = weaponObj.weaponSound;
        trailMaterial.mainTexture = weaponObj.trailTexture;
        // Resets the indexes, the facing and the idle clip for the new weapon's mode before the
        // weapon is positioned.
        Initiate_New_Fight_Tehnique(weaponObj.fightMode);

        switch (weaponObj.fightMode)
        {
            case FightMode.KungFu:
                break;
            case FightMode.KungFuAdvanced:
                break;
            case FightMode.Sword:
                // change position of sword
                this.weapon.transform.rotation = pivotOfSword.rotation;
                this.weapon.transform.position = pivotOfSword.position;
                this.weapon.transform.Rotate(90, 0, 0);
                this.weapon.transform.Rotate(0, 90, 0);
                this.weapon.transform.parent = pivotOfSword;
                               

                break;
            case FightMode.Stick:
                // change position of stick

                this.weapon.transform.rotation = pivotOfStick.rotation;
                this.weapon.transform.position = pivotOfStick.position;
                this.weapon.transform.Rotate(90, 0, 0);
                this.weapon.transform.Rotate(0, 90, 0);
                this.weapon.transform.parent = pivotOfStick;
                break;
        }
    }

    // Trail animation
    private void Show_Trail(int direction, GameObject trail)
    {
        StartCoroutine(Show_Trail_Coroutine(trail));
    }
    private IEnumerator Show_Trail_Coroutine(GameObject trail)
    {
        yield return new WaitForSeconds(0.05f);
        // Copying the mesh's world scale makes the trail mirror whichever way the player faces.
        // The trail is shown 0.05 s after the attack starts and stays visible for 0.1 s.
        trail.transform.localScale = playerMesh.transform.lossyScale;
        trail.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        trail.SetActive(false);

        yield return null;
    }

    // Checking direction of punching
    public void LeftPunch()
    {
        // Example: after a right tap, a left tap plays a back attack without flipping. A second
        // left tap then finds directionOfLastPunch at -1 and direction still at 1, so it flips the
        // mesh and plays a front attack.
        if (directionOfLastPunch == 1)
        {
            directionOfLastPunch = -1;
            Initiate_Back_Punch();
        }
        else if (direction == 1)
        {
            direction = -1;
            directionOfLastPunch = -1;
            Initiate_Front_Punch();
            playerMesh.transform.localScale = new Vector3(startScale.x * direction, startScale.y, startScale.z);
        }
        else
        {
            directionOfLastPunch = -1;
            Initiate_Front_Punch();
        }
    }
    // Checking direction of punching
    public void RightPunch()
    {
        // Mirror of LeftPunch: a right tap after a left tap plays a back attack, and a second
        // right tap turns the mesh back to face right.
        if (directionOfLastPunch == -1)
        {
            directionOfLastPunch = 1;
            Initiate_Back_Punch();
        }
        else if (direction == -1)
        {
            directionOfLastPunch = 1;
            direction = 1;
            Initiate_Front_Punch();
            playerMesh.transform.localScale = new Vector3(startScale.x * direction, startScale.y, startScale.z);
        }
        else
        {
            directionOfLastPunch = 1;
            Initiate_Front_Punch();
        }
    }

    public int GetDirectionOfLastPunch()
    {
        return directionOfLastPunch;
    }

    // couple anims fall
    public void Fall()
    {
        // The integer overload of Random.Range excludes its upper bound, so any index from 0 to
        // falls.Length - 1 can be chosen.
        animationComponent.Play(falls[Random.Range(0, falls.Length)]);
    }

    public void StopAnimation()
    {
        animationComponent.Stop();
    }

    // kick punch
    public void Initiate_Front_Punch()
    {
        if (currentFrontKicks[indexOfPunch].hasTrail)
            Show_Trail(1, trail[currentFrontKicks[indexOfPunch].trailIndex]);

        // Stopping first makes the clip restart even when the same attack plays twice in a row.
        animationComponent.Stop();
        animationComponent.Play(currentFrontKicks[indexOfPunch].name);

        if (soundComponent != null)
        {
            // Sound plays only if a local sound component is assigned. Special attacks route the
            // equipped weapon's sound through Collector.soundComponent instead.
            if (currentFrontKicks[indexOfPunch].specialSFX)
                Collector.soundComponent.PlayWeaponPunch(weaponSound);
            else
                soundComponent.Play_Punch();
        }

        indexOfPunch++;
        // Wraparound example: with 3 front attacks the index runs 0, 1, 2, 0.
        if (indexOfPunch > amountOfPunches - 1)
        {
            indexOfPunch = 0;
        }

        // Every front attack restarts the back-attack sequence at its first entry.
        indexOfBackPunch = 0;
    }

    // reverse kick punch
    public void Initiate_Back_Punch()
    {
        if (currentBackKicks[indexOfBackPunch].hasTrail)
            Show_Trail(-1, trail[currentBackKicks[indexOfBackPunch].trailIndex]);

        animationComponent.Stop();
        animationComponent.Play(currentBackKicks[indexOfBackPunch].name);

        if (soundComponent != null)
        {
            if (currentBackKicks[indexOfBackPunch].specialSFX)
                Collector.soundComponent.PlayWeaponPunch(weaponSound);
            else
                soundComponent.Play_Punch();
        }

        indexOfBackPunch++;
        // Back attacks wrap on their own count and leave the front index unchanged.
        if (indexOfBackPunch > amountOfBackPunches - 1)
        {
            indexOfBackPunch = 0;
        }
    }
}
