/*
 * Initialises config and save data in Awake, then runs a top bar. It finds labels and buttons by
 * name and wires each button to a purchase window. Every frame it rewrites money, gold, the xdl
 * timer text and five xdl icons from the save data. Icons are redrawn only while ActTimeUpdate is
 * set, and InitInfoBar sets it so the first frame draws them.
 */
using UnityEngine;

using System.Collections.Generic;

public class UserInfoBar : MonoBehaviour
{
    private UILabel tq_text;
    private UILabel time_text;
    private UILabel yb_text;
    private List<GameObject> xdl_icons = new List<GameObject>();

    void Awake()
    {
        // This runs in Awake, so the data is ready before Start methods read the save data.
        ConfigManager.InitAllData();
        GameDataManager.Init();
    }

	// Use this for initialization
	void Start ()
    {
        InitInfoBar();
	}

    void InitInfoBar()
    {
        // GameObject.Find matches by name among active objects, so each named object must exist
        // and be active when Start runs.
        time_text = GameObject.Find("time_text").GetComponent<UILabel>();
        tq_text = GameObject.Find("tq_text").GetComponent<UILabel>();
        yb_text = GameObject.Find("yb_text").GetComponent<UILabel>();

        GameObject add_xdl_btn = GameObject.Find("addxdl_btn");
        UIEventListener.Get(add_xdl_btn).onClick = OnAddXdlBtnClick;
        GameObject add_tq_btn = GameObject.Find("addtq_btn");
        UIEventListener.Get(add_tq_btn).onClick = OnAddTqBtnClick;
        GameObject add_yb_btn = GameObject.Find("addyb_btn");
        UIEventListener.Get(add_yb_btn).onClick = OnAddYbBtnClick;


        xdl_icons.Add(GameObject.Find("xdl_1"));
        xdl_icons.Add(GameObject.Find("xdl_2"));
        xdl_icons.Add(GameObject.Find("xdl_3"));
        xdl_icons.Add(GameObject.Find("xdl_4"));
        xdl_icons.Add(GameObject.Find("xdl_5"));

        GameDataManager.getSaveData().ActTimeUpdate = true;
    }

    void OnAddTqBtnClick(GameObject button)
    {
        PopWindowMgr.instance.ShowBuyMoneyUI();
    }

    void OnAddXdlBtnClick(GameObject button)
    {
        PopWindowMgr.instance.ShowBuyXdlUI();
    }
    void OnAddYbBtnClick(GameObject button)
    {
        PopWindowMgr.instance.ShowBuyGoldUI();
    }

    void Update()
    {
        tq_text.text = GameDataManager.getSaveData().Money + "";
        yb_text.text = GameDataManager.getSaveData().Gold + "";

        
        UpdateXdlTime();
        UpdateXdl();
    }

    void UpdateXdlTime()
    {
        int act = GameDataManager.getSaveData().ActTime;
        // At the cap the text shows MAX. Above the cap it shows the surplus: with a cap of 5, act
        // 7 gives "+2". Below the cap it advances the refill timer and shows getXdlTimeStr.
        if (act == Global.DefaultMaxXdl)
        {
            time_text.text = "MAX";
        }
        else if (act > Global.DefaultMaxXdl)
        {
            time_text.text = "+" + (act - Global.DefaultMaxXdl).ToString();
        }
        else if (act < Global.DefaultMaxXdl)
        {
            GameDataManager.getSaveData().UpdateAddXdlTime();
            time_text.text = GameDataManager.getSaveData().getXdlTimeStr();
        }
    }

    void UpdateXdl()
    {
        int act = GameDataManager.getSaveData().ActTime;
        if (GameDataManager.getSaveData().ActTimeUpdate)
        {
            for (int i = 0; i < xdl_icons.Count; i++)
            {
                GameObject icon = xdl_icons[i];
                // Icon i is shown when act exceeds i, so act 3 shows icons 0 to 2 and hides 3 and
                // 4.
                if (act > i)
                {
                    icon.SetActive(true);
                }
                else
                {
                    icon.SetActive(false);
                }
            }
            GameDataManager.getSaveData().ActTimeUpdate = false;
        }
        
    }
}
