/*
 * Holds one store entry's position and target position and drives its cloned prefab. Move eases x
 * toward the target and snaps to it within movingSnapDistance. The select, ID and initialize calls
 * go to the clone's INTERFACE_SlidingStoreItem component, so Set_Prefab_For_Item must run before
 * them.
 */
using UnityEngine;

[System.Serializable]
public class SlidingStoreItem {

	public string name;

	public GameObject prefab;

	public bool IsSelected
	{
		get;
		set;
	}

	Vector3 position;
	Vector3 positionTarget;

	float movingSnapDistance;

	GameObject localPrefab;

	INTERFACE_SlidingStoreItem prefabItemComponent;

	public void InitializePrefab ()
	{
		prefabItemComponent.Initialize();
	}

	public void SetID (int id)
	{
		prefabItemComponent.SetID(id);
	}

	public void SelectPrefab ()
	{
		prefabItemComponent.Select();
	}

	public void DeselectPrefab ()
	{
		prefabItemComponent.Deselect();
	}

	public void HidePrefab ()
	{
		if (localPrefab != null)
		{
			localPrefab.SetActive(false);
		}
	}

	public void ShowPrefab ()
	{
		localPrefab.SetActive(true);
	}

	public void Set_Prefab_For_Item (GameObject prefab)
	{
		this.localPrefab = prefab;
		this.prefabItemComponent = prefab.GetComponent<INTERFACE_SlidingStoreItem>();
	}

	public void Move (float speed)
	{
		if (this.position.x != this.positionTarget.x)
		{
			// Each frame covers deltaTime * speed of the remaining gap; e.g. a gap of 10 with
			// speed 5 and deltaTime 0.02 moves 1 unit. Only x is eased.
			this.position.x += (this.positionTarget.x - this.position.x) * Time.deltaTime * speed;

			if (Mathf.Abs(this.positionTarget.x - this.position.x) < movingSnapDistance)
			{
				this.position = this.positionTarget;
			}

			this.localPrefab.transform.position = this.position;
		}
	}

	public void SetPosition (Vector3 position)
	{
		this.position = position;

		// The null check lets the position be set before any prefab is attached, as happens in the
		// initial layout.
		if (this.localPrefab != null)
		{
			this.localPrefab.transform.position = position;
		}
	}

	public void SetPositionTarget (Vector3 positionTarget)
	{
		this.positionTarget = positionTarget;
	}

	public void SetMovingSnapDistance (float distance)
	{
		this.movingSnapDistance = distance;
	}

	public Vector3 GetPosition ()
	{
		return this.position;
	}
}
