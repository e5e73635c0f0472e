/*
 * Tests for the inventory components; each test builds its objects inside PlayerLoop.Build, then
 * drives them with frames and clicks and asserts on the equipment. The two static base items are
 * shared across tests. The ids placed on EquipItems and the one used for the bag item match the
 * items' id16 values, so lookups in InvDatabase go by id16. The sword's minimum and maximum item
 * level are both 3, so an item made from it reports level 3.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
	static InvBaseItem Sword = new InvBaseItem { id16 = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 3 };
	static InvBaseItem Shield = new InvBaseItem { id16 = 2, name = "Shield", slot = InvBaseItem.Slot.Shield };

	[Fact]
	public void EquipItemsEquipsTheListedItemsOfTheDatabase()
	{
		PlayerLoop.Build(() =>
		{
			new GameObject("ItemDatabase").AddComponent<InvDatabase>().items.AddRange(new[] { Sword, Shield });
			GameObject knight = new GameObject("Knight");
			// Id 99 matches neither base item, so this also checks that an unknown id is skipped
			// while the other ids are still equipped.
			knight.AddComponent<EquipItems>().itemIDs = new[] { 1, 2, 99 };
		});
		// One frame lets EquipItems run: an InvEquipment shows up on the knight with both items
		// equipped, and the EquipItems component is gone afterwards.
		PlayerLoop.Frame();
		GameObject k = GameObject.Find("Knight");
		InvEquipment inv = k.GetComponent<InvEquipment>();
		Assert.Equal(Sword, inv.GetItem(InvBaseItem.Slot.Weapon).baseItem);
		// Level 3 comes from the sword's minimum and maximum level, which are both 3.
		Assert.Equal(3, inv.GetItem(InvBaseItem.Slot.Weapon).itemLevel);
		Assert.Equal(Shield, inv.GetItem(InvBaseItem.Slot.Shield).baseItem);
		Assert.Null(k.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsOneOnClick()
	{
		InvEquipment inv = null;
		PlayerLoop.Build(() =>
		{
			new GameObject("ItemDatabase").AddComponent<InvDatabase>().items.Add(Sword);
			inv = new GameObject("Knight").AddComponent<InvEquipment>();
			new GameObject("RandomButton").AddComponent<EquipRandomItem>().equipment = inv;
		});
		// The weapon slot is empty before the click, so whatever is equipped afterwards comes only
		// from the button.
		Assert.Null(inv.GetItem(InvBaseItem.Slot.Weapon));
		Click("RandomButton");
		Assert.Equal(Sword, inv.GetItem(InvBaseItem.Slot.Weapon).baseItem);
	}

	[Fact]
	public void AttachmentPointReplacesItsInstance()
	{
		InvAttachmentPoint point = null;
		GameObject bow = null, axe = null;
		PlayerLoop.Build(() =>
		{
			bow = PlayerLoop.MakeAsset(new GameObject("Bow"));
			axe = PlayerLoop.MakeAsset(new GameObject("Axe"));
			point = new GameObject("Hand").AddComponent<InvAttachmentPoint>();
			point.transform.position = new Vector3(2, 1, 0);
		});
		// Attach puts an instance under the point at the point's world position, so its x reads 2.
		GameObject first = point.Attach(bow);
		Assert.Equal(point.transform, first.transform.parent);
		Assert.Equal(2, first.transform.position.x, 3);
		// Attaching the same prefab again returns the instance already there instead of making a
		// new one.
		Assert.Same(first, point.Attach(bow));
		GameObject second = point.Attach(axe);
		// The frame lets the replaced bow instance be destroyed. Unity's overloaded == reports a
		// destroyed object as null, which is why the next check uses == null and not Assert.Null.
		PlayerLoop.Frame();
		Assert.True(first == null);
		Assert.Equal("Axe(Clone)", second.name);
		Assert.Equal(1, point.transform.childCount);
	}

	[Fact]
	public void SlotsShowAndSwapTheirItems()
	{
		UIStorageSlot bagSlot = null;
		InvEquipment inv = null;
		PlayerLoop.Build(() =>
		{
			inv = new GameObject("Knight").AddComponent<InvEquipment>();
			UIItemStorage bag = new GameObject("Bag").AddComponent<UIItemStorage>();
			bag.Replace(0, new InvGameItem(1, Sword));
			bagSlot = new GameObject("BagSlot0").AddComponent<UIStorageSlot>();
			bagSlot.storage = bag;
			bagSlot.label = new GameObject("BagSlot0Label").AddComponent<UILabel>();
			UIEquipmentSlot hand = new GameObject("WeaponSlot").AddComponent<UIEquipmentSlot>();
			hand.equipment = inv;
			hand.slot = InvBaseItem.Slot.Weapon;
			hand.label = new GameObject("WeaponSlotLabel").AddComponent<UILabel>();
			UIEquipmentSlot arm = new GameObject("ShieldSlot").AddComponent<UIEquipmentSlot>();
			arm.equipment = inv;
			arm.slot = InvBaseItem.Slot.Shield;
		});
		PlayerLoop.Frame();
		Assert.Equal("Sturdy Sword", Text("BagSlot0Label"));
		// Clicking the bag slot picks up the sword. The shield slot then refuses it, because the
		// sword's slot is Weapon.
		Click("BagSlot0");
		Click("ShieldSlot");
		Assert.Null(inv.GetItem(InvBaseItem.Slot.Shield));
		Click("WeaponSlot");
		Assert.Equal(Sword, inv.GetItem(InvBaseItem.Slot.Weapon).baseItem);
		Assert.Equal("Sturdy Sword", Text("WeaponSlotLabel"));
		// Moving the sword into the weapon slot empties the bag slot, so its label becomes blank.
		Assert.Equal("", Text("BagSlot0Label"));
		// Picking the sword off the weapon slot and dropping it into bag slot 0 puts its name back
		// on that label.
		Click("WeaponSlot");
		Click("BagSlot0");
		Assert.Equal("Sturdy Sword", Text("BagSlot0Label"));
	}

	[Fact]
	public void SpriteKindsReportTheirTypeAndUIInputSavedIsAnInput()
	{
		GameObject g = new GameObject("Widgets");
		Assert.Equal(UISprite.Type.Filled, g.AddComponent<UIFilledSprite>().type);
		Assert.Equal(UISprite.Type.Sliced, g.AddComponent<UISlicedSprite>().type);
		Assert.Equal(UISprite.Type.Tiled, g.AddComponent<UITiledSprite>().type);
		Assert.IsAssignableFrom<UIInput>(g.AddComponent<UIInputSaved>());
	}
}
