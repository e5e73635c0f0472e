// Stand-in for NGUI's inventory example types (item kinds, items, databases, equipment, storage, item slots)
// that EquipItems, EquipRandomItem, InvAttachmentPoint, UIEquipmentSlot and UIStorageSlot build on.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi) { mBaseItem = bi; }

	public InvBaseItem baseItem { get { return mBaseItem; } }
	public string name { get { return mBaseItem == null ? null : quality + " " + mBaseItem.name; } }
}

/// <summary>A list of item kinds; every database in the scene is in <see cref="list"/>.</summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static List<InvDatabase> list
	{
		get
		{
			List<InvDatabase> all = new List<InvDatabase>();
			foreach (GameObject g in PlayerLoop.SceneObjects)
				if (g.activeInHierarchy) all.AddRange(g.GetComponents<InvDatabase>());
			return all;
		}
	}

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id16 == id) return item;
		return null;
	}
}

/// <summary>What a character wears: one item a slot.</summary>
public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>Puts the item in its slot and returns the one it replaced; an item of another slot is given back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;
		InvGameItem previous = GetItem(slot);
		if (item == null) equipped.Remove(slot);
		else equipped[slot] = item;
		return previous;
	}

	public InvGameItem Equip(InvGameItem item)
	{
		return item != null && item.baseItem != null ? Replace(item.baseItem.slot, item) : item;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return equipped.TryGetValue(slot, out item) ? item : null;
	}
}

/// <summary>A bag with a fixed number of places.</summary>
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) { return slot >= 0 && slot < mItems.Count ? mItems[slot] : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem previous = mItems[slot];
		mItems[slot] = item;
		return previous;
	}
}

/// <summary>A slot on screen: its label shows the item it observes; a click swaps that item with the one the pointer holds.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		mDraggedItem = Replace(mDraggedItem);
	}

	void Update()
	{
		if (label != null)
		{
			InvGameItem item = observedItem;
			label.text = item != null ? item.name : "";
		}
	}
}
