/*
 * Moves the store in world space and the back button in local space, and equips the sliding
 * store's current item.
 */
using System;
using UnityEngine;

public class WeaponStore : MonoBehaviour
{
	public SlidingStore slidingStore;
	public Transform backButton;

	public void PositionStore(Vector3 position)
	{
		transform.position = position;
	}

	public void PositionBackButton(Vector3 position)
	{
		backButton.localPosition = position;
	}

	// the equip button
	public void Equip()
	{
		// The index comes from Array.IndexOf, so it is -1 if currentItem is not in items.
		Collector.StoreComponent.EquipWeapon(slidingStore.currentItem.name, Array.IndexOf(slidingStore.items, slidingStore.currentItem));
	}
}
