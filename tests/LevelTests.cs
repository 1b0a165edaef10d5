/*
 * Checks the level's skills, enemies, pickups, object pool, timers and HUD. Most tests load
 * "Endless" for one frame length, then touch objects together or advance simulated time. Other
 * tests build just the objects they need, either with Scenes.Make or inside Build. The tests check
 * clone counts, activeSelf, positions and the sounds written to the log.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static void Level() { Load("Endless", Engine.FrameLength); }

    [Fact]
    public void ShurikenHomesOnItsEnemyKillsItAndTakesTheCharactersSprite()
    {
        Level();
        Assert.Equal("Shuriken4", Find("ShurikenSkill").GetComponent<SpriteRenderer>().sprite.name);
        Transform shuriken = Find("ShurikenSkill").transform, monkey = Find("Monkey").transform;
        float gap = Vector3.Distance(shuriken.position, monkey.position);
        Engine.Run(0.2f);
        // In 0.2 s the gap must shrink by more than 2.5 units, a closing speed above 12.5 units
        // per second.
        Assert.True(Vector3.Distance(shuriken.position, monkey.position) < gap - 2.5f);
        Touch("ShurikenSkill", "Monkey");
        Assert.False(Find("Monkey").activeSelf);
        Assert.False(Find("ShurikenSkill").activeSelf);
        Assert.Equal(1, Count("EffectDie(Clone)"));
        Assert.Contains("sound: Attack", Log);
    }

    [Fact]
    public void ShurikenHurtsBossesRemovesWeaponsAndVanishes()
    {
        Level();
        GameObject shuriken = Find("ShurikenSkill");
        Touch("ShurikenSkill", "Boss");
        // A shuriken hit takes 8 off the boss's 100, against 5 for SkinFly in the boss tests.
        Assert.Equal(92f, Find("Boss").GetComponent<BossHealth>().health);
        Assert.False(shuriken.activeSelf);

        shuriken.SetActive(true);
        GameObject weapon = Object.Instantiate(Find("Boss").GetComponent<BossController>().objShoot);
        Program.Touch(shuriken, weapon);
        // The weapon is checked one frame later, and Assert.False(weapon) goes through Object's
        // implicit bool. That conversion turns false once the object is marked destroyed, even
        // though the reference is still held.
        Engine.Frames(1);
        Assert.False(weapon);
        Assert.False(shuriken.activeSelf);

        shuriken.SetActive(true);
        GameObject wall = Scenes.Make("Wall", null, 0, 0, "Destroy");
        wall.AddComponent<BoxCollider2D>();
        // A collider tagged "Destroy" is also expected to hide the shuriken on touch.
        Program.Touch(shuriken, wall);
        Assert.False(shuriken.activeSelf);

        shuriken.SetActive(true);
        // Shown again, the shuriken must still be active at 1.4 s and hidden by 1.6 s.
        Engine.Run(1.4f);
        Assert.True(shuriken.activeSelf);
        Engine.Run(0.2f);
        Assert.False(shuriken.activeSelf);
    }

    [Fact]
    public void OtherSkillsKillWhatTheyTouch()
    {
        Level();
        Touch("FireSkill", "Home");
        Assert.False(Find("Home").activeSelf);
        Assert.Equal(1, Count("EffectDie(Clone)"));

        Assert.False(Find("SonicBlast").activeSelf);
        SonicBlast.Static.Activate();
        Touch("SonicBlast", "Monkey");
        Assert.False(Find("Monkey").activeSelf);
        // Once activated, SonicBlast is expected to stay up through 1.9 s and be hidden by 2.1 s.
        Engine.Run(1.9f);
        Assert.True(Find("SonicBlast").activeSelf);
        Engine.Run(0.2f);
        Assert.False(Find("SonicBlast").activeSelf);

        Assert.Equal("SkinFly", Find("SkinFly").GetComponent<Animation>().playing);
        Find("Monkey").SetActive(true);
        GameObject mirror = Scenes.Make("Mirror");
        mirror.AddComponent<SkeletonAnimation>();
        mirror.AddComponent<BoxCollider2D>().isTrigger = true;
        mirror.AddComponent<TestSkill>().color = new Color32(10, 20, 30, 255);
        // Two frames let the TestSkill place the mirror at (6, 0, 0), flipped with x scale -1. The
        // test then expects the mirror's touch to kill the reactivated Monkey like the other
        // skills.
        Engine.Frames(2);
        Assert.Equal(new Vector3(6, 0, 0), mirror.transform.position);
        Assert.Equal(new Vector3(-1, 1, 1), mirror.transform.localScale);
        Touch("Mirror", "Monkey");
        Assert.False(Find("Monkey").activeSelf);
    }

    [Fact]
    public void IceSkillFreesItsEnemy()
    {
        // No scene is loaded, so only the frozen enemy and its child ice exist. The enemy's
        // collider starts disabled so the test can see DestroyObj switch it back on.
        GameObject enemy = Scenes.Make("Frozen");
        enemy.AddComponent<BoxCollider2D>().enabled = false;
        GameObject ice = Scenes.Make("Ice", enemy.transform);
        ice.AddComponent<BoxCollider2D>();
        IceSkillRender render = ice.AddComponent<IceSkillRender>();
        render.objEnemy = enemy;
        render.skeletonx = ice.AddComponent<SkeletonAnimation>();
        render.DestroyObj();
        Assert.False(enemy.activeSelf);
        Assert.True(enemy.GetComponent<BoxCollider2D>().enabled);
        Assert.False(ice.GetComponent<BoxCollider2D>().enabled);
        Assert.Null(ice.transform.parent);
        Assert.Equal("run", render.skeletonx.state.GetCurrent(0).animationName);
        // The ice object must survive 0.9 s and be gone by 1.1 s; Assert.True(ice) and
        // Assert.False(ice) rely on the implicit bool.
        Engine.Run(0.9f);
        Assert.True(ice);
        Engine.Run(0.2f);
        Assert.False(ice);
    }

    [Fact]
    public void ProjectilesFlyToTheirTargetsAndSpin()
    {
        // TrungVo is added to the fragment prefab before the scene is built. Building the NewSu is
        // then expected to leave three TrungVo objects in the scene.
        GameObject fragment = Engine.Prefab("ManhVo");
        fragment.AddComponent<TrungVo>();
        Build(() =>
        {
            SpeedController speed = Scenes.Make("Speed").AddComponent<SpeedController>();
            speed.growPerSecond = 1;
            LeftWeapon weapon = Scenes.Make("Weapon").AddComponent<LeftWeapon>();
            weapon.target = new Vector3(100, 0, 0);
            weapon.speed = 5;
            weapon.rotateSpeed = 90;
            Scenes.Make("Item").AddComponent<ItemShuriken>().speed = 180;
            NewSu su = Scenes.Make("NewSu", null, 0, 5).AddComponent<NewSu>();
            su.target = new Vector3(3, 0, 0);
            su.manhVo = fragment;
        });
        // Where(t => t) uses the implicit bool to drop objects whose GetComponent found no
        // TrungVo.
        TrungVo[] pieces = Engine.SceneObjects().Select(o => o.GetComponent<TrungVo>()).Where(t => t).ToArray();
        Assert.Equal(3, pieces.Length);
        Assert.Contains(new Vector3(3, 0, 0), pieces.Select(p => p.target));
        Vector3[] below = pieces.Select(p => p.target).Where(t => t != new Vector3(3, 0, 0)).OrderBy(t => t.x).ToArray();
        // One piece aims at the NewSu's target (3, 0, 0). The other two aim either side of x = 0,
        // one at x ≤ -1 and one at x ≥ 1, at a shared height no greater than 4.
        Assert.True(below[0].x <= -1 && below[1].x >= 1 && below[0].y == below[1].y && below[0].y <= 4);

        Transform flying = Find("Weapon").transform;
        Engine.Run(1);
        float first = flying.position.x;
        // Speed 5 for one second gives at least 5; the 8 upper bound and the more than 9 needed in
        // the next second show the weapon is expected to speed up as the SpeedController grows. It
        // turns 90 degrees per second, and the item 180.
        Assert.InRange(first, 5f, 8f);
        Assert.Equal(90f, flying.localEulerAngles.z, 0);
        Assert.Equal(180f, Find("Item").transform.localEulerAngles.z, 0);
        Engine.Run(1);
        Assert.True(flying.position.x - first > 9f);
        Assert.Equal(0, Count("ManhVo(Clone)"));
    }

    [Fact]
    public void MonkeyScrollsThrowsOneWeaponAndBursts()
    {
        Level();
        Transform monkey = Find("Monkey").transform;
        Engine.Run(0.5f);
        Assert.InRange(monkey.position.x, 5f, 6f);
        Touch("Monkey", "AttackZone");
        // The second touch in a row must not throw again: there is still only one MonkeyWeapon
        // clone, and "attack" is playing.
        Touch("Monkey", "AttackZone");
        Assert.Equal(1, Count("MonkeyWeapon(Clone)"));
        Assert.Equal("attack", monkey.GetComponent<SkeletonAnimation>().state.GetCurrent(0).animationName);
        Engine.Run(1.1f);
        Assert.Equal("dungim", monkey.GetComponent<SkeletonAnimation>().state.GetCurrent(0).animationName);
        // After 1.1 s the monkey is idle in "dungim". Turning it off and on is expected to re-arm
        // it, so the next touch makes a second weapon.
        monkey.gameObject.SetActive(false);
        monkey.gameObject.SetActive(true);
        Touch("Monkey", "AttackZone");
        Assert.Equal(2, Count("MonkeyWeapon(Clone)"));

        Touch("Monkey", "FireSkill");
        Assert.Contains("sound: Monkey", Log);
        Assert.True(Count("EffectDie(Clone)") >= 1);
    }

    [Fact]
    public void HomePopsACoinAndKyNhongBurstsOnlyForAnAirbornePlayer()
    {
        Level();
        // SkinFly breaking the Home is expected to log its sound and hide it. It should also pop
        // one coin at (3, 0, 0) in the Animator state "Point" and leave two EffectDie clones.
        Touch("Home", "SkinFly");
        Assert.Contains("sound: Home", Log);
        Assert.Equal(1, Count("CoinAttack(Clone)"));
        Assert.Equal("Point", Find("CoinAttack(Clone)").GetComponent<Animator>().currentState);
        Assert.Equal(new Vector3(3, 0, 0), Find("CoinAttack(Clone)").transform.position);
        Assert.Equal(2, Count("EffectDie(Clone)"));
        Assert.False(Find("Home").activeSelf);

        // After 0.5 s the earlier effects are gone, and touching KyNhong while the player stands
        // at y = 0 adds none.
        Engine.Run(0.5f);
        Touch("KyNhong", "Player");
        Assert.Equal(0, Count("EffectDie(Clone)"));
        // Raising the player to y = 3 and waiting a frame makes the player airborne, so the same
        // touch now bursts KyNhong into one effect.
        Find("Player").transform.position = new Vector3(-6, 3, 0);
        Engine.Frames(1);
        Touch("KyNhong", "Player");
        Assert.Equal(1, Count("EffectDie(Clone)"));
    }

    [Fact]
    public void PoolPreCreatesHandsOutFreeObjectsGrowsAndPairsEffects()
    {
        GameObject parent = Scenes.Make("Parent");
        GameObject prefab = Engine.Prefab("Pooled");
        prefab.transform.position = new Vector3(1, 2, 0);
        prefab.AddComponent<ObjectEffectPool>();
        // A pool of at most 2 with paired effects. InitObj is expected to make two inactive copies
        // parented to Parent, each pointing back at the pool through ObjectEffectPool, plus two
        // effects.
        ObjPool pool = new ObjPool { preObj = prefab, maxObjPool = 2, haveEffect = true, effectObj = Engine.Prefab("Fx"), ListEffectObjPool = new List<GameObject>() };
        pool.InitObj(parent.transform);
        Assert.Equal(2, pool.ListObjPool.Count);
        Assert.All(pool.ListObjPool, o => Assert.True(!o.activeSelf && o.transform.parent == parent.transform && o.GetComponent<ObjectEffectPool>().objpool == pool));
        Assert.Equal(2, pool.ListEffectObjPool.Count);

        // An inactive pooled copy is handed out. The GetObjWithPos variant keeps the prefab's
        // position (1, 2, 0), while GetObjWithOtherPos moves the copy to the given point.
        GameObject a = pool.GetObjWithPos();
        Assert.Equal(new Vector3(1, 2, 0), a.transform.position);
        a.SetActive(true);
        GameObject b = pool.GetObjWithOtherPos(new Vector3(5, 5, 0));
        b.SetActive(true);
        Assert.Equal(new Vector3(5, 5, 0), b.transform.position);
        // With both copies active, the request grows the pool to 3 under the same parent with the
        // given 90 degree z rotation. The next request, with three active, grows it to 4.
        GameObject c = pool.GetObjWithOtherPosRotate(new Vector3(7, 0, 0), Quaternion.Euler(new Vector3(0, 0, 90)));
        Assert.Equal(3, pool.ListObjPool.Count);
        Assert.Equal(parent.transform, c.transform.parent);
        Assert.Equal(90f, c.transform.localEulerAngles.z, 1);
        c.SetActive(true);
        pool.GetObj().SetActive(true);
        Assert.Equal(4, pool.ListObjPool.Count);
        // Deactivating a returns it to the free set, and the next GetObj must hand back that same
        // instance rather than grow the pool.
        a.SetActive(false);
        Assert.Same(a, pool.GetObj());

        GameObject effect = pool.GetEffectObj();
        Assert.Contains(effect, pool.ListEffectObjPool);
        effect.SetActive(true);
        // Effects follow the same rule. A second request while the first effect is active returns
        // a different free one without growing, a third with both active grows the list to 3, and
        // with haveEffect off GetEffectObj gives null.
        GameObject other = pool.GetEffectObjWithEffect(pool.effectObj);
        Assert.Contains(other, pool.ListEffectObjPool);
        Assert.NotSame(effect, other);
        Assert.Equal(2, pool.ListEffectObjPool.Count);
        other.SetActive(true);
        pool.GetEffectObjWithEffect(pool.effectObj);
        Assert.Equal(3, pool.ListEffectObjPool.Count);
        pool.haveEffect = false;
        Assert.Null(pool.GetEffectObj());
    }

    [Fact]
    public void ParticlesHideAfterAMomentEachTimeTheyShow()
    {
        GameObject particle = Scenes.Make("Particle");
        // The particle is expected to hide between 0.3 and 0.5 s after each time it becomes
        // active, including after SetActive(true) brings it back.
        particle.AddComponent<TimeHideParticle>();
        Engine.Run(0.3f);
        Assert.True(particle.activeSelf);
        Engine.Run(0.2f);
        Assert.False(particle.activeSelf);
        particle.SetActive(true);
        Engine.Run(0.3f);
        Assert.True(particle.activeSelf);
        Engine.Run(0.2f);
        Assert.False(particle.activeSelf);
    }

    static GameObject[] BonusCoins(bool sameTimeShow, bool isEndFrame)
    {
        GameObject[] coins = { Scenes.Make("Coin1", active: false), Scenes.Make("Coin2", active: false) };
        ManagerBonusCoin manager = Scenes.Make("Bonus").AddComponent<ManagerBonusCoin>();
        manager.sameTimeShow = sameTimeShow;
        manager.isEndFrame = isEndFrame;
        // The manager waits 0.5 s, and the coins carry their own times of 0.2 and 0.5 s. The three
        // cases below differ only in the two flags.
        manager.timeShow = 0.5f;
        manager.listCoin = new List<CoinShow> { new CoinShow { objCoin = coins[0], timeShow = 0.2f }, new CoinShow { objCoin = coins[1], timeShow = 0.5f } };
        return coins;
    }

    [Fact]
    public void BonusCoinsAppearOneAfterAnother()
    {
        // Shared timing: nothing is shown at 0.4 s, the first coin is up by 0.6 s with the second
        // still hidden, and the second is up by 1.1 s.
        GameObject[] shared = BonusCoins(true, false);
        Engine.Run(0.4f);
        Assert.False(shared[0].activeSelf);
        Engine.Run(0.2f);
        Assert.True(shared[0].activeSelf && !shared[1].activeSelf);
        Engine.Run(0.5f);
        Assert.True(shared[1].activeSelf);

        // Reset clears the previous case's objects before the next manager is built.
        Engine.Reset();
        GameObject[] frames = BonusCoins(true, true);
        // At end of frame, one coin appears per frame: the first after one frame, the second after
        // the next.
        Engine.Frames(1);
        Assert.True(frames[0].activeSelf && !frames[1].activeSelf);
        Engine.Frames(1);
        Assert.True(frames[1].activeSelf);

        Engine.Reset();
        GameObject[] own = BonusCoins(false, false);
        // Each coin on its own time: the first is up by 0.25 s. The second is hidden at 0.65 s and
        // up by 0.85 s, which fits its 0.5 s running after the first's 0.2 s, 0.7 s in all.
        Engine.Run(0.25f);
        Assert.True(own[0].activeSelf && !own[1].activeSelf);
        Engine.Run(0.4f);
        Assert.False(own[1].activeSelf);
        Engine.Run(0.2f);
        Assert.True(own[1].activeSelf);
    }

    [Fact]
    public void PickupsAreRecordedHiddenAndShownUntilThePlayerDies()
    {
        Level();
        // After one frame the fire checkbox must start hidden. Each pickup touched below is
        // expected to hide and set its SkinManager flag.
        Engine.Frames(1);
        Assert.False(Find("ChecBoxFire").activeSelf);
        foreach (string pickup in new[] { "Lighting", "Shuriken", "Ice", "TimeSlow", "Shadown" })
        {
            Touch("Player", pickup + "Pickup");
            Assert.False(Find(pickup + "Pickup").activeSelf);
        }
        Engine.Frames(1);
        SkinManager skins = Find("Player").GetComponent<SkinManager>();
        Assert.True(skins.isLightingIndicator && skins.isShurikenIndicator && skins.isIceIndicator && skins.isTimeSlowIndicator && skins.isShadownIndicator);
        Assert.True(Find("CheckBoxShuriken").activeSelf);
        Assert.True(Find("LightingParticle").activeSelf);
        Assert.False(Find("ChecBoxFire").activeSelf);

        // While playDie is set, the fire pickup still records its flag, but the checkbox appears
        // only on the first frame after playDie is cleared.
        PlayerController.Static.playDie = true;
        Touch("Player", "FirePickup");
        Engine.Frames(1);
        Assert.True(skins.isFireIndicator);
        Assert.False(Find("ChecBoxFire").activeSelf);
        PlayerController.Static.playDie = false;
        Engine.Frames(1);
        Assert.True(Find("ChecBoxFire").activeSelf);
    }

    [Fact]
    public void HudShowsTheCharacterFollowsTheBossAndSortsRenderers()
    {
        // Set before loading so the scene reads the selected character when it starts and shows
        // the matching handle icon.
        PlayerPrefs.SetInt("isSelecedPlayer", 3);
        Level();
        Assert.Equal("Handle3", Find("HandleIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Engine.Run(1);
        // After a second, the health bar is expected to sit exactly 2 units above the boss.
        Assert.Equal(Find("Boss").transform.position + new Vector3(0, 2, 0), Find("BossHealthBar").transform.position);

        SpriteRenderer sprite = Scenes.Make("Sorted").AddComponent<SpriteRenderer>();
        SetRenderingLayer layer = sprite.gameObject.AddComponent<SetRenderingLayer>();
        layer.sortingLayer = "UI";
        layer.sortingOrder = 5;
        // SetRenderingLayer is expected to apply its layer and order to the sprite within one
        // frame.
        Engine.Frames(1);
        Assert.Equal("UI", sprite.sortingLayerName);
        Assert.Equal(5, sprite.sortingOrder);
    }

    [Fact]
    public void ObstaclesSpawnOnTheBossesTimer()
    {
        Level();
        // Monkeys spawn every timeEnemy = 4 s. None exist at 3.9 s, one exists at 4.1 s at x 11 to
        // 12, there is still one at 7.6 s, and a second exists by 8.1 s.
        Assert.Equal(4f, ObstacleController._static.timeEnemy);
        Engine.Run(3.9f);
        Assert.Equal(0, Count("MonkeyEnemy(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(1, Count("MonkeyEnemy(Clone)"));
        Assert.InRange(Find("MonkeyEnemy(Clone)").transform.position.x, 11f, 12f);
        Engine.Run(3.5f);
        Assert.Equal(1, Count("MonkeyEnemy(Clone)"));
        Engine.Run(0.5f);
        Assert.Equal(2, Count("MonkeyEnemy(Clone)"));

        Find("Fade").GetComponent<LoadingSceneEffect>().fadeSpeed = 0.01f;
        // Completing the game sets NextMap. Five more seconds then add no monkey, so the count
        // stays at 2.
        ObstacleController._static.CompleteGame();
        Assert.Equal(EventChange.NextMap, ChangeScenesEvent.eventchange);
        Engine.Run(5);
        Assert.Equal(2, Count("MonkeyEnemy(Clone)"));
    }

    [Fact]
    public void GameSpeedRisesWithTimeUpToItsCap()
    {
        SpeedController speed = Scenes.Make("Speed").AddComponent<SpeedController>();
        speed.growPerSecond = 0.5f;
        // Growth starts at 1 and adds 0.5 per second, giving 1.5 after 1 s. After 5 s it would be
        // 1 + 0.5 × 5 = 3.5, but it is capped at 2.
        Assert.Equal(1f, speed.GetGrowSpeed());
        Engine.Run(1);
        Assert.Equal(1.5f, speed.GetGrowSpeed(), 2);
        Engine.Run(4);
        Assert.Equal(2f, speed.GetGrowSpeed());
    }

    [Fact]
    public void HelpersDropZAndHoldTheMapType()
    {
        // toVector2 keeps x and y and drops z.
        Vector2 flat = new Vector3(3, 4, 10).toVector2();
        Assert.Equal(3f, flat.x);
        Assert.Equal(4f, flat.y);
        Assert.Equal(MapType.DefaultMap, Utility.maptype);
    }
}
