using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
	static GameInfo Info { get { return GameDataManager.gameInfo; } }
	static GameObject HeroObject { get { return GameObject.FindGameObjectsWithTag("Hero").FirstOrDefault(); } }

	/// <summary>Opens the fight with the hero at that index (level 1, grade 1) and no blessings.</summary>
	static void Fight(int hero = 0, bool waves = false)
	{
		Player(0, 0);
		string owned = string.Join(",", Enumerable.Range(0, 3).Select(i => i == 0 || i == hero ? "1" : "0")) + ",";
		Heroes(owned, "1,1,1,", "1,1,1,", hero);
		for (uint id = 1; id <= 5; id++) while (Save.UseBuffer(id)) { }
		GameDataManager.Rebornnum = 0;
		Open(Global.game_scene);
		if (!waves) GameObject.Find("EnemyGenerator").SetActive(false);
	}

	/// <summary>Runs past the start invincibility.</summary>
	static void Play() { PlayerLoop.Frames(130); }

	static GameObject Spawn(string prefab, Vector3 at)
	{
		return (GameObject)Object.Instantiate(Resources.Load(prefab), at, Quaternion.identity);
	}

	static Enemy Foe(Vector3 at, int type = 1001, int life = 1000, int path = 1, int drop = 0, bool still = false)
	{
		Enemy e = Spawn(type >= 2000 ? "Boss1" : "EnemySmall", at).GetComponent<Enemy>();
		e.InitAttrib(life, 100, type, drop);
		e.GetComponent<MoveBase>().InitMovePathById(path);
		e.GetComponent<MoveBase>().Stop = still;
		return e;
	}

	static int Count(string name) { return PlayerLoop.SceneObjects.Count(g => g.name == name && g.activeInHierarchy); }

	static bool RunUntil(System.Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (done()) return true;
			PlayerLoop.Frame();
		}
		return done();
	}

	static AudioSource Music { get { return GameObject.Find("SoundsManager").GetComponents<AudioSource>()[0]; } }

	[Fact]
	public void J24_GameStartsWithTheHeroItsLevelAndBlessings()
	{
		Player(100, 1000);
		Heroes("1,0,0,", "2,1,1,", "1,1,1,");
		Assert.True(Save.BuyBuffer(BufferType.BULLET_UP) && Save.BuyBuffer(BufferType.POWER_UP));
		Open(Global.game_scene);
		Assert.Equal("Hero1_1(Clone)", HeroObject.name);
		int life = (int)HeroLevelData.GetData(1, 2).life;
		Assert.Equal(life + (int)(life * 0.2f), Info.life);
		Assert.Equal(1, Info.bulletLevel);
		Assert.Equal(0, Save.GetBufferCount(BufferType.BULLET_UP));
		Assert.False(Info.IsStart);
		Assert.Equal(88, HeroObject.GetComponent<Uni2DSprite>().VertexColor.g);
		Assert.False(Hero.Instance.HitByEnemyBullet(10));
		Play();
		Assert.True(Info.IsStart);
		Assert.Equal(255, HeroObject.GetComponent<Uni2DSprite>().VertexColor.g);
		Assert.True(Hero.Instance.HitByEnemyBullet(10));
	}

	[Fact]
	public void J25_DragMovesTheHeroOnScreenButNotWhilePaused()
	{
		Fight();
		Play();
		Vector3 start = HeroObject.transform.position;
		Host.Drag(100, 50);
		Assert.Equal(start.x + 1, HeroObject.transform.position.x, 3);
		Assert.Equal(start.y + 0.5f, HeroObject.transform.position.y, 3);
		Host.Drag(-1000, 0);
		Assert.Equal(start.x + 1, HeroObject.transform.position.x, 3);
		Click("pause_btn");
		Host.Drag(50, 0);
		Assert.Equal(start.x + 1, HeroObject.transform.position.x, 3);
	}

	[Fact]
	public void J26_StraightBulletsByLevelHitWhatIsAhead()
	{
		Fight();
		Play();
		Assert.True(Count("HeroBullet1(Clone)") > 0 && Count("HeroBullet2(Clone)") == 0);
		Info.changeBulletLev(1);
		PlayerLoop.Frames(10);
		Assert.True(Count("HeroBullet2(Clone)") > 0);
		Foe(new Vector3(0, -0.1f, 0), 2001, still: true);
		PlayerLoop.Frames(30);
		Assert.True(Info.bosslife < 1);
		Assert.True(Count("HitFx(Clone)") > 0);
	}

	[Fact]
	public void J26_HomingBulletsTurnToAnEnemyOffTheLine()
	{
		Fight(1);
		Play();
		Foe(new Vector3(1, 1.6f, 0), 2001, still: true);
		PlayerLoop.Frames(60);
		Assert.True(Info.bosslife < 1);
	}

	[Fact]
	public void J26_LineBeamStretchesToTheEnemyAhead()
	{
		Fight(2);
		Play();
		Transform beam = Find<Transform>("beam");
		Assert.Equal(8, beam.localScale.x, 3);
		Foe(new Vector3(0, -0.1f, 0), 2001, still: true);
		PlayerLoop.Frames(5);
		Assert.Equal(-beam.position.x, beam.localScale.x, 2);
		Assert.Equal(1, Count("BeamHitFx(Clone)"));
		Assert.True(Info.bosslife < 1);
	}

	[Fact]
	public void J27_WavesComeFromTheTablesAndFireBursts()
	{
		Fight(waves: true);
		Info.life = 100000;
		Assert.True(RunUntil(() => GameObject.FindGameObjectsWithTag("Enemy").Length > 0, 200));
		GameObject[] wave = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(2, wave.Length);
		Assert.All(wave, e => Assert.Equal("EnemySmall(Clone)", e.name));
		float x = wave[0].transform.position.x;
		Assert.True(RunUntil(() => GameObject.FindGameObjectsWithTag("EnemyBullet").Length > 0, 100));
		Assert.True(wave[0] == null || wave[0].transform.position.x < x);
		Assert.True(RunUntil(() => Count("EnemyMiddle(Clone)") == 1, 600));
	}

	[Fact]
	public void J27_PathsGoInCirclesAndToAPoint()
	{
		Fight();
		Enemy circling = Foe(new Vector3(2, 1, 0), path: 2);
		Enemy going = Foe(new Vector3(2, 0, 0), path: 3);
		PlayerLoop.Frames(20);
		Assert.Equal(1, going.transform.position.x, 2);
		Assert.Equal(0, going.transform.position.y, 2);
		PlayerLoop.Frames(15 + 64);
		Assert.Equal(0.25f, circling.transform.position.x, 1);
		Assert.Equal(2.2f, circling.transform.position.y, 1);
		PlayerLoop.Frames(63 + 150);
		Assert.True(circling != null && circling.transform.position.IsInScreen(new Vector2(0.01f, 0.01f)));
		Assert.True(going == null);
	}

	[Fact]
	public void J27_TouchingAnEnemyHurtsTheHero()
	{
		Fight();
		Play();
		int life = Info.life;
		Foe(HeroObject.transform.position, still: true);
		PlayerLoop.Frames(2);
		Assert.Equal(life - (int)(Info.maxlife * Global.s_triggerDamage), Info.life);
	}
}
