/*
 * Serializable data record for one store item, holding its name, level id, unlock state, store
 * slot, coin price, several sprites and a character prefab.
 */
using UnityEngine;

[System.Serializable]
public class Item {

    public string name;
    public int level_id;

    public bool isUnlocked;

    public int positionInStore;

    public int coinsPrise;

    public Sprite ambientSpriteOfItem;
    public Sprite characterSpriteOfItem;
    public Sprite levelScreenSpriteOfItem;

    public Sprite screenshotSpriteSmall;
    public Sprite screenshotSpriteMiddle;
    public Sprite screenshotSpriteBig;

    public GameObject characterPrefab;
}
