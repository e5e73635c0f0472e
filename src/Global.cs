using UnityEngine;
/// <summary>
/// 全局变量
/// </summary>
public class Global 
{
	/// <summary>
	/// 游戏帧率
	/// </summary>
	public static int gameFrameRate = 40;
	/// <summary>
	/// 移动帧率
	/// </summary>
	public static int moveFrameRate = 70;
    /// <summary>
    /// 游戏登陆
    /// </summary>
    public static string game_login = "GameLogin";
    /// <summary>
    /// 游戏起始
    /// </summary>
    public static string game_start = "GameStart";
    /// <summary>
    /// 游戏主场景
    /// </summary>
    public static string game_scene = "GameScene";
    /// <summary>
    /// 游戏结算界面
    /// </summary>
    public static string game_result = "GameResult";
    /// <summary>
    /// 游戏加载界面
    /// </summary>
    public static string loading = "Loading";
    /// <summary>
    /// 人物场景
    /// </summary>
    public static string hero_scene = "HeroScene";

	/// <summary>
	/// 角色疯狂时间
	/// </summary>
	public static float heroCrazyTime = 5.0f;
	/// <summary>
	/// Boss出场时间
	/// </summary>
	public static float bossLoginTime = 3.0f;
	/// <summary>
	/// 每一轮怪波开始时间
	/// </summary>
	public static float waveStartTime = 3.0f;
	/// <summary>
	/// derection速度
	/// </summary>
	public static float autoflySpeed=0.18f;

	/// <summary>
	/// 桃子增长循环-单位/秒
	/// </summary>
	public static int AddActTimeLoop = 480;
	/// <summary>
	/// 默认桃子最大值
	/// </summary>
	public static int DefaultMaxXdl = 5;

	/// <summary>
	/// 怒气最大值
	/// </summary>
	public static int  xpFullValue =2000;
	/// <summary>
	/// 怒气拥有时候所能积蓄的攻击值
	/// </summary>
	public static int xpDamage =10000;
	/// <summary>
	/// 每个子弹的攻击敌人时候的怒气值
	/// </summary>
	public static int xpBuffer = 3;
	/// <summary>
	/// 决战至尾第一次重生元宝数量
	/// </summary>
	public static  int reborn_gold = 20;
	/// <summary>
	/// 决战至尾第二次重生元宝数量
	/// </summary>
	public static int reborn_goldtwo = 50;
	/// <summary>
	/// 决战至尾第三次重生元宝数
	/// </summary>
	public static int reborn_goldthree = 100;
	/// <summary>
	/// 购买桃子使用元宝数量
	/// </summary>
	public static int buyxdl_gold = 20;
	/// <summary>
	/// 击杀每个怪金钱叠加
	/// </summary>
	public static float soulAddMoney = 0.5f;
	/// <summary>
	/// 击杀每个怪分数叠加
	/// </summary>
	public static int soulAddScore = 12;
	/// <summary>
	/// 冲刺模式下相对于初始状态移动速度的增倍
	/// </summary>
	public static float rush_addSpeed = 4.0f;
	/// <summary>
	/// 英雄刚进入的无敌时间
	/// </summary>
	public static float startWudiTime = 3.0f;
	/// <summary>
	/// 受击无敌时间
	/// </summary>
	public static float hitWudiTime = 2f;
	/// <summary>
	/// 道具生命值增加比例
	/// </summary>
	public static float itemAddLife = 0.15f;
	/// <summary>
	/// 道具无敌时间
	/// </summary>
	public static float itemWudiTime = 6f;
	/// <summary>
	/// 怪物发出的小型炸弹（小于总血量的自杀型炸弹）所造成的伤害为总血量的20%
	/// </summary>
	public static float s_triggerDamage = 0.2f;
	/// <summary>
	/// 怪物发出的中型炸弹（小于总血量的自杀型炸弹）所造成的伤害为总血量的40%
	/// </summary>
	public static float m_triggerDamage = 0.4f;
	/// <summary>
	/// 怪物发出的大型炸弹（小于总血量的自杀型炸弹）所造成的伤害为总血量的70%
	/// </summary>
	public static float l_triggerDamage = 0.7f;
	///<summary>
	///boss出的直接可以杀死玩家的炸弹的所造成的伤害为总血量的100%
	///</summary>
	public static float boss_triggerDamage = 1.0f;
	/// <summary>
	/// 音效 玩家攻击音效
	/// </summary>
	public static int s_bullet = 0;
	/// <summary>
	/// 音效 玩家死亡音效
	/// </summary>
	public static int s_dead = 1;
	/// <summary>
	/// 音效 玩家升级音效
	/// </summary>
	public static int s_powerup = 2;
	/// <summary>
	/// 音效 玩家小炸弹音效
	/// </summary>
	public static int s_superskill = 3;
	/// <summary>
	/// 音效 玩家冲刺疯狂
	/// </summary>
	public static int s_crazy = 4;
	/// <summary>
	/// 音效 怪物死亡音效
	/// </summary>
	public static int s_mdead = 5;

