using UnityEngine;

/// <summary>
/// Example script showing how to attach an inventory component to the game object and equip some items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment inv = GetComponent<InvEquipment>();
			// Adds an InvEquipment if the object lacks one.
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

			int qualityLength = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// Random.Range on ints excludes the maximum, so quality is one of 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityLength);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					inv.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removes only this component, after equipping, even when itemIDs is empty.
		Destroy(this);
	}
}
