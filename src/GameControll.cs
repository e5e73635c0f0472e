/*
 * Drives one battle scene. Start loads config and game data, begins a new game and spawns the hero
 * prefab chosen by the save. It then hides the pause and reborn windows found by name and hooks up
 * the pause and xp buttons. Update watches for the hero object to be gone after the game has
 * started; it offers a paid rebirth up to three times, then saves and loads the result scene. Drag
 * input moves the hero within the screen, and both windows stop time by setting Time.timeScale to
 * 0.
 */
using UnityEngine;

/// <summary>
/// 游戏控制
/// </summary>
public class GameControll : MonoBehaviour 
{
    // 必杀技
    public Object xpSkill;
	// 英雄死亡特效
	public GameObject deadFx;
	public GameObject levelUpFx;
    public GameObject lifeAddFx;
    public GameObject crazyFx;
    public GameObject rushFx;
    // 必杀技按钮
    private GameObject xp_btn;
        
    GameObject hero;
	Vector3 posHero;

    Vector2 sizeHero;

    GameObject pauseWnd;
    GameObject rebornWnd;
    GameObject pauseBtn;
    // Use this for initialization
    void Start () 
    {
        InitGame();
        InitWnd();
    }

    void InitGame()
    {
        // GameDataManager.StartGame also calls Init, and the inited flag makes that second call
        // return at once.
        ConfigManager.InitAllData();
        GameDataManager.Init();
        GameDataManager.StartGame();
        GeneratorHero();
    }

    void GeneratorHero()
    {
        string heroProfab = GameDataManager.GetHeroProfab();
        // An empty path means no hero info matched the saved hero, so nothing is spawned.
        if (heroProfab != string.Empty)
        {
            GameDataManager.InitHero();
            Object HeroPrefab = Resources.Load(heroProfab);
            hero = Instantiate(HeroPrefab) as GameObject;
            Hero.Instance.InitFxs(deadFx, levelUpFx, lifeAddFx, crazyFx, rushFx);
            posHero = hero.transform.position;

            // Size passed to the on-screen test while dragging.
            sizeHero = new Vector2(0.24f, 0.25f);
        }
    }

    public bool Reborn()
    {
        // On success a fresh hero is spawned. Otherwise misgold is raised before the prompt window
        // opens.
        if (GameDataManager.Reborn())
        {
            GeneratorHero();
            return true;
        }
        //弹对话框
        GameDataManager.misgold = true;
        PopWindowMgr.instance.ShowPromptUI();
        return false;
        
    }

    void InitWnd()
    {
        pauseWnd = GameObject.Find("PauseWindow");
        if (pauseWnd)
        {
            pauseWnd.SetActive(false);
        }

        rebornWnd = GameObject.Find("RebornWindow");
        if (rebornWnd)
        {
            rebornWnd.SetActive(false);
        }

        pauseBtn = GameObject.Find("pause_btn");
        if (pauseBtn)
        {
            UIEventListener.Get(pauseBtn).onClick = OnPauseBtnClick;
        }

        xp_btn = GameObject.Find("xp_btn");
        if (xp_btn)
        {
            UIEventListener.Get(xp_btn).onClick = OnXpBtnClick;
        }
        
    }
	
	void Update () 
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            PopPauseWnd();
        }
        // Unity reports a destroyed hero as null, so this check repeats every frame until a window
        // opens or the scene loads. PopRebornWnd ignores repeat calls while its window is shown.
        if (GameDataManager.gameInfo.IsStart &&  hero == null)
        {
            if (GameDataManager.Rebornnum < 3)
            {
                PopRebornWnd();
            }
            else
            {
                GameDataManager.SaveData();
                Application.LoadLevel(Global.game_result);
                GameDataManager.Rebornnum = 0;
            }
        }
	}

    /// <summary>
    /// 暂停按钮处理
    /// </summary>
    void OnPauseBtnClick(GameObject btn)
    {
        PopPauseWnd();
    }

    void PopPauseWnd()
    {
        if (pauseWnd && pauseWnd.activeSelf == false)
        {
            Time.timeScale = 0f;
            pauseWnd.SetActive(true);
        }
    }

    void PopRebornWnd()
    {
        if (rebornWnd && rebornWnd.activeSelf == false)
        {
            Time.timeScale = 0f;
            rebornWnd.SetActive(true);
        }
    }

    void OnXpBtnClick(GameObject button)
    {
        if (!GameDataManager.gameInfo.IsStart)
        {
            return;
        }
        if (GameDataManager.gameInfo.life <= 0)
        {
            return;
        }
        if (!Hero.Instance.CanXp())
        {
            return;
        }
        // useXp spends one full charge, so it runs only after every earlier check has passed.
        if (!GameDataManager.gameInfo.useXp())
        {
            return;
        }
        if (xpSkill)
        {
            Hero.Instance.PlayXpSkillFx(xpSkill);
        }
    }

    void OnDrag(DragGesture gesture)
    {
        //暂停时
        if (Time.timeScale == 0.0f)
        {
            return;
        }

        if (hero && GameDataManager.gameInfo.life > 0)
        {
            // posHero holds the proposed position, and the move is applied only if that stays on
            // screen. posHero is then reset to the real position, which drops a rejected step.
            Vector2 result = VisibleUtil.getWorldSize(gesture.DeltaMove);
            posHero.x += result.x;
            posHero.y += result.y;
            if (VisibleUtil.IsInScreen(posHero, sizeHero))
            {
                hero.transform.Translate(result.x, result.y, 0);
            }
            //保存英雄旧位置
            posHero = hero.transform.position;
        }
    }
}
