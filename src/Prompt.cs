/*
 * A shortage popup. Start sets the label texts from the shared misgold flag. Either button clears
 * that flag and destroys the popup, and the buy button first opens the matching purchase window.
 */
using UnityEngine;

public class Prompt : MonoBehaviour {

    public GameObject closeBtn;
	public UILabel ProptLabel;
	public UILabel ProptBuyLabel;
	public GameObject Buybutton;
	// Use this for initialization
	void Start ()
    {
        if (closeBtn)
            UIEventListener.Get(closeBtn).onClick = OnCloseBtnClick;
		if (Buybutton)
            UIEventListener.Get(Buybutton).onClick = OnBuyBtnClick;

		if(GameDataManager.misgold)
		{
			ProptLabel.text = GlobalString.misgoldlable;
            ProptBuyLabel.text = GlobalString.misbuygold;
		}
		else
		{
			ProptLabel.text = GlobalString.mismoneylable;
            ProptBuyLabel.text = GlobalString.misbuymoney;
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnCloseBtnClick(GameObject button)
    {
		GameDataManager.misgold = false;
        Destroy(gameObject);
    }
	
	void OnBuyBtnClick(GameObject btn)
	{
	// The flag is read before it is reset below, so the window opened follows the same flag Start
	// used for the labels.
	if(GameDataManager.misgold)
	{
	    PopWindowMgr.instance.ShowBuyGoldUI();
	}
	else
	{
		PopWindowMgr.instance.ShowBuyMoneyUI();
	}
	
		GameDataManager.misgold = false;
        Destroy(gameObject);
	}
}
