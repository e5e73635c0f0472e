// The fight scene and its prefabs (heroes, enemies, bullets, effects, drops, backgrounds), built in code.
// The camera shows x -4..4 and y -2.4..2.4 (100 pixels a unit); the tables' spawn points sit just right of it.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Holds every prefab root by name and is filled by Prefab; assigning a name already present
	/// replaces the earlier object. Lookups such as prefabs["HitFx"] throw KeyNotFoundException
	/// unless that prefab was built earlier. That is why BuildGamePrefabs builds effects before
	/// bullets, bullets before heroes, and EnemyBullet before enemies.
	/// </summary>
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// Creates a parentless object and records it in prefabs, so the loop at the end of
	/// BuildGamePrefabs registers it as an asset.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject g = Go(name);
		prefabs[name] = g;
		return g;
	}

	/// <summary>
	/// With the defaults, the sprite gets one looping 8-frame clip with no events. The result is
	/// whatever AddClip returns, so a caller such as the hero's gun can chain a further AddClip.
	/// </summary>
	static Uni2DSprite Art(GameObject g, int frames = 8, bool loop = true, params int[] events)
	{
		return g.AddComponent<Uni2DSprite>().AddClip(frames, loop, events);
	}

	/// <summary>
	/// Size is in world units at 100 pixels each, so 0.3 by 0.15 covers 30 by 15 pixels.
	/// </summary>
	static BoxCollider2D Box(GameObject g, float w, float h)
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}

	/// <summary>An effect that plays its clip once and removes itself (FxPlay).</summary>
	static GameObject Effect(string name, int frames, params int[] events)
	{
		GameObject fx = Prefab(name);
		Art(fx, frames, false, events);
		fx.AddComponent<FxPlay>();
		return fx;
	}

	/// <summary>
	/// With no parent, the bullet is its own registered prefab. With a parent, it is only a child
	/// of a volley holder and is never put in prefabs. y is the local vertical offset inside that
	/// holder.
	/// </summary>
	static GameObject HeroBullet(string name, GameObject parent, float y, int moveType)
	{
		GameObject b = parent == null ? Prefab(name) : Go(name, parent);
		b.transform.localPosition = new Vector3(0, y, 0);
		Box(b, 0.3f, 0.15f);
		Art(b);
		HeroBulletBase bullet = b.AddComponent<HeroBulletBase>();
		bullet.damage = 5;
		bullet.moveType = moveType;
		// HitFx must already be in prefabs, or this lookup throws.
		bullet.hitFx = prefabs["HitFx"];
		return b;
	}

	/// <summary>Several bullets fired together, in a holder that goes once they have all gone.</summary>
	static GameObject Volley(string name, params int[] moveTypes)
	{
		GameObject holder = Prefab(name);
		holder.AddComponent<ElementContainer>();
		for (int i = 0; i < moveTypes.Length; i++)
			HeroBullet(name + "_" + i, holder, (i - (moveTypes.Length - 1) / 2f) * 0.2f, moveTypes[i]);
		return holder;
	}

	/// <summary>
	/// heroId selects the extras: 2 adds a wing gun, 3 adds a beam, and any other id gets only the
	/// main gun.
	/// </summary>
	static void HeroPrefab(string name, int heroId)
	{
		GameObject hero = Prefab(name);
		hero.tag = "Hero";
		// x -3 is one unit inside the camera's left edge at -4.
		hero.transform.position = new Vector3(-3, -0.1f, -5);
		Box(hero, 0.5f, 0.4f);
		Art(hero);
		hero.AddComponent<Hero>();
		GameObject gun = Go("gun", hero);
		gun.transform.localPosition = new Vector3(0.3f, 0, 0);
		// Art already gave the gun one looping clip; this adds a second looping 8-frame clip.
		Art(gun).AddClip(8, true);
		HeroBulletGenerator gen = gun.AddComponent<HeroBulletGenerator>();
		// The four shot prefabs, in this order: the single bullet, then the two-, three- and
		// five-bullet volleys. All of them must exist before any hero is built.
		gen.bullets.AddRange(new[] { prefabs["HeroBullet1"], prefabs["HeroBullet2"], prefabs["HeroBullet3"], prefabs["HeroBullet4"] });
		if (heroId == 2)
		{
			// 副战斗机：追踪子弹
			GameObject wing = Go("wingGun", hero);
			wing.transform.localPosition = new Vector3(0, 0.3f, 0);
			Art(wing);
			HeroBulletGenerator wingGen = wing.AddComponent<HeroBulletGenerator>();
			wingGen.type = 1;
			wingGen.bulletSpeed = 10;
			wingGen.bullets.Add(prefabs["HeroHoming"]);
		}
		if (heroId == 3)
		{
			// 飞天光束：贴住最近的敌人
			GameObject beam = Go("beam", hero);
			beam.transform.localPosition = new Vector3(0.3f, 0, 0);
			// Scaling x by 8 while the 1-unit collider is centred at 0.5 makes the hit box run
			// from the beam's origin to 8 units ahead. From a hero at x -3, the origin is at -2.7
			// and the box reaches 5.3, past the camera's right edge at 4.
			beam.transform.localScale = new Vector3(8, 1, 1);
			Box(beam, 1, 0.2f).center = new Vector2(0.5f, 0);
			Art(beam).AddClip(8, true);
			HeroLineBullet line = beam.AddComponent<HeroLineBullet>();
			line.damage = 1;
			line.moveSpeed = 0;
			line.hitFx = prefabs["BeamHitFx"];
		}
	}

	/// <summary>
	/// Enemies are squares with sides of length size. Their gun sits on the left edge at -size / 2,
	/// on the hero's side: for EnemySmall, 0.6 puts the gun at local x -0.3. bullets becomes the
	/// generator's bulletAmount, and the EnemyBullet prefab must already exist.
	/// </summary>
	static void EnemyPrefab(string name, float size, int bullets)
	{
		GameObject enemy = Prefab(name);
		enemy.tag = "Enemy";
		Box(enemy, size, size);
		Art(enemy);
		enemy.AddComponent<Enemy>();
		enemy.AddComponent<MoveBase>();
		GameObject gun = Go("gun", enemy);
		gun.transform.localPosition = new Vector3(-size / 2, 0, 0);
		EnemyBulletGenerator gen = gun.AddComponent<EnemyBulletGenerator>();
		gen.bullet = prefabs["EnemyBullet"];
		gen.bulletAmount = bullets;
		gen.bulletInterval = 3;
		gen.damage = 10;
	}

	/// <summary>
	/// kind is stored as the DropItem's typeid. GameScene pairs each drop prefab with the same
	/// Global value in DropItemManager's list.
	/// </summary>
	static GameObject Drop(string name, int kind)
	{
		GameObject drop = Prefab(name);
		Box(drop, 0.3f, 0.3f);
		Art(drop);
		drop.AddComponent<DropItem>().typeid = kind;
		return drop;
	}

	/// <summary>
	/// A background is a scrolling sky plus a layer of two 8 by 4.8 tiles, each exactly one camera
	/// view. layerWidth 16 is their combined width.
	/// </summary>
	static void Background(string name, float speed)
	{
		GameObject bg = Prefab(name);
		GameObject sky = Go(name + "Sky", bg);
		sky.AddComponent<Renderer>();
		sky.AddComponent<ScrollTexture>().scrollSpeed = 0.05f;
		GameObject layer = Go(name + "Layer", bg);
		ScrollLayer scroll = layer.AddComponent<ScrollLayer>();
		scroll.scrollspeed = speed;
		scroll.layerWidth = 16;
		for (int i = 0; i < 2; i++)
		{
			GameObject tile = Go(name + "Tile" + i, layer);
			// -4 + 8 * i puts tile 0 at the camera's left edge and tile 1 at x 4, its right edge,
			// so the second tile starts just off screen. y -2.4 is the bottom edge.
			tile.transform.position = new Vector3(-4 + 8 * i, -2.4f, 1);
			// 尺寸只用于判断出屏，不参与碰撞
			Box(tile, 8, 4.8f).enabled = false;
			Art(tile);
		}
	}

	static void BuildGamePrefabs()
	{
		Effect("HitFx", 4);
		Art(Prefab("BeamHitFx"));
		Effect("MonsterDeadFx", 8);
		Effect("BossLoginFx", 100);
		// Unlike the effects made by Effect, these two death effects get a one-shot clip with one
		// event entry but no FxPlay component.
		Prefab("BossDeadFx").AddComponent<Uni2DSprite>().AddClip(30, false, 20);
		Prefab("HeroDeadFx").AddComponent<Uni2DSprite>().AddClip(20, false, 15);
		Effect("LevelUpFx", 10);
		Effect("LifeAddFx", 10);
		Art(Prefab("CrazyFx"));
		Art(Prefab("RushFx"));
		Effect("XpSkillFx", 20, 10);
		// x 6 is two units right of the camera's edge at 4, so the clouds start off screen.
		Art(Prefab("Clouds")).transform.position = new Vector3(6, 0, -6);

		HeroBullet("HeroBullet1", null, 0, 0);
		// Volleys of 2, 3 and 5 bullets. The numbers after the name are the move types, one per
		// bullet, from the lowest offset to the highest.
		Volley("HeroBullet2", 0, 0);
		Volley("HeroBullet3", 1, 0, 1);
		Volley("HeroBullet4", 1, 0, 0, 0, 1);
		HeroBullet("HeroHoming", null, 0, 1);
		GameObject enemyBullet = Prefab("EnemyBullet");
		enemyBullet.tag = "EnemyBullet";
		Box(enemyBullet, 0.2f, 0.2f);
		Art(enemyBullet);
		EnemyBulletBase eb = enemyBullet.AddComponent<EnemyBulletBase>();
		eb.moveType = 1;
		eb.moveSpeed = 0.1f;

		// Builds one prefab for each grade of each configured hero, named by that grade's
		// heroProfab. If two grades share a name, the later prefab replaces the earlier one in
		// prefabs.
		foreach (HeroTypeData hero in HeroTypes())
			for (int grade = 1; grade <= hero.listHeros.Count; grade++)
				HeroPrefab(hero.listHeros[grade - 1].heroProfab, (int)hero.heroId);
		EnemyPrefab("EnemySmall", 0.6f, 2);
		EnemyPrefab("EnemyMiddle", 0.7f, 3);
		EnemyPrefab("EnemyLarge", 0.8f, 3);
		EnemyPrefab("Boss1", 1.2f, 5);
		EnemyPrefab("Boss2", 1.4f, 6);

		// Only the soul drop gets a TweenVectorColor.
		Drop("DropSoul", Global.soul).AddComponent<TweenVectorColor>();
		Drop("DropPowerUp", Global.powerUp);
		Drop("DropSuper", Global.superHero);
		Drop("DropShield", Global.defAdd);
		Drop("DropHeal", Global.hpAdd);
		Background("Mountains", 0.01f);
		Background("Palace", 0.02f);

		// Runs last, so every prefab built above is registered under its name.
		foreach (KeyValuePair<string, GameObject> p in prefabs) PlayerLoop.RegisterAsset(p.Key, p.Value);
	}

	/// <summary>
	/// Loads configuration first, then yields hero types for ids 1, 2, 3 and on until GetData
	/// returns null. A missing id ends the sequence even if higher ids exist, and an empty table
	/// yields nothing.
	/// </summary>
	static IEnumerable<HeroTypeData> HeroTypes()
	{
		ConfigManager.InitAllData();
		for (uint id = 1; HeroTypeData.GetData(id) != null; id++) yield return HeroTypeData.GetData(id);
	}

	/// <summary>
	/// Every prefabs and windows lookup here throws unless RegisterAll's prefab and window builders
	/// have already filled those dictionaries.
	/// </summary>
	static void GameScene()
	{
		Camera2D();
		GameControll control = Go("GameControll").AddComponent<GameControll>();
		control.xpSkill = prefabs["XpSkillFx"];
		control.deadFx = prefabs["HeroDeadFx"];
		control.levelUpFx = prefabs["LevelUpFx"];
		control.lifeAddFx = prefabs["LifeAddFx"];
		control.crazyFx = prefabs["CrazyFx"];
		control.rushFx = prefabs["RushFx"];

		EnemyGenerator generator = Go("EnemyGenerator").AddComponent<EnemyGenerator>();
		generator.bossLoginFx = prefabs["BossLoginFx"];
		generator.bossDeadFx = prefabs["BossDeadFx"];
		generator.monsterDeadFx = prefabs["MonsterDeadFx"];

		DropItemManager drops = Go("DropItemManager").AddComponent<DropItemManager>();
		string[] dropNames = { "DropSoul", "DropPowerUp", "DropSuper", "DropShield", "DropHeal" };
		// kinds runs parallel to dropNames, so index i pairs a drop prefab with its Global type,
		// such as DropSoul with Global.soul. Both arrays must keep the same order and length.
		int[] kinds = { Global.soul, Global.powerUp, Global.superHero, Global.defAdd, Global.hpAdd };
		for (int i = 0; i < kinds.Length; i++) drops.dropList.Add(new DropItemInfo { dropItem = prefabs[dropNames[i]], typeid = kinds[i] });

		SceneManager scenes = Go("SceneManager").AddComponent<SceneManager>();
		scenes.sceneList = new List<Object> { prefabs["Mountains"], prefabs["Palace"] };
		scenes.sceneChangeFx = prefabs["Clouds"];

		GameObject sound = Go("SoundsManager");
		// Two AudioSources sit on one object. Host.Show lists every active AudioSource that is
		// playing or has one-shots.
		sound.AddComponent<AudioSource>();
		sound.AddComponent<AudioSource>();
		SoundsManager sounds = sound.AddComponent<SoundsManager>();
		sounds.bossInMusic = new AudioClip("boss_in");
		sounds.fightMusics.AddRange(new[] { new AudioClip("fight_1"), new AudioClip("fight_2") });
		sounds.bossMusics.Add(new AudioClip("boss_fight"));
		foreach (string s in new[] { "bullet", "dead", "powerup", "superskill", "crazy", "monster_dead" })
			sounds.gameSounds.Add(new AudioClip(s));

		GameObject bar = Go("GameInfoBar");
		GameInfoBar info = bar.AddComponent<GameInfoBar>();
		info.heroHead = Sprite("heroHead", bar).gameObject;
		// The bars' components are not kept in any field here; only their object names identify
		// them.
		foreach (string name in new[] { "hp_bar", "boss_bar", "xp_bar" }) Go(name, bar).AddComponent<UIProgressBar>();
		Label("score_text", bar);
		Label("hscore_text", bar);
		Label("xp_text", bar);
		Button("pause_btn", bar, "暂停");
		Button("xp_btn", bar, "必杀");

		GameObject pause = Go("PauseWindow");
		PauseWindow pw = pause.AddComponent<PauseWindow>();
		pw.continueBtn = Button("continueBtn", pause, "继续");
		pw.backBtn = Button("pauseBackBtn", pause, "返回");

		GameObject reborn = Go("RebornWindow");
		RebornWindow rw = reborn.AddComponent<RebornWindow>();
		rw.rebornBtn = Button("rebornBtn", reborn, "复活");
		// The price label is a child of the reborn button and shows Global.reborn_gold from the
		// start.
		rw.Fhlabel = Label("rebornPrice", rw.rebornBtn, Global.reborn_gold.ToString());
		rw.backBtn = Button("rebornBackBtn", reborn, "结算");
		// Needs the shared window objects that BuildWindows registered.
		PopWindows();
	}
}
