/*
 * Lists every item type with the player's owned count, one MaterialBox per type in the order the
 * dictionary yields them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageWindow : MonoBehaviour
{
	public GameObject closeBtn;
	public List<MaterialBox> mboxs = new List<MaterialBox>();
	// Use this for initialization
	void Start () 
	{
		if (closeBtn)
		{
			UIEventListener.Get(closeBtn).onClick = this.OnCloseBtnClick;
		}
		UpdateItems();
	}
	void UpdateItems()
	{
		Dictionary<uint, ItemTypeData> datas = ItemTypeData.ItemDatas();
		int index = 0;
		ItemInfo item;
		MaterialBox mb;
		foreach(ItemTypeData data in datas.Values)
		{
			// The boxes are filled by position, so mboxs must hold at least as many boxes as there
			// are item types. Extra boxes keep their scene contents.
			mb = mboxs[index];
			mb.typeId = data.typeId;
			mb.numberLabel.text = GameDataManager.getSaveData().GetItemCount(mb.typeId).ToString();

			mb.nameLabel.text = data.name;
			
			mb.icon.spriteName = data.icon;
			
			++index;
		}

	}
	void OnCloseBtnClick(GameObject button)
	{
		Destroy(gameObject);
	}
}