	/// <summary>
	/// 波次调整
	/// </summary>
	public static int waveLifeAdjust = 15;

	/// <summary>
	/// 目标奖励字段值
	/// </summary>
	public static int[] targetAwards = new int[]{
		0,
		1000500,
		0,
		1000800,
		0,
		1001500,
		0,
		1003000,
		0,
		2000010,
		0
	};
	//分数评分
	public static int[] scoreGrades = new int[]{
		50000, 120000,260000, 500000
	};

	//分数等级标签
	public static string[] scoreGradeFlags = new string[]{
		"icon_account_d","icon_account_c","icon_account_b","icon_account_a","icon_account_s"
	};

	//掉落道具类型 (droprules.xml 的 typeid)
	public const int soul = 1;       //灵气
	public const int powerUp = 2;    //子弹升级
	public const int superHero = 3;  //直接暴走
	public const int defAdd = 4;     //护盾
	public const int hpAdd = 5;      //回血

}

/// <summary>
/// 全局字符串
/// </summary>
public class GlobalString
{
	//加载界面tips
	public static string[] loading_tips = new string[]
	{
			"Tips:打开音效或许有不一样的感觉哦!",
			"Tips:每天坚持登陆游戏,可以获得大量登陆奖励哦!",
			"Tips:连续登陆奖励如果断了,需要从第一天开始领取哦!",
			"Tips:首次充值将获赠大量元宝.",
			"Tips:铜钱不足时不妨试试购买铜钱.",
			"Tips:可以通过强化和进化角色来提升战斗力.",
			"Tips:要想战力高?强化和进化角色才是王道啊!",
			"Tips:玩家每次开始战斗都需要消耗一颗蟠桃哦!",
			"Tips:蟠桃每8分钟会自动恢复一个哦!",
			"Tips:蟠桃数量达到5个后就不会自动恢复了.",
			"Tips: 通过商店购买可以补满蟠桃.",
			"Tips:不知道做什么时就来看看每日任务吧.",
			"Tips:完成每日任务可以领取对应活跃奖励哦!",
			"Tips:不打无准备的战,记得战前准备些祝福哦!",
			"Tips:福源降临好神秘,不知道能得到什么呢.",
			"Tips:听说有人使用祝福召唤来了神兵协助~",
			"Tips:用了祝福罗汉金身,开局冲刺谁能挡我？",
			"Tips:使用佛法加成,战力提升有如神助.",
			"Tips:凤凰涅槃,护你战斗到最后一刻.",
			"Tips:使用通天佛法,秒杀怪物只在一瞬间.",
			"Tips:小心避开突然出现的袭击物.",
			"Tips:战斗中注意躲开怪物发出的各种子弹.",
			"Tips:怪物会掉落灵气,收集灵气可以释放必杀技哦!",
			"Tips:战斗中子弹满级后可以发动暴走哦!",
			"Tips:战斗中吃到某些道具会直接进入暴走状态.",
			"Tips:角色暴走时攻击大幅提高,可持续4秒.",
			"Tips:打开宝箱有机会获得角色进化材料.",
			"Tips:暴走状态下,击杀怪物可获得双倍分数.",
			"Tips:关卡怪物会掉落各种加成道具哦!",
			"Tips:护盾可以让你在时间段内变得无敌哦!",
			"Tips:被攻击时子弹威力会-1直至初阶.",
			"Tips:战斗失败别气馁,强化角色后再试试.",
			"Tips:成功就是不断的超越自我,刷新记录!",
			"Tips:快将自己获得高分的喜悦分享给大家吧.",
			"Tips:玩家战斗时吸收的灵气最后会结算成铜钱哦!",
			"Tips:宝箱获得的进化材料会直接存到仓库里哦!",
			"Tips:角色进化材料不足时就多打打关卡吧.",
			"Tips:角色进化后变得更加酷炫强大了!",
			"Tips:您知道吗,角色界面进行角色切换可以购买角色!",
			"Tips:未拥有的角色将无法出战,赶快购买拥有吧.",
			"Tips:罗刹女和白骨夫人看起来都好漂亮啊!",
			"Tips:通过收集灵气最多可累计3个必杀技.",
			"Tips:打开排行榜,看看自己有多强力.",
			"Tips:排行榜每周都会进行结算.",
			"Tips:人物等级越高,分数和金钱加成越多哦!",
			"Tips:每个角色都有属于自己的必杀技哦!",
			"Tips:不同角色战斗时的效果各种精彩华丽啊!",
			"Tips:角色升级可增加攻击值和生命值,提升战斗力.",
			"Tips:战力是得高分的标准,但技术也是不可或缺的.",
			"Tips:角色最高可以升级到90级.",
			"Tips:角色等级达到当前上限后,需要进化才可继续升级."

	};

