/// <summary>
/// Contract for store items that take an ID and can be selected or deselected.
/// </summary>
public interface INTERFACE_SlidingStoreItem
{
	void Initialize();
	void SetID(int id);
	void Select();
	void Deselect();
}
