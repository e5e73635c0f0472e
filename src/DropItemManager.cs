/*
 * Turns a drop rule id into spawned pickup prefabs through a singleton. Start indexes the
 * inspector list by typeid, and DropItem rolls each rule entry on its own. Surviving entries are
 * instantiated, the first at the drop point and the rest on a circle around it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DropItemInfo
{
	public Object dropItem;
	public int typeid	= Global.soul;
}

/// <summary>
/// 掉落装备管理组件
/// </summary>
public class DropItemManager : MonoBehaviour
{
	
	public List<DropItemInfo> dropList = new List<DropItemInfo>();
	
	Dictionary<int, DropItemInfo> dropdic = new Dictionary<int, DropItemInfo>();
	
	public static DropItemManager Instance;
    // Use this for initialization
    void Start()
    {
		Instance = this;
		InitDic();
    }

	void InitDic()
	{
		for(int i = 0; i < dropList.Count; i++)
		{
			DropItemInfo di = dropList[i];
			if(di != null)
			{
				// Dictionary.Add throws if two list entries share a typeid, so each typeid may
				// appear only once in dropList.
				dropdic.Add(di.typeid, di);
			}
		}
	}
	
	/// <summary>
	/// 掉落
	/// </summary>
	/// <param name="dropId">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void DropItem(int dropId, Vector3 dropPos)
	{
		DropRule dropRule = DropRulesData.GetData(dropId);
		if(dropRule == null)
		{
			return;
		}
		
		int randValue = 0;
		List<DropItemData> realDropList = new List<DropItemData>();
		foreach(DropItemData dropItemData in dropRule.dropItems)
		{
			// Odds are out of 10000: an entry with odds 2500 drops when the roll in 0..9999 is
			// below 2500, a 25% chance.
			randValue = Random.Range(0, 10000);
			if(randValue < dropItemData.odds)
			{
				realDropList.Add(dropItemData);
			}
		}
		
		if(realDropList.Count > 0)
		{
			GenerateDropItems(realDropList, dropPos);	
		}
	}
	
	void GenerateDropItems(List<DropItemData> listDrops, Vector3 dropPos)
	{
		DropItemData dropItemData = listDrops[0];
		if(dropItemData != null)
		{
			GenerateItemInScene(dropItemData.typeId, dropPos);	
			listDrops.RemoveAt(0);
		}
		
		if(listDrops.Count > 0)
		{
			float radius = 0.4f;
			float curAngle = 0;
			// The remaining items are spaced evenly on a circle of radius 0.4. With three left,
			// unitAngle is 2π/3, so they land at 0°, 120° and 240°.
			float unitAngle = (Mathf.PI * 2)/listDrops.Count;
			
			Vector3 basePos = dropPos;
			
			for(int i = 0; i < listDrops.Count; i++)
			{
				dropItemData = listDrops[i];
				if(dropItemData != null)
				{
					dropPos.x = Mathf.Cos(curAngle) * radius + basePos.x;
					dropPos.y = Mathf.Sin(curAngle) * radius + basePos.y;
					GenerateItemInScene(dropItemData.typeId, dropPos);	
	
					curAngle += unitAngle;
				}
			}
		}
	}
	
	void GenerateItemInScene(int typeid, Vector3 dropPos)
	{
		DropItemInfo dropInfo = GetDropItemInfo(typeid);
		// Types missing from dropdic are skipped without any error.
		if(dropInfo != null)
		{
			Instantiate(dropInfo.dropItem, dropPos, new Quaternion());
		}
	}
	
	DropItemInfo GetDropItemInfo(int typeid)
	{
		if(dropdic.ContainsKey(typeid))
		{
			return dropdic[typeid];	
		}
		return null;
	}
}