	/// <summary>
	/// 名称
	/// </summary>
	public static string nameLabel ="角色名称：";
	/// <summary>
	/// 等级
	/// </summary>
	public static string levelLabel = "等级：";
	/// <summary>
	/// 生命
	/// </summary>
	public static string lifeLabel="生命值：";
	/// <summary>
	/// 攻击
	/// </summary>
	public static string attackLabel = "攻击值：";
	/// <summary>
	/// 金钱加成
	/// </summary>
	public static string moneyaddLabel="金钱加成：";
	/// <summary>
	/// 分数加成
	/// </summary>
	public static string scoreaddLabel="分数加成：";
	/// <summary>
	/// 特殊技能描述
	/// </summary>
	public static string xpskillLabel = "特殊技能：";
	/// <summary>
	/// 已获得
	/// </summary>
	public static string hadGetLabel="已获得";
	/// <summary>
	/// 购买
	/// </summary>
	public static string buyLabel="购买";
	/// <summary>
	/// 出战
	/// </summary>
	public static string activeLabel="出战";
	/// <summary>
	/// 进化
	/// </summary>
	public static string upgradeLabel="进化";	
	/// <summary>
	/// 升级
	/// </summary>
	public static string uplevelLabel="升级";

	/// <summary>
	/// 每天奖励
	/// </summary>
	public static string[] dayrewardLabels=new string[]{
		"第一天","第二天","第三天","第四天","第五天","第六天","第七天"
	};
	/// <summary>
	/// 天奖励数值
	/// </summary>
	public static string[] dayrewardValueLabels=new string[]{
		"2","588","10","1288","30","5888","50"
	};
	/// <summary>
	/// 天奖励类型
	/// </summary>
	public static string[] dayrewardtype=new string[]{
		"icon_system_power","icon_system_copper","icon_system_gold","icon_system_copper","icon_system_gold","icon_system_copper","icon_system_gold"
	};
	/// <summary>
	/// 购买铜钱数量
	/// </summary>
	public static string[] buymoneynumlables=new string[]{
		"2500","5200","11000","28000","88000","188000"
	};
	/// <summary>
	/// 购买铜钱使用元宝数量
	/// </summary>
	public static string[] buymoneygoldnumlables = new string[]{
		"50","100","200","500","1500","3000"
	};

	/// <summary>
	/// 元宝价格
	/// </summary>
	public static string[] buygoldfristlables=new string[]{
		"30","160","380","1000","1800","5000"
	};
	/// <summary>
	/// 元宝数量
	/// </summary>
	public static string[] buygoldnumlables=new string[]{
		"60","300","680","1680","3280","6480"
	};

	/// <summary>
	/// 购买元宝数量
	/// </summary>
	public static string[] buygoldlables=new string[]{
		"6","30","68","168","328","648"
	};
     /// <summary>
     /// 未完成
     /// </summary>
    public static string notFinished = "未完成";
    /// <summary>
    /// 已完成
    /// </summary>
    public static string hadFinished = "已完成";
    /// <summary>
    /// 完成度
    /// </summary>
    public static string taskState = "完成度";

    /// <summary>
    /// 没有获得奖励
    /// </summary>
    public static string noItemAward = "很抱歉，您没获得任何宝箱";
    /// <summary>
    /// 提示元宝不足
    /// </summary>
    public static string misgoldlable="您的元宝不足，请赶快到商店购买吧";
    /// <summary>
    /// 提示铜钱不足
    /// </summary>
    public static string mismoneylable="您的铜钱不足，请赶快到商店购买吧";
    ///<summary>
    ///购买元宝
    ///</summary>
    public static string misbuygold="购买元宝";
    ///<summary>
    ///购买铜钱
    ///</summary>
    public static string misbuymoney="购买铜钱";
}
