/*
 * Controls one rank icon on a store card; StoreItem shows, hides and unlocks it, and Unlock
 * records the flag and recolours the sprite to opaque white.
 */
using UnityEngine;

public class StoreItemRank : MonoBehaviour
{
    public SpriteRenderer spriteRendererComponent;
    private bool isUnlocked;

    public bool IsUnlocked
    {
        get
        {
            return isUnlocked;
        }

        set
        {
            isUnlocked = value;
        }
    }

    // _____________________ ВАЖНО ДЛЯ НАСТРОЙКИ

    public void Unlock() { isUnlocked = true; Color_To_Unlocked(); }

    /// <summary>
    /// Only deactivates the object; the unlocked flag and colour remain until the next Show.
    /// </summary>
    public void Hide() { gameObject.SetActive(false); }

    public void Show() { gameObject.SetActive(true); }

    void Color_To_Locked() { spriteRendererComponent.color = new Color32(0,0,0,65); }

    void Color_To_Unlocked() { spriteRendererComponent.color = new Color32(255,255,255,255); }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

 
}
