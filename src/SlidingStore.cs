/*
 * Lays out a row of store items horizontally around this object's position, ItemsDistance apart,
 * and slides them so the item at the selected index sits at the centre. Start clones each item's
 * prefab as a child and selects startWithItem. The A/D keys or a horizontal mouse drag move the
 * index, which is clamped to the array ends. Each move recomputes target positions and swaps the
 * selected prefab, and Update eases every item toward its target each frame. Re-enabling after
 * initialization calls Reset, which snaps the items back to the starting layout.
 */
using UnityEngine;

public class SlidingStore : MonoBehaviour {

	public SlidingStoreItem currentItem;

	public int startWithItem;

	public SlidingStoreItem[] items;

	public float ItemsDistance;
	public float ItemsSlidingSpeed;
	public float movingSnapDistance;

	private int indexOfCurrentItem;

	bool isInitialized;

	public float minSwipeLength;
	private Vector2 startPoint, endPoint;

	// Use this for initialization
	void Start () {
		// InitializeStoreItems places items relative to this index, so it must be set first.
		indexOfCurrentItem = startWithItem;
		InitializeStoreItems();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.A))
		{
			SwipeLeft();
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			SwipeRight();
		}

		MoveItems();

		Swipes();
	}

	void Swipes()
	{
		if (Input.GetMouseButtonDown(0))
		{
			startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}

		if (Input.GetMouseButtonUp(0))
		{
			endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			CheckSwipe();
		}
	}

	void CheckSwipe()
	{
		float horizontalDifference = endPoint.x - startPoint.x;
		// The drag is measured as a fraction of screen width, so minSwipeLength is a ratio; e.g. a
		// 300 px drag on a 1000 px screen gives 0.3.
		float horizontal = Mathf.Abs(horizontalDifference) / Screen.width;
		if (horizontal > minSwipeLength)
		{
			// A rightward drag moves to the previous item, the same as the A key.
			if (horizontalDifference > 0)
			{
				SwipeLeft();
			}
			else
			{
				SwipeRight();
			}
		}
	}

	void OnEnable()
	{
		// OnEnable also runs before Start on first activation; the flag keeps Reset away from
		// prefabs that are not cloned yet.
		if (isInitialized)
		{
			Reset();
		}
	}

	void OnDrawGizmos ()
	{
		foreach (SlidingStoreItem item in items)
		{
			Gizmos.color = Color.white;
			if (item == items[indexOfCurrentItem])
			{
				Gizmos.color = Color.red;
			}

			Gizmos.DrawWireCube(item.GetPosition(), Vector3.one);
		}
	}

	public void Reset()
	{
		indexOfCurrentItem = startWithItem;

		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		for (int i = 0; i < items.Length; i++)
		{
			// Item i sits at x + (i - startWithItem) * ItemsDistance; e.g. with startWithItem 2
			// and distance 5, item 0 lands at x - 10.
			int num = i - startWithItem;
			items[i].SetPosition(new Vector3(x + ItemsDistance * num, y, z));
			// Making the target equal the position means Move leaves the item still until the next
			// swipe.
			items[i].SetPositionTarget(items[i].GetPosition());
			items[i].InitializePrefab();

			items[i].IsSelected = false;
			if (i == indexOfCurrentItem)
			{
				currentItem = items[i];
				items[i].SelectPrefab();
			}
		}
	}

	void InitializeStoreItems ()
	{
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		for (int i = 0; i < items.Length; i++)
		{
			int num = i - indexOfCurrentItem;
			items[i].SetPosition(new Vector3(x + ItemsDistance * num, y, z));
			items[i].SetPositionTarget(items[i].GetPosition());
			items[i].SetMovingSnapDistance(movingSnapDistance);
			// The clone, not the prefab asset, is what Move and the select calls act on
			// afterwards.
			GameObject prefab = GameObject.Instantiate(items[i].prefab, items[i].GetPosition(), Quaternion.identity);
			prefab.transform.parent = transform;
			items[i].Set_Prefab_For_Item(prefab);
			items[i].InitializePrefab();
			items[i].SetID(i);

			items[i].IsSelected = false;
			if (i == indexOfCurrentItem)
			{
				currentItem = items[i];
				items[i].IsSelected = true;
				items[i].SelectPrefab();
			}
		}
		isInitialized = true;
	}

	void GenerateItemsTargetPositions ()
	{
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		for (int i = 0; i < items.Length; i++)
		{
			int num = i - indexOfCurrentItem;
			items[i].SetPositionTarget(new Vector3(x + ItemsDistance * num, y, z));
		}
	}

	void MoveItems ()
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Move(ItemsSlidingSpeed);
		}
	}

	void SwipeLeft ()
	{
		// The index is clamped at 0, so the item stays the same at the first entry and the check
		// below skips reselecting it.
		indexOfCurrentItem--;
		if (indexOfCurrentItem < 0)
		{
			indexOfCurrentItem = 0;
		}

		GenerateItemsTargetPositions();

		// This prevents deselecting and reselecting the same item when clamping left the index
		// unchanged.
		if (items[indexOfCurrentItem] != currentItem)
		{
			currentItem.DeselectPrefab();
			currentItem = items[indexOfCurrentItem];
			currentItem.SelectPrefab();
		}
	}

	void SwipeRight ()
	{
		indexOfCurrentItem++;
		if (indexOfCurrentItem > items.Length - 1)
		{
			indexOfCurrentItem = items.Length - 1;
		}

		GenerateItemsTargetPositions();

		if (items[indexOfCurrentItem] != currentItem)
		{
			currentItem.DeselectPrefab();
			currentItem = items[indexOfCurrentItem];
			currentItem.SelectPrefab();
		}
	}
}
