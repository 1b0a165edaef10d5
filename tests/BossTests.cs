/*
 * Checks the bosses' movement, shooting, damage and death. Each test either loads the "Endless"
 * scene or builds a small scene by hand, then advances simulated time with Engine.Run or
 * Engine.Frames. It then asserts on positions, counts of named clones, Spine animation tracks,
 * health values, the scene-change event and the captured log. Boss and Controller look the object
 * up by name on every access, so they always refer to whatever "Boss" exists at that moment.
 * Before a destroyed boss is removed, they still reach the old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    static GameObject Boss { get { return Find("Boss"); } }
    static BossController Controller { get { return Boss.GetComponent<BossController>(); } }
    /// <summary>
    /// Reads the animation playing on one track of the boss's SkeletonAnimation. The tests expect
    /// the attack jump on track 1 and the hurt and death animations on track 2.
    /// </summary>
    static string Track(int track) { return Boss.GetComponent<SkeletonAnimation>().state.GetCurrent(track).animationName; }

    /// <summary>The level's boss, with shots that stay where they are fired.</summary>
    static void Level()
    {
        // Advancing by a single frame length starts the scene without letting the boss move or
        // fire before the test takes over.
        Load("Endless", Engine.FrameLength);
        Controller.objShoot.GetComponent<LeftWeapon>().speed = 0;
    }

    [Fact]
    public void Boss1GlidesInThenShootsFromItsGunOnTheTimer()
    {
        Level();
        Transform boss = Boss.transform;
        Engine.Run(1);
        Assert.InRange(boss.position.x, 9f, 11.5f);
        Engine.Run(5.8f);
        Assert.InRange(boss.position.x, 4f, 8f);
        // Times add up across the runs. By 1 + 5.8 = 6.8 s no bullet exists yet, one appears by
        // 7.6 s within 0.3 units of the Gun object, and a second appears by 9.6 s.
        Assert.Equal(0, Count("BossBullet(Clone)"));
        Engine.Run(0.8f);
        Assert.Equal(1, Count("BossBullet(Clone)"));
        Assert.True(Vector3.Distance(Find("BossBullet(Clone)").transform.position, Find("Gun").transform.position) < 0.3f);
        Engine.Run(2);
        Assert.Equal(2, Count("BossBullet(Clone)"));

        BossAI1 ai = Boss.GetComponent<BossAI1>();
        Assert.Equal(TypeMove.MoveRandom, ai.typeMove);
        // After 8 more seconds, 17.6 s in all, the AI is expected to have switched from random
        // moves to following the player's x.
        Engine.Run(8);
        Assert.Equal(TypeMove.MovePosXPlayer, ai.typeMove);

        // Once the player is marked dead, the boss is expected to stop moving entirely, so its
        // position after another second must equal the snapshot exactly.
        PlayerController.Static.playDie = true;
        Vector3 stopped = boss.position;
        Engine.Run(1);
        Assert.Equal(stopped, boss.position);
    }

    [Fact]
    public void NoShotBelowGroundOnceThePlayerIsDeadOrForBoss4()
    {
        Level();
        // With the player already marked dead, a shot is still fired as long as the boss is above
        // ground, so the count reaches 1.
        PlayerController.Static.playDie = true;
        Boss.transform.position = new Vector3(6, 2, 0);
        Controller.AttackPlayer();
        Engine.Run(0.6f);
        Assert.Equal(1, Count("BossBullet(Clone)"));

        // The next two attacks must add nothing: one from below ground (y = -1) and one with the
        // player's health at -1. The count therefore stays at 1.
        Boss.transform.position = new Vector3(6, -1, 0);
        Controller.AttackPlayer();
        Engine.Run(0.6f);
        Boss.transform.position = new Vector3(6, 2, 0);
        PlayerController.health = -1;
        Controller.AttackPlayer();
        Engine.Run(0.6f);
        Assert.Equal(1, Count("BossBullet(Clone)"));

        // Health is restored so that only the Boss4 type blocks the shot. The attack is expected
        // to start the "jump" animation on track 1 and still spawn no bullet.
        PlayerController.health = 100;
        Controller.bossType = BossType.Boss4;
        Controller.isBoss4 = true;
        Controller.AttackPlayer();
        Assert.Equal("jump", Track(1));
        Engine.Run(0.6f);
        Assert.Equal(1, Count("BossBullet(Clone)"));
    }

    [Fact]
    public void BossDaiBangShowsItsHitboxForOneSecond()
    {
        Level();
        // The hitbox starts inactive under the boss and becomes the controller's shooting object.
        // The test expects it to appear between 0.4 and 0.6 s after the attack and to hide again
        // by 1.6 s.
        GameObject hitbox = Scenes.Make("Hitbox", Boss.transform, active: false);
        Controller.objShoot = hitbox;
        Controller.bossType = BossType.BossDaiBang;
        Controller.AttackPlayer();
        Engine.Run(0.4f);
        Assert.False(hitbox.activeSelf);
        Engine.Run(0.2f);
        Assert.True(hitbox.activeSelf);
        Engine.Run(1);
        Assert.False(hitbox.activeSelf);
    }

    [Fact]
    public void PlayerLosesHealthToBossWeaponsAndDiesBelowZero()
    {
        Level();
        GameObject shot = UnityEngine.Object.Instantiate(Controller.objShoot);
        // Ten touches must leave health at exactly 0 without killing the player. Only the eleventh
        // touch, pushing health below zero, is expected to set playDie.
        for (int i = 0; i < 10; i++) Program.Touch(Find("Player"), shot);
        Assert.Equal(0f, PlayerController.health);
        Assert.False(PlayerController.Static.playDie);
        Program.Touch(Find("Player"), shot);
        Assert.True(PlayerController.Static.playDie);
    }

    [Fact]
    public void HurtBossLosesHealthAndDiesIntoTheNextMap()
    {
        Level();
        Touch("SkinFly", "Boss");
        Assert.Contains("sound: HurtBoss", Log);
        Assert.Equal("get_hurt", Track(2));
        // The SkinFly touch takes 5 off the boss's 100, and the health bar's x scale follows as 95
        // / 100 = 0.95, compared to three decimals.
        Assert.Equal(95f, Boss.GetComponent<BossHealth>().health);
        Assert.Equal(0.95f, Find("BossHealthBar").transform.localScale.x, 3);

        // The remaining 95 brings health to zero. One frame later the boss is gone, a BossDie
        // clone has appeared and NextMap is set. Three seconds after that the test expects the
        // main menu, with CurrentLevel raised from the level 1 the base class teleports to, to 2.
        Controller.GetHurt(95);
        Engine.Frames(1);
        Assert.Equal(0, Count("Boss"));
        Assert.Equal(1, Count("BossDie(Clone)"));
        Assert.Equal(EventChange.NextMap, ChangeScenesEvent.eventchange);
        Engine.Run(3);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void Boss4PlaysItsDeathForOneSecondAndTakesNoMoreDamage()
    {
        Level();
        Controller.bossType = BossType.Boss4;
        Controller.isBoss4 = true;
        // Boss4 dies differently: "die" plays on track 2 and a further hit of 10 leaves health at
        // 0. The boss is removed between 0.9 and 1.1 s, no BossDie clone appears, and only then is
        // NextMap set.
        Controller.GetHurt(100);
        Assert.Equal("die", Track(2));
        Controller.GetHurt(10);
        Assert.Equal(0f, Boss.GetComponent<BossHealth>().health);
        Engine.Run(0.9f);
        Assert.Equal(1, Count("Boss"));
        Assert.Equal(EventChange.None, ChangeScenesEvent.eventchange);
        Engine.Run(0.2f);
        Assert.Equal(0, Count("Boss"));
        Assert.Equal(0, Count("BossDie(Clone)"));
        Assert.Equal(EventChange.NextMap, ChangeScenesEvent.eventchange);
    }

    [Fact]
    public void EnemyBodyPushesAndHurtsTheBossOncePerPeriod()
    {
        Level();
        PlayerController.Static.playDie = true;
        BossHealth health = Boss.GetComponent<BossHealth>();
        GameObject enemy = Scenes.Make("Body", null, 10, 3, "Enemy");
        enemy.AddComponent<BoxCollider2D>();
        // Each touch is made after waiting 2.1 s, and the test expects one hit per period: 100 →
        // 90, a second touch straight away changes nothing, then 90 → 80 after the next wait.
        Engine.Run(2.1f);
        Touch("Body", "Boss");
        Assert.Equal(90f, health.health);
        Assert.True(Boss.GetComponent<Rigidbody2D>().velocity.x > 0 && Boss.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Contains("sound: Ouch", Log);
        Touch("Body", "Boss");
        Assert.Equal(90f, health.health);
        Engine.Run(2.1f);
        Touch("Body", "Boss");
        Assert.Equal(80f, health.health);

        SpriteRenderer part = Scenes.Make("Part", Boss.transform).AddComponent<SpriteRenderer>();
        // With health forced to zero, one more body touch is expected to run the boss's death: its
        // collider becomes a trigger, child sprites move to the UI sorting layer and the Animator
        // receives the "Die" trigger.
        health.health = 0;
        Engine.Run(2.1f);
        Touch("Body", "Boss");
        Assert.True(Boss.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal("UI", part.sortingLayerName);
        Assert.Contains("Die", Boss.GetComponent<Animator>().triggers);
    }

    [Theory]
    [InlineData(typeof(BossAI2))]
    [InlineData(typeof(BossAI3))]
    public void PathBossWaitsJumpsAndTurns(Type aiType)
    {
        PathBoss(aiType, true);
        Transform boss = Find("Boss").transform;
        // The boss waits 1 s at Node0 (x = 3), facing left with x scale -1. By 2.2 s it has passed
        // x = 2 towards Node1 at z rotation 270. By 3.3 s it is back at x = 3 and has fired at
        // least once, and 0.6 s later it has moved off again.
        Engine.Run(1);
        Assert.Equal(3f, boss.position.x);
        Assert.Equal(-1f, boss.localScale.x);
        Engine.Run(1.2f);
        Assert.True(boss.position.x < 2f);
        Assert.Equal(270f, boss.localEulerAngles.z, 1);
        Engine.Run(1.1f);
        Assert.Equal(3f, boss.position.x);
        Assert.True(Count("Shot(Clone)") >= 1);
        Engine.Run(0.6f);
        Assert.True(boss.position.x < 3f);
    }

    [Fact]
    public void PathBossWithoutGroundCheckStillWalks()
    {
        PathBoss(typeof(BossAI2), false);
        Engine.Run(2.5f);
        Assert.True(Find("Boss").transform.position.x < 2f);
    }

    /// <summary>
    /// Builds a minimal scene with a player, obstacles, ground on the GroundCheck layer, and a boss
    /// carrying health, controller and the chosen AI. Every object is created inside Engine.Load's
    /// callback.
    /// </summary>
    static void PathBoss(Type aiType, bool checkGround)
    {
        Build(() =>
        {
            Scenes.Make("Player", null, -6, 0, "Player").AddComponent<PlayerController>().groundCheck = Scenes.Make("Feet").transform;
            Scenes.Make("Obstacles").AddComponent<ObstacleController>();
            GameObject ground = Scenes.Make("Ground", null, 3, 0);
            ground.layer = LayerMask.NameToLayer("GroundCheck");
            ground.AddComponent<BoxCollider2D>();
            GameObject boss = Scenes.Make("Boss", null, 3, 0, "Boss");
            boss.AddComponent<SkeletonAnimation>().animationLength = 0.5f;
            boss.AddComponent<BossHealth>().healthBar = Scenes.Make("Bar").AddComponent<SpriteRenderer>();
            BossController controller = boss.AddComponent<BossController>();
            controller.objShoot = Engine.Prefab("Shot");
            controller.checkGround = checkGround;
            controller.posCheckGround = Scenes.Make("Check", boss.transform).transform;
            // The AI is held as dynamic so one builder can set the same-named fields on BossAI2 or
            // BossAI3. The field lookups happen at run time, and a type lacking one of these
            // fields would throw a RuntimeBinderException there.
            dynamic ai = boss.AddComponent(aiType);
            ai.controller = controller;
            ai.posCenter = Scenes.Make("Centre").transform;
            // Two nodes that each lead only to the other. Only Node0 waits, for 1 s, before the
            // boss leaves it.
            ai.pathMove = new List<PathAIMove>
            {
                new PathAIMove { posMove = Scenes.Make("Node0", null, 3, 0).transform, canNextMove = new[] { 1 }, wait = true, timeWait = 1 },
                new PathAIMove { posMove = Scenes.Make("Node1", null, -3, 0).transform, canNextMove = new[] { 0 } }
            };
        });
    }

    [Fact]
    public void BossAttackSpawnsOneRandomMinionAtATime()
    {
        Build(() =>
        {
            GameObject boss = Scenes.Make("Boss");
            boss.AddComponent<SkeletonAnimation>();
            BossAttack attack = boss.AddComponent<BossAttack>();
            attack.su2 = new[] { Engine.Prefab("SuA"), Engine.Prefab("SuB") };
            attack.enemies = new GameObject[0];
            // Equal minimum and maximum fix the spawn interval at 1 s. None spawn by 0.9 s and one
            // by 1.1 s. After 20 more seconds, 15 to 21 in total are accepted. Over that many
            // spawns the random choice must have picked each of the two prefabs at least once.
            attack.minTime = 1;
            attack.maxTime = 1;
        });
        Engine.Run(0.9f);
        Assert.Equal(0, Count("SuA(Clone)") + Count("SuB(Clone)"));
        Assert.Equal("idle", Find("Boss").GetComponent<SkeletonAnimation>().state.GetCurrent(0).animationName);
        Engine.Run(0.2f);
        Assert.Equal(1, Count("SuA(Clone)") + Count("SuB(Clone)"));
        Engine.Run(20);
        Assert.InRange(Count("SuA(Clone)") + Count("SuB(Clone)"), 15, 21);
        Assert.True(Count("SuA(Clone)") > 0 && Count("SuB(Clone)") > 0);
    }
}
