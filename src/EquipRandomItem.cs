using UnityEngine;

/// <summary>
/// This component, when attached to a game object, will add an inventory item to the specified inventory when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Draws only from the first database; returns without equipping when it has no items.
		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;
		int qualityLength = 12;

		// The upper bound is exclusive, so index is always a valid list position.
		int index = Random.Range(0, list.Count);
		InvBaseItem bi = list[index];
		InvGameItem item = new InvGameItem(index, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityLength);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		equipment.Equip(item);
	}
}
