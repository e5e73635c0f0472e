/*
 * Drives the fight scene one frame at a time through PlayerLoop to check hero movement, bullet
 * kinds, enemy paths and waves, damage, pickups, bosses, revives, the HUD, sound and task counts.
 * Fight prepares the save and opens the scene, optionally turning off the EnemyGenerator so the
 * only enemies are those placed by Foe. Play then runs past the start invincibility. Foe spawns a
 * prefab and sets it up with its attributes, effects and path, and RunUntil polls a condition
 * frame by frame up to a limit. The game's static state outlives each test, so tests set the
 * values they check, such as Info.life, before asserting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
	static GameInfo Info { get { return GameDataManager.gameInfo; } }
	/// <summary>
	/// FirstOrDefault gives null once the hero object is gone, which the death tests wait for.
	/// </summary>
	static GameObject HeroObject { get { return GameObject.FindGameObjectsWithTag("Hero").FirstOrDefault(); } }

	/// <summary>Opens the fight with the hero at that index (level 1, grade 1) and no blessings.</summary>
	static void Fight(int hero = 0, bool waves = false)
	{
		Player(0, 0);
		// Hero 0 is always owned, plus the chosen one: hero 2 gives "1" for index 0, "0" for 1 and
		// "1" for 2, so "1,0,1,", with the trailing comma the save lists use.
		string owned = string.Join(",", Enumerable.Range(0, 3).Select(i => i == 0 || i == hero ? "1" : "0")) + ",";
		Heroes(owned, "1,1,1,", "1,1,1,", hero);
		// UseBuffer is called again for the same id while it returns true, which spends every
		// stored charge of ids 1 to 5, so blessings bought by earlier tests do not carry into this
		// fight.
		for (uint id = 1; id <= 5; id++) while (Save.UseBuffer(id)) { }
		Open(Global.game_scene);
		// With the generator off, only enemies made by Foe take part, so positions and counts stay
		// predictable.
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
		// A type of 2000 or more picks the Boss1 prefab, so 2001 gives a boss and the default 1001
		// gives EnemySmall.
		Enemy e = Spawn(type >= 2000 ? "Boss1" : "EnemySmall", at).GetComponent<Enemy>();
		e.InitAttrib(life, 100, type, drop);
		e.InitFxs(Resources.Load("MonsterDeadFx"), Resources.Load("BossDeadFx"));
		e.GetComponent<MoveBase>().InitMovePathById(path);
		// Stop set to true holds the enemy where it was placed, so bullets and contact land where
		// the test expects.
		e.GetComponent<MoveBase>().Stop = still;
		return e;
	}

	/// <summary>
	/// Only active objects count, so inactive ones left in the scene do not.
	/// </summary>
	static int Count(string name) { return PlayerLoop.SceneObjects.Count(g => g.name == name && g.activeInHierarchy); }

	static bool RunUntil(System.Func<bool> done, int maxFrames)
	{
		// The condition is checked before each frame and once after the last, so at most maxFrames
		// frames run, and none run if it already holds.
		for (int i = 0; i < maxFrames; i++)
		{
			if (done()) return true;
			PlayerLoop.Frame();
		}
		return done();
	}

	/// <summary>
	/// Index 0 is the music source; the fight music test reads sound effects from index 1.
	/// </summary>
	static AudioSource Music { get { return GameObject.Find("SoundsManager").GetComponents<AudioSource>()[0]; } }

	[Fact]
	public void GameStartsWithTheHeroItsLevelAndBlessings()
	{
		Player(100, 1000);
		Heroes("1,0,0,", "2,1,1,", "1,1,1,");
		Assert.True(Save.BuyBuffer(BufferType.BULLET_UP) && Save.BuyBuffer(BufferType.POWER_UP));
		Open(Global.game_scene);
		Assert.Equal("Hero1_1(Clone)", HeroObject.name);
		int life = (int)HeroLevelData.GetData(1, 2).life;
		// The assertion expects 20% extra life from the bought blessings, truncated: a table life
		// of 105 would give 105 + 21 = 126.
		Assert.Equal(life + (int)(life * 0.2f), Info.life);
		Assert.Equal(1, Info.bulletLevel);
		Assert.Equal(0, Save.GetBufferCount(BufferType.BULLET_UP));
		Assert.False(Info.IsStart);
		// A green of 88 marks the start invincibility, during which a hit returns false; after
		// Play it is back to 255 and hits count.
		Assert.Equal(88, HeroObject.GetComponent<Uni2DSprite>().VertexColor.g);
		Assert.False(Hero.Instance.HitByEnemyBullet(10));
		Play();
		Assert.True(Info.IsStart);
		Assert.Equal(255, HeroObject.GetComponent<Uni2DSprite>().VertexColor.g);
		Assert.True(Hero.Instance.HitByEnemyBullet(10));
	}

	[Fact]
	public void DragMovesTheHeroOnScreenButNotWhilePaused()
	{
		Fight();
		Play();
		Vector3 start = HeroObject.transform.position;
		// The asserts imply 100 drag units per world unit: (100, 50) moves the hero by (1, 0.5).
		Host.Drag(100, 50);
		Assert.Equal(start.x + 1, HeroObject.transform.position.x, 3);
		Assert.Equal(start.y + 0.5f, HeroObject.transform.position.y, 3);
		// A drag that would take the hero off screen leaves x where it was instead of moving it
		// part way.
		Host.Drag(-1000, 0);
		Assert.Equal(start.x + 1, HeroObject.transform.position.x, 3);
		Click("pause_btn");
		Host.Drag(50, 0);
		Assert.Equal(start.x + 1, HeroObject.transform.position.x, 3);
	}

	[Fact]
	public void StraightBulletsByLevelHitWhatIsAhead()
	{
		Fight();
		Play();
		Assert.True(Count("HeroBullet1(Clone)") > 0 && Count("HeroBullet2(Clone)") == 0);
		// Raising the level switches the fired prefab from HeroBullet1 to HeroBullet2.
		Info.changeBulletLev(1);
		PlayerLoop.Frames(10);
		Assert.True(Count("HeroBullet2(Clone)") > 0);
		// A boss type is used because its damage shows in Info.bosslife, which starts at 1 and
		// drops below 1 once it is hit.
		Foe(new Vector3(0, -0.1f, 0), 2001, still: true);
		PlayerLoop.Frames(30);
		Assert.True(Info.bosslife < 1);
		Assert.True(Count("HitFx(Clone)") > 0);
	}

	[Fact]
	public void HomingBulletsTurnToAnEnemyOffTheLine()
	{
		Fight(1);
		Play();
		// Hero index 1 fires homing bullets; the boss at (1, 1.6) is off the straight line, so
		// only bullets that turn can reach it.
		Foe(new Vector3(1, 1.6f, 0), 2001, still: true);
		PlayerLoop.Frames(60);
		Assert.True(Info.bosslife < 1);
	}

	[Fact]
	public void LineBeamStretchesToTheEnemyAhead()
	{
		Fight(2);
		Play();
		Transform beam = Find<Transform>("beam");
		// With nothing ahead the beam is at its full scale of 8.
		Assert.Equal(8, beam.localScale.x, 3);
		Foe(new Vector3(0, -0.1f, 0), 2001, still: true);
		PlayerLoop.Frames(5);
		// The enemy stands at x 0, so the beam's length from its own x to the enemy is 0 -
		// beam.position.x, which is what its x scale must equal.
		Assert.Equal(-beam.position.x, beam.localScale.x, 2);
		Assert.Equal(1, Count("BeamHitFx(Clone)"));
		Assert.True(Info.bosslife < 1);
	}

	[Fact]
	public void WavesComeFromTheTablesAndFireBursts()
	{
		Fight(waves: true);
		// A very large life keeps wave bullets and contact from ending the fight early.
		Info.life = 100000;
		Assert.True(RunUntil(() => GameObject.FindGameObjectsWithTag("Enemy").Length > 0, 200));
		GameObject[] wave = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(2, wave.Length);
		Assert.All(wave, e => Assert.Equal("EnemySmall(Clone)", e.name));
		float x = wave[0].transform.position.x;
		Assert.True(RunUntil(() => GameObject.FindGameObjectsWithTag("EnemyBullet").Length > 0, 100));
		// The first enemy may already be destroyed, and then it compares equal to null; otherwise
		// it must have moved left.
		Assert.True(wave[0] == null || wave[0].transform.position.x < x);
		Assert.True(RunUntil(() => Count("EnemyMiddle(Clone)") == 1, 600));
	}

	[Fact]
	public void PathsGoInCirclesAndToAPoint()
	{
		Fight();
		Info.life = 1000000;
		// Path 2 and path 3 come from the move path table.
		Enemy circling = Foe(new Vector3(2, 1, 0), path: 2);
		Enemy going = Foe(new Vector3(2, 0, 0), path: 3);
		PlayerLoop.Frames(20);
		// After 20 frames the enemy on path 3 has reached (1, 0) from its start at (2, 0).
		Assert.Equal(1, going.transform.position.x, 2);
		Assert.Equal(0, going.transform.position.y, 2);
		PlayerLoop.Frames(15 + 70);
		// The looser tolerance of 0.05 here allows for a point reached partway through a turn.
		Assert.Equal(0.25f, circling.transform.position.x, 0.05f);
		Assert.Equal(2.2f, circling.transform.position.y, 0.05f);
		PlayerLoop.Frames(70);
		Assert.Equal(0.25f, circling.transform.position.x, 2);
		Assert.Equal(1f, circling.transform.position.y, 2);
		// 14 runs of 140 frames, 1960 in all, must bring the circling enemy back to the same
		// point, and by then the path 3 enemy has been removed.
		PlayerLoop.Frames(140 * 14);
		Assert.Equal(0.25f, circling.transform.position.x, 2);
		Assert.Equal(1f, circling.transform.position.y, 2);
		Assert.True(going == null);
	}

	[Fact]
	public void TouchingAnEnemyHurtsTheHero()
	{
		Fight();
		Play();
		int life = Info.life;
		Foe(HeroObject.transform.position, still: true);
		PlayerLoop.Frames(2);
		// Contact costs maxlife times s_triggerDamage, truncated: a maxlife of 600 and a factor of
		// 0.1 would cost 60.
		Assert.Equal(life - (int)(Info.maxlife * Global.s_triggerDamage), Info.life);
	}

	[Fact]
	public void BossEntersDiesChangesTheSceneAndStagesLoop()
	{
		Fight(waves: true);
		Info.life = 1000000;
		// The boss entry effect and the boss_in music come before the boss itself appears.
		Assert.True(RunUntil(() => Count("BossLoginFx(Clone)") == 1, 3000));
		Assert.Equal("boss_in", Music.clip.name);
		Assert.True(RunUntil(() => Count("Boss1(Clone)") == 1, 200));
		Assert.Equal("boss_fight", Music.clip.name);
		Enemy boss = GameObject.Find("Boss1(Clone)").GetComponent<Enemy>();
		// The hero keeps firing, so the boss life fraction drops below 1 and the boss bar follows
		// it.
		Assert.True(RunUntil(() => Info.bosslife < 1, 400));
		Assert.True(Find<UIProgressBar>("boss_bar").value < 1);
		string background = PlayerLoop.SceneObjects.First(g => g.GetComponent<ScrollLayer>() != null).name;
		// Damage far above any boss life kills the boss at once; its death effect shows on the
		// next frame.
		boss.HitByHeroBullet(100000);
		PlayerLoop.Frame();
		Assert.Equal(1, Count("BossDeadFx(Clone)"));
		Assert.True(RunUntil(() => boss == null, 30));
		// Killing the boss starts a scene change, resets bosslife to 1 and brings back a fight
		// track.
		Assert.True(SceneManager.bChangeScene);
		Assert.Equal(1f, Info.bosslife);
		Assert.StartsWith("fight_", Music.clip.name);
		Assert.True(RunUntil(() => !SceneManager.bChangeScene, 400));
		// Once the change ends, the first scroll layer in the scene has a different name, so the
		// background was swapped.
		Assert.NotEqual(background, PlayerLoop.SceneObjects.First(g => g.GetComponent<ScrollLayer>() != null).name);
		Assert.True(RunUntil(() => Count("EnemyLarge(Clone)") == 1, 400));
		// The second stage brings EnemyLarge and then Boss2, with the wave count at 2.
		Assert.True(RunUntil(() => Count("Boss2(Clone)") == 1, 3000));
		Assert.Equal(2, Info.curWaveCount);
		GameObject.Find("Boss2(Clone)").GetComponent<Enemy>().HitByHeroBullet(100000);
		// After Boss2 dies, small enemies appear again, so the stages loop.
		Assert.True(RunUntil(() => Count("EnemySmall(Clone)") > 0, 1000));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void LaterWavesAddLifeToEnemiesButNotToBosses()
	{
		Fight();
		// Wave 2 is set before Foe runs, so the enemies below are made in a later wave.
		Info.curWaveCount = 2;
		Enemy boss = Foe(new Vector3(2, 2, 0), type: 2001, life: 120, still: true);
		Enemy small = Foe(new Vector3(2, -2, 0), life: 30, still: true);
		PlayerLoop.Frames(2);
		// The boss dies from exactly its given life of 120, but the small enemy survives its given
		// 30, so extra life is added only to the ordinary enemy.
		Assert.True(boss.HitByHeroBullet(120) && boss.IsDead());
		Assert.True(small.HitByHeroBullet(30) && !small.IsDead());
	}

	[Fact]
	public void KillsScoreAndDropByTheRules()
	{
		Fight();
		Play();
		Enemy e = Foe(new Vector3(0, 2, 0), life: 10, drop: 1);
		PlayerLoop.Frames(2);
		Assert.True(e.HitByHeroBullet(10));
		PlayerLoop.Frame();
		// Each kill of a Foe enemy scores 100 in these tests, which is why the skill and rush
		// tests expect 200 and 300.
		Assert.Equal(100, Info.score);
		// Drop rule 1 gives a soul as its first item, as the build test checks, so a DropSoul
		// appears.
		Assert.Equal(1, Count("DropSoul(Clone)"));
		Assert.Equal(1, Count("MonsterDeadFx(Clone)"));
	}

	[Fact]
	public void PickUpsTakeEffect()
	{
		Fight();
		Play();
		Vector3 at = HeroObject.transform.position;
		// Each pickup is spawned on the hero so it is collected within the next two frames.
		Spawn("DropSoul", at);
		PlayerLoop.Frames(2);
		Assert.Equal(1, Info.soul);
		Assert.Equal(1, Info.xpValue);
		Assert.Equal(Global.soulAddScore, Info.score);
		Spawn("DropPowerUp", at);
		PlayerLoop.Frames(2);
		Assert.Equal(1, Info.bulletLevel);
		Assert.Equal(1, Count("LevelUpFx(Clone)"));
		Spawn("DropSuper", at);
		PlayerLoop.Frames(2);
		Assert.Equal(Info.bulletMaxLevel, Info.bulletLevel);
		Assert.Equal(1, Count("CrazyFx(Clone)"));
		Info.life = 10;
		Spawn("DropHeal", at);
		PlayerLoop.Frames(2);
		// Healing adds maxlife times itemAddLife, truncated, on top of the 10 set just before.
		Assert.Equal(10 + (int)(Info.maxlife * Global.itemAddLife), Info.life);
		Spawn("DropShield", at);
		PlayerLoop.Frames(2);
		Assert.Equal(1, Count("RushFx(Clone)"));
		// The shield starts a rush, and during it an enemy bullet returns false.
		Assert.False(Hero.Instance.HitByEnemyBullet(5));
	}

	[Fact]
	public void HitsCostLifeAndBulletLevelThenDeathRemovesTheHero()
	{
		Fight();
		Play();
		// Level 2 lets the test see a hit drop the level by one.
		Info.changeBulletLev(2);
		int life = Info.life;
		Assert.True(Hero.Instance.HitByEnemyBullet(10));
		Assert.Equal(life - 10, Info.life);
		Assert.Equal(1, Info.bulletLevel);
		Assert.Equal(88, HeroObject.GetComponent<Uni2DSprite>().VertexColor.g);
		// Right after a hit the hero is invincible again, with the 88 tint; the 90 frames after
		// this let the next hit count.
		Assert.False(Hero.Instance.HitByEnemyBullet(10));
		PlayerLoop.Frames(90);
		Assert.True(Hero.Instance.HitByEnemyBullet(Info.life));
		PlayerLoop.Frame();
		Assert.Equal(1, Count("HeroDeadFx(Clone)"));
		// The dead hero's object is removed within 30 frames, and the revive button appears one
		// frame after that.
		Assert.True(RunUntil(() => HeroObject == null, 30));
		PlayerLoop.Frame();
		Assert.True(Shown("rebornBtn"));
	}

	[Fact]
	public void DeadRushKillsEnemiesThenTheHeroDiesWhenItEnds()
	{
		Fight();
		Play();
		// With bDeadRush set, a lethal hit starts a rush instead of killing the hero, and the flag
		// is used up.
		Info.bDeadRush = true;
		Enemy e = Foe(new Vector3(2, 1, 0), life: 5000, still: true);
		Assert.True(Hero.Instance.HitByEnemyBullet(Info.life));
		Assert.True(Hero.Instance.IsRush);
		Assert.False(Info.bDeadRush);
		// The rush destroys even an enemy with 5000 life within 20 frames; the hero dies only
		// after the rush ends.
		Assert.True(RunUntil(() => e == null, 20));
		Assert.True(RunUntil(() => !Hero.Instance.IsRush, 400));
		Assert.True(RunUntil(() => HeroObject == null, 40));
	}

	[Fact]
	public void SkillSpendsAChargeClearsBulletsAndHitsEveryEnemy()
	{
		Fight();
		Play();
		// Two full charges, so one click must leave exactly one.
		Info.xpValue = 2 * Global.xpFullValue;
		Enemy a = Foe(new Vector3(1, 2, 0), life: 5000, still: true), b = Foe(new Vector3(2, -2, 0), life: 5000, still: true);
		Spawn("EnemyBullet", new Vector3(3, 1, 0));
		// One frame so the spawned enemies and bullet take part before the click.
		PlayerLoop.Frame();
		Click("xp_btn");
		Assert.Equal(Global.xpFullValue, Info.xpValue);
		// The skill removes enemy bullets on the click itself, while the enemies die over the
		// following frames.
		Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyBullet"));
		Assert.True(RunUntil(() => a == null && b == null, 20));
		Assert.Equal(200, Info.score);
	}

	[Fact]
	public void PauseByButtonOrEscapeContinueAndBack()
	{
		Fight();
		Play();
		Click("pause_btn");
		// A time scale of 0 freezes moving objects, so the bullet's x is unchanged five frames
		// later.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("continueBtn"));
		Vector3 bullet = GameObject.Find("HeroBullet1(Clone)").transform.position;
		PlayerLoop.Frames(5);
		Assert.Equal(bullet.x, GameObject.Find("HeroBullet1(Clone)").transform.position.x);
		Click("continueBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("continueBtn"));
		Host.Key(KeyCode.Escape);
		Assert.True(Shown("continueBtn"));
		// Money is changed just before leaving, so finding 4321 in the file shows that going back
		// saves the data.
		Save.Money = 4321;
		Click("pauseBackBtn");
		Assert.Equal(Global.game_start, PlayerLoop.SceneName);
		Assert.Equal(1, Time.timeScale);
		string file = System.IO.Path.Combine(Application.persistentDataPath, "lightHerosData.dat");
		Assert.Contains("<Money>4321</Money>", System.IO.File.ReadAllText(file));
	}

	static void KillHero()
	{
		// Hits during invincibility return false, so the hit is retried each frame until one
		// lands.
		Assert.True(RunUntil(() => Hero.Instance.HitByEnemyBullet(Info.life), 100));
		// The wait also ends on a scene change, because a death with no revives left opens the
		// result scene instead of the revive button.
		Assert.True(RunUntil(() => Shown("rebornBtn") || PlayerLoop.SceneName != Global.game_scene, 40));
	}

	[Fact]
	public void ReviveForTwentyFiftyHundredGoldThenTheResult()
	{
		Fight();
		Play();
		KillHero();
		Click("rebornBtn");
		// With no gold the first revive shows the missing gold prompt and the revive button stays.
		Assert.Equal(GlobalString.misgoldlable, Text("promptText"));
		Assert.True(Shown("rebornBtn"));
		Click("promptCloseBtn");
		// Revives cost 20, 50 and then 100: 170 - 20 = 150, 150 - 50 = 100, 100 - 100 = 0.
		Save.Gold = 170;
		Click("rebornBtn");
		Assert.Equal(150, Save.Gold);
		Assert.True(HeroObject != null && !Shown("rebornBtn"));
		Assert.Equal(1, Time.timeScale);
		KillHero();
		Assert.Equal("50", Text("rebornPrice"));
		Click("rebornBtn");
		Assert.Equal(100, Save.Gold);
		KillHero();
		Click("rebornBtn");
		Assert.Equal(0, Save.Gold);
		KillHero();
		// A death after the third revive goes to the result scene, and the revive counter is back
		// at 0.
		Assert.Equal(Global.game_result, PlayerLoop.SceneName);
		Assert.Equal(0, GameDataManager.Rebornnum);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void BackFromReviveGoesToTheResult()
	{
		Fight();
		Play();
		KillHero();
		// Declining the revive goes straight to the result scene and restores the paused time
		// scale.
		Click("rebornBackBtn");
		Assert.Equal(Global.game_result, PlayerLoop.SceneName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HudShowsLifeBossGaugeScoreAndHead()
	{
		Save.HighScore = 4567;
		Fight();
		Play();
		Info.life = Info.maxlife / 2;
		// One and a half charges should show as a full xp bar and the count 1.
		Info.xpValue = Global.xpFullValue * 3 / 2;
		Info.score = 890;
		Info.bosslife = 0.25f;
		PlayerLoop.Frame();
		Assert.Equal(0.5f, Find<UIProgressBar>("hp_bar").value, 2);
		Assert.Equal(0.25f, Find<UIProgressBar>("boss_bar").value, 2);
		Assert.Equal(1f, Find<UIProgressBar>("xp_bar").value, 2);
		Assert.Equal("1", Text("xp_text"));
		Assert.Equal("890", Text("score_text"));
		Assert.Equal("4567", Text("hscore_text"));
		// Hero index 0 uses the head sprite head_hero1.
		Assert.Equal("head_hero1", Find<UISprite>("heroHead").spriteName);
	}

	[Fact]
	public void FightMusicAndSoundsById()
	{
		Fight();
		Assert.StartsWith("fight_", Music.clip.name);
		Assert.True(Music.isPlaying && Music.loop);
		Play();
		AudioSource sounds = GameObject.Find("SoundsManager").GetComponents<AudioSource>()[1];
		// Firing records a bullet one-shot on the second source.
		Assert.Contains(sounds.oneShots, c => c.name == "bullet");
		// The sound id s_mdead plays the monster_dead clip.
		SoundsManager.Instance.PlaySound(Global.s_mdead);
		Assert.Equal("monster_dead", sounds.oneShots.Last().name);
	}

	[Fact]
	public void BackgroundScrollsAndWrapsFasterInARush()
	{
		Fight();
		// The first child of the scroll layer is a background tile that moves left each frame.
		Transform tile = PlayerLoop.SceneObjects.First(g => g.GetComponent<ScrollLayer>() != null).transform.GetChild(0);
		Material sky = PlayerLoop.SceneObjects.First(g => g.GetComponent<ScrollTexture>() != null).GetComponent<Renderer>().material;
		float x = tile.position.x;
		PlayerLoop.Frames(10);
		Assert.True(tile.position.x < x);
		float slow = sky.GetTextureOffset("_MainTex").x;
		Play();
		Hero.Instance.StartRush();
		float before = sky.GetTextureOffset("_MainTex").x;
		PlayerLoop.Frames(10);
		// During a rush, ten frames must add more than four times the offset read after the first
		// ten frames of the fight.
		Assert.True(sky.GetTextureOffset("_MainTex").x - before > slow * 4);
		// The tile later wraps back to an x greater than where it started.
		Assert.True(RunUntil(() => tile.position.x > x, 4000));
	}

	[Fact]
	public void EffectsGoAndSpritesFlashBlinkAndPulse()
	{
		Fight();
		// The hit effect must expire within eight frames, and a bullet spawned at x 20 is removed
		// within three.
		Spawn("HitFx", new Vector3(0, 0, 0));
		Spawn("HeroBullet2", new Vector3(20, 0, 0));
		Uni2DSprite soul = Spawn("DropSoul", new Vector3(3, 2, 0)).GetComponent<Uni2DSprite>();
		Enemy e = Foe(new Vector3(1, 1, 0), still: true);
		PlayerLoop.Frames(3);
		Assert.Equal(0, Count("HeroBullet2(Clone)"));
		// The soul pickup pulses, so its green drops below 255.
		Assert.True(soul.VertexColor.g < 255);
		e.ChangeColor();
		Assert.Equal(88, e.GetComponent<Uni2DSprite>().VertexColor.g);
		PlayerLoop.Frames(5);
		Assert.Equal(255, e.GetComponent<Uni2DSprite>().VertexColor.g);
		Assert.Equal(0, Count("HitFx(Clone)"));
		// Without Play the hero is still invincible and blinks between 255 and 88.
		Assert.True(RunUntil(() => HeroObject.GetComponent<Uni2DSprite>().VertexColor.g == 255, 20));
		Assert.True(RunUntil(() => HeroObject.GetComponent<Uni2DSprite>().VertexColor.g == 88, 20));
	}

	[Fact]
	public void CrazyModeAtMaxLevelAndARushClearsTheScreen()
	{
		Fight();
		Play();
		Info.changeBulletLev(Info.bulletMaxLevel);
		// Reaching the top level starts crazy mode for heroCrazyTime.
		Assert.Equal(Global.heroCrazyTime, Info.crazyTime);
		PlayerLoop.Frames(190);
		Assert.Equal(Info.bulletMaxLevel, Info.bulletLevel);
		PlayerLoop.Frames(20);
		// The asserts expect crazy mode to end between 190 and 210 frames, dropping the level by
		// one.
		Assert.Equal(Info.bulletMaxLevel - 1, Info.bulletLevel);
		Enemy a = Foe(new Vector3(1, 1, 0), still: true), b = Foe(new Vector3(2, -1, 0), still: true);
		Enemy boss = Foe(new Vector3(2, 2, 0), type: 2001, still: true);
		PlayerLoop.Frames(2);
		Hero.Instance.StartRush();
		PlayerLoop.Frames(2);
		// The rush destroys the small enemies within two frames; the boss shows its death effect
		// and is removed later.
		Assert.True(a == null && b == null);
		Assert.Equal(1, Count("BossDeadFx(Clone)"));
		Assert.True(RunUntil(() => boss == null, 60));
		Assert.Equal(300, Info.score);
	}

	[Fact]
	public void TasksCountWhatThePlayerDoes()
	{
		// Task counts live in the shared save data, so they are reset to start from 0.
		foreach (TaskInfo t in Save.getTasks().Values) { t.state = 0; t.count = 0; }
		Player(100, 1000);
		Save.BuyBuffer(BufferType.START_RUSH);
		// Fight sets the gold to 0 and uses the START_RUSH just bought, so the buy counts while
		// the charge is spent in the fight.
		Fight();
		Play();
		Enemy small = Foe(new Vector3(1, 1, 0), still: true), boss = Foe(new Vector3(2, -1, 0), 2001, still: true);
		PlayerLoop.Frames(2);
		small.HitByHeroBullet(5000);
		boss.HitByHeroBullet(5000);
		// The Super pickup puts the hero at the top level, which counts as THERO_CRAZY.
		Spawn("DropSuper", HeroObject.transform.position);
		Info.xpValue = 2 * Global.xpFullValue;
		PlayerLoop.Frames(40);
		Click("xp_btn");
		Assert.Equal(1, Save.getTasks()[TaskType.TKILL_MONSTER].count);
		Assert.Equal(1, Save.getTasks()[TaskType.TKILL_BOSS].count);
		Assert.Equal(1, Save.getTasks()[TaskType.SKILL_BOSS].count);
		Assert.Equal(1, Save.getTasks()[TaskType.THERO_CRAZY].count);
		Assert.Equal(1, Save.getTasks()[TaskType.USE_XP].count);
		Assert.Equal(1, Save.getTasks()[TaskType.TBUY_BUFFER].count);
		Save.Money = 1000;
		Heroes("1,0,0,", "1,1,1,", "1,1,1,");
		Assert.True(Save.AddHeroLevel(0));
		Assert.Equal(1, Save.getTasks()[TaskType.TUPLEV_HERO].count);
		Player(20, 0);
		Open(Global.game_start);
		Click("addxdl_btn");
		// One frame between the two clicks, before buyXdlBtn is clicked.
		PlayerLoop.Frame();
		Click("buyXdlBtn");
		Assert.Equal(1, Save.getTasks()[TaskType.TBUY_XDL].count);
	}
}
