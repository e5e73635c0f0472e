/*
 * Shows one buyable buffer, looked up by bufferId, and keeps its buy button in step with the saved
 * buffer count. Start fills the labels once through InitBuffer and hooks the click handler. Each
 * click buys through the save data and saves at once. UpdateBufferItem then disables the button
 * while at least one of this buffer is owned, so each buffer is bought only once until its count
 * drops back to zero.
 */
using UnityEngine;

public class BufferItem : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel tipLabel;
	public UISprite bufferIcon;
	public GameObject buyBtn;
	public UILabel spendValue;
	public GameObject moneyIcon;
	public GameObject goldIcon;

	public int bufferId = 1;
	// Use this for initialization
	void Start () 
	{
		InitBuffer();
		
		UIEventListener.Get(buyBtn).onClick = this.OnBuyBtnClick;
	}
	void InitBuffer()
	{
		BufferTypeData bufferType = BufferTypeData.GetData((uint)bufferId);
		if (bufferType != null)
		{
			nameLabel.text = bufferType.name;
			tipLabel.text = bufferType.tip;
			bufferIcon.spriteName = bufferType.icon;
			// Money is checked first, so a buffer with both a money and a gold cost shows only the
			// money price and the money icon. If neither cost is above zero, the label and icons
			// keep their scene defaults.
			if (bufferType.money > 0)
			{
				spendValue.text = bufferType.money.ToString();
				moneyIcon.SetActive(true);
				goldIcon.SetActive(false);
			}
			else if (bufferType.gold > 0)
			{
				spendValue.text = bufferType.gold.ToString();
				moneyIcon.SetActive(false);
				goldIcon.SetActive(true);
			}
		}
		// This runs even when the lookup returned null, so the button state still follows the
		// saved count.
		UpdateBufferItem();
	}
	void OnBuyBtnClick(GameObject button)
	{
		// The button is only disabled by UpdateBufferItem, so a disabled button means this buffer
		// is already owned and the click does nothing.
		if (!buyBtn.GetComponent<UIButton>().enabled)
		{
			return;
		}
		GameDataManager.getSaveData().BuyBuffer((uint)bufferId);
		GameDataManager.SaveData();
			// Buffer 1 bought while firstone is still false swaps the current popup for the
			// guidance window and resets the guidance flags.
			if (bufferId == 1 && (!GameDataManager.getSaveData().firstone))
			{
				PopWindowMgr.instance.ClosePopWnd();
				
				GameDataManager.tishiyu = 0;
				GameDataManager.firstgame = true;
				PopWindowMgr.instance.ShowGuidanceUI();
			}

		UpdateBufferItem();
	}
	public void UpdateBufferItem()
	{
		// With a count of 0 the button becomes clickable; with any count above 0 it is disabled
		// and greyed.
		int cnt = GameDataManager.getSaveData().GetBufferCount((uint)bufferId);
		if (cnt > 0)
		{
			buyBtn.GetComponent<UIButton>().enabled = false;
			buyBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
		}
		else
		{
			buyBtn.GetComponent<UIButton>().enabled = true;
			buyBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
		}
	}
}
