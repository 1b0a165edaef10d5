// The host's part of the scenes: what the engine's scene files would hold for "HomeScreen",
// "MainMenu" and "Endless", built in code when SceneManager.sceneLoaded names them. Sprites,
// clips and animations are blank placeholders named as the code names them.
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Names of the placeholder clips handed to SoundController; playSoundFromName plays a clip
    /// only when its name equals one of these, so any other name plays nothing.
    /// </summary>
    static readonly string[] soundNames = { "Click", "Buy", "HurtBoss", "Attack", "Monkey", "Home" };

    public static void Install()
    {
        // The handler runs on every scene load; Build ignores names other than its three, so any
        // other scene comes up with no objects from here.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    public static void Build(string sceneName)
    {
        switch (sceneName)
        {
            case "HomeScreen": HomeScreen(); break;
            case "MainMenu": MainMenu(); break;
            case "Endless": Endless(); break;
        }
    }

    /// <summary>
    /// Parents without keeping world position, so x and y are local to the parent; a tag and the
    /// inactive state are applied only when asked for.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Every object made through here gets a trigger BoxCollider2D, so Program.Touch finds a
    /// Collider2D on it and delivers OnTriggerEnter2D to both sides.
    /// </summary>
    static T Trigger<T>(GameObject go) where T : Component
    {
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// haveEffect follows from whether an effect prefab is given, e.g. Pool(weapon, 1) holds one
    /// weapon and no effect, while Pool(null, 0, effect) only carries the effect.
    /// </summary>
    static ObjPool Pool(GameObject preObj, int count, GameObject effectObj = null)
    {
        return new ObjPool { preObj = preObj, maxObjPool = count, haveEffect = effectObj != null, effectObj = effectObj,
            ListObjPool = new List<GameObject>(), ListEffectObjPool = new List<GameObject>() };
    }

    /// <summary>
    /// Every built scene gets this Fade overlay and SoundController; callEvent goes to
    /// LoadingSceneEffect as objCallEvent and is null where a scene has no event object.
    /// </summary>
    static void Common(GameObject callEvent)
    {
        GameObject fade = Make("Fade");
        // Opaque white at the start, so the scene begins covered; while this Image is active and
        // catches raycasts, Program.Click refuses clicks.
        fade.AddComponent<Image>().color = new Color(1, 1, 1, 1);
        GameObject bar = Make("LoadingBar", fade.transform);
        LoadingSceneEffect effect = fade.AddComponent<LoadingSceneEffect>();
        effect.fadeSpeed = 1;
        effect.loadingBar = bar;
        effect.processBar = Make("ProgressBar", bar.transform).AddComponent<Slider>();
        effect.objCallEvent = callEvent;
        GameObject sound = Make("SoundController");
        sound.AddComponent<AudioSource>();
        // One clip per entry of soundNames, in the same order and with the same names.
        sound.AddComponent<SoundController>().sounds = soundNames.Select(n => new AudioClip(n)).ToArray();
    }

    static void HomeScreen()
    {
        Common(null);
        Make("Purchaser").AddComponent<Purchaser>();
        Make("HomeScreen").AddComponent<global::HomeScreen>();
    }

    static void MainMenu()
    {
        // EventCall is made before Common so that it can be passed as callEvent; its mainMenu
        // field is filled once MainMenu exists, at the end of this method.
        GameObject eventCall = Make("EventCall");
        ManageEventCallMainMenu manageEvent = eventCall.AddComponent<ManageEventCallMainMenu>();
        Common(eventCall);
        Make("Ads").AddComponent<ManageGameAds>();
        Make("Purchaser").AddComponent<Purchaser>();
        GameObject map = Make("Map");
        map.AddComponent<LevelsMap>();
        GameObject setting = Make("SettingUI");
        GameObject buttons = Make("ButtonMainMenu");
        GameObject coins = Make("Coins", null, -4, 4);
        // The Text sits on the same object; TotalCoins.Awake reads the saved coins and Start
        // writes them into coinsText, so the field must be set here.
        coins.AddComponent<TotalCoins>().coinsText = coins.AddComponent<Text>();

        // The shop starts hidden; its slider, trial object and store slots are all built under it.
        GameObject shop = Make("ShopMenu", active: false);
        ShopMenu shopMenu = shop.AddComponent<ShopMenu>();
        GameObject slider = Make("SliderMenu", shop.transform);
        SliderMenu sliderMenu = slider.AddComponent<SliderMenu>();
        sliderMenu.shopMenu = shopMenu;
        // Content is the transform that ScrollButtonIndex shifts by buttonWidth per index, e.g.
        // index 2 puts it at x -600.
        sliderMenu.content = Make("Content", slider.transform).transform;
        shopMenu.sliderMenu = sliderMenu;
        shopMenu.Trial = Make("Trial", shop.transform);
        shopMenu.levelsMap = map;
        shopMenu.buttonMainMenu = buttons;
        // Five store slots, StorePlayer1 to StorePlayer5; only the first four get an upgrade
        // screen below, so StorePlayer5 stays empty.
        shopMenu.StorePlayer = new GameObject[5];
        for (int i = 0; i < 5; i++) shopMenu.StorePlayer[i] = Make("StorePlayer" + (i + 1), shop.transform);
        UpgradeShop<ShopPlayer1>(shopMenu.StorePlayer[0], 1);
        UpgradeShop<ShopPlayer2>(shopMenu.StorePlayer[1], 2);
        UpgradeShop<ShopPlayer3>(shopMenu.StorePlayer[2], 3);
        UpgradeShop<ShopPlayer4>(shopMenu.StorePlayer[3], 4);

        MainMenu menu = Make("MainMenu").AddComponent<global::MainMenu>();
        menu.maplevel = map;
        menu.shopMenu = shop;
        menu.ButtonMainMenu = buttons;
        menu.SettingUI = setting;
        manageEvent.mainMenu = menu;
    }

    /// <summary>A ShopPlayerN screen: its six bars, six price labels and the getMoreGold prompt.</summary>
    static void UpgradeShop<T>(GameObject store, int number) where T : MonoBehaviour
    {
        GameObject screen = Make("ShopPlayer" + number, store.transform);
        T shop = screen.AddComponent<T>();
        // These names must match public fields of T exactly; otherwise GetField gives null and
        // SetValue throws.
        string[] bars = { "fillBarRieng1", "fillBarRieng2", "fillBarMagnet", "fillBarFastSpeed", "fillBarX2Coin", "fillShield" };
        string[] labels = { "rieng1Cost", "rieng2Cost", "magnetCost", "fastSpeedCost", "x2CoinCost", "shieldCost" };
        foreach (string bar in bars)
        {
            // Each name gets the shop's number as a suffix, e.g. fillBarMagnet_2 for ShopPlayer2,
            // and every bar starts empty.
            Image image = Make(bar + "_" + number, screen.transform).AddComponent<Image>();
            image.fillAmount = 0;
            typeof(T).GetField(bar).SetValue(shop, image);
        }
        foreach (string label in labels)
            typeof(T).GetField(label).SetValue(shop, Make(label + "_" + number, screen.transform).AddComponent<Text>());
        // The getMoreGold prompt is a bare object named GetMoreGoldN under the screen.
        typeof(T).GetField("getMoreGold").SetValue(shop, Make("GetMoreGold" + number, screen.transform));
    }

    static void Endless()
    {
        Common(null);
        // A single EffectDie prefab is shared by every effect pool built for this scene: both
        // monkeys, Home and KyNhong.
        GameObject effect = Engine.Prefab("EffectDie");
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<TimeHideParticle>();
        // One weapon prefab serves both the spawned and the placed monkey; it flies at speed 6.
        GameObject weapon = Weapon("MonkeyWeapon", 6);
        GameObject monkeyPrefab = Engine.Prefab("MonkeyEnemy");
        // The prefab is set up exactly like the placed monkey and is SpawnControler's only
        // obstacle, so every spawn from ObstacleController is a monkey.
        Monkey(monkeyPrefab, weapon, effect);

        GameObject obstacles = Make("ObstacleController", null, 12, 0);
        // Spawns appear at this object's position, x 12, every 3 seconds, the first one 3 seconds
        // after its Start.
        obstacles.AddComponent<ObstacleController>().timeEnemy = 3;
        Make("SpawnControler").AddComponent<SpawnControler>().obstacles = new[] { monkeyPrefab.transform };
        Make("SpeedController").AddComponent<SpeedController>();
        GameObject ground = Make("Ground", null, 0, -1);
        // GroundCheck sits at y -0.6 and this box spans y -1.5 to -0.5, so PlayerController's
        // 0.2-radius circle overlaps it and the player starts grounded.
        ground.layer = LayerMask.NameToLayer("GroundCheck");
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

        // Name and tag are both ChecBoxFire, spelled as the tag is spelled.
        Make("ChecBoxFire", null, -7, 4, "ChecBoxFire");
        Make("CheckBoxShuriken", null, -6, 4, "CheckBoxShuriken");
        HandleIcon handle = Make("HandleIcon", null, -8, 4).AddComponent<Image>().gameObject.AddComponent<HandleIcon>();
        // Range(1, 4) gives the four sprites Handle1 to Handle4.
        handle.ImageHandle = Enumerable.Range(1, 4).Select(i => new Sprite("Handle" + i)).ToArray();

        GameObject player = Make("Player", null, -6, 0, "Player");
        // The player's collider is not a trigger, yet a touch with any trigger object here still
        // reaches it as OnTriggerEnter2D.
        player.AddComponent<BoxCollider2D>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.groundCheck = Make("GroundCheck", player.transform, 0, -0.6f).transform;
        SkinManager skins = player.AddComponent<SkinManager>();
        skins.isPlayer3 = true;
        skins.ParticlePlayer3 = new[] { Make("LightingParticle", player.transform) };
        string[] pickups = { "Lighting", "Shuriken", "Ice", "TimeSlow", "Fire", "Shadown" };
        for (int i = 0; i < pickups.Length; i++)
            Make(pickups[i] + "Pickup", null, -2 + i, 1, pickups[i]).AddComponent<BoxCollider2D>().isTrigger = true;

        GameObject monkey = Make("Monkey", null, 8, 0);
        Monkey(monkey, weapon, effect);
        // AttackZone at x 2 is tagged Attack and has only a trigger collider.
        Make("AttackZone", null, 2, 0, "Attack").AddComponent<BoxCollider2D>().isTrigger = true;
        GameObject home = Make("Home", null, 3, 0, "Home");
        ObjectEffectPool homeEffects = EffectPool(home, effect);
        HomeEffect homeEffect = Trigger<HomeEffect>(home);
        homeEffect.effectPool = homeEffects;
        GameObject coin = Engine.Prefab("CoinAttack");
        coin.AddComponent<Animator>();
        coin.AddComponent<TimeHideParticle>();
        // Home's coin pool holds two CoinAttack copies and no effect.
        homeEffect.coinAttack = Pool(coin, 2);
        GameObject kyNhong = Make("KyNhong", null, 0, 1);
        ObjectEffectPool kyNhongEffects = EffectPool(kyNhong, effect);
        Trigger<KyNhong>(kyNhong).effectPool = kyNhongEffects;

        GameObject shuriken = Make("ShurikenSkill", null, -6, 0, "SkillPlayer");
        shuriken.AddComponent<SpriteRenderer>();
        ShurikenAttack attack = Trigger<ShurikenAttack>(shuriken);
        attack.player = player.transform;
        attack.enemy = monkey.transform;
        attack.speedAttack = 10;
        attack.rotateSpeed = 720;
        // Range(0, 5) gives the five sprites Shuriken0 to Shuriken4.
        attack.shuriken = Enumerable.Range(0, 5).Select(i => new Sprite("Shuriken" + i)).ToArray();
        // Fire and SonicBlast are trigger objects tagged SkillPlayer near the player's start.
        Trigger<Fire>(Make("FireSkill", null, -5, 0, "SkillPlayer"));
        Trigger<SonicBlast>(Make("SonicBlast", null, -4, 0, "SkillPlayer"));
        GameObject skinFly = Make("SkinFly", null, -6, 2, "SkinFly");
        skinFly.AddComponent<Animation>();
        Trigger<SkinFly>(skinFly);

        Boss(effect);
    }

    static ObjectEffectPool EffectPool(GameObject go, GameObject effect)
    {
        ObjectEffectPool pool = go.AddComponent<ObjectEffectPool>();
        // No prefab and size 0, but the effect prefab makes haveEffect true: a pool for effects
        // only.
        pool.objpool = Pool(null, 0, effect);
        return pool;
    }

    /// <summary>
    /// Used twice, on the spawn prefab and on the monkey placed at x 8, so both carry the same tag,
    /// animation, effect pool, weapon pool and spawn point.
    /// </summary>
    static void Monkey(GameObject go, GameObject weapon, GameObject effect)
    {
        go.tag = "Enemy";
        go.AddComponent<SkeletonAnimation>();
        ObjectEffectPool effects = EffectPool(go, effect);
        MonkeyEnemy monkey = Trigger<MonkeyEnemy>(go);
        monkey.weaponEnemy = Pool(weapon, 1);
        // The weapon spawn point is one unit above the monkey.
        monkey.spawnWeapon = Make("SpawnWeapon", go.transform, 0, 1).transform;
        monkey.effectPool = effects;
    }

    /// <summary>A weapon prefab that flies at the player's place.</summary>
    static GameObject Weapon(string name, float speed)
    {
        GameObject weapon = Engine.Prefab(name);
        // PlayerController takes damageBossWeapon for this tag: from 100 at 10 a hit, health is 0
        // after ten hits and the eleventh, at -10, kills.
        weapon.tag = "BossWeapon";
        LeftWeapon flight = Trigger<LeftWeapon>(weapon);
        // The fixed target is the player's starting place, (-6, 0, 0).
        flight.target = new Vector3(-6, 0, 0);
        flight.speed = speed;
        flight.rotateSpeed = 360;
        return weapon;
    }

    static void Boss(GameObject effect)
    {
        // The boss bullet uses the same flight as the monkey weapon, only faster: 8 against 6.
        GameObject bullet = Weapon("BossBullet", 8);
        GameObject die = Engine.Prefab("BossDie");
        die.AddComponent<SpriteRenderer>();

        // At (12, 5), two units above the boss at (12, 3), which matches the offset (0, 2, 0).
        GameObject healthBar = Make("BossHealthBar", null, 12, 5);
        healthBar.AddComponent<SpriteRenderer>();
        healthBar.AddComponent<HealthFollowBoss>().offset = new Vector3(0, 2, 0);

        GameObject boss = Make("Boss", null, 12, 3, "Boss");
        // In the Spine stub every boss animation then lasts half a second, so a looping track
        // raises Complete twice a second.
        boss.AddComponent<SkeletonAnimation>().animationLength = 0.5f;
        boss.AddComponent<BoxCollider2D>();
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<Animator>();
        BossHealth health = boss.AddComponent<BossHealth>();
        health.healthBar = healthBar.GetComponent<SpriteRenderer>();
        health.ouchClips = new[] { new AudioClip("Ouch1"), new AudioClip("Ouch2") };
        BossController controller = boss.AddComponent<BossController>();
        controller.bossType = BossType.Boss1;
        controller.isBoss1 = true;
        controller.objShoot = bullet;
        controller.animDie = die;
        controller.isGun = true;
        controller.posGun = Make("Gun", boss.transform, -1, 0).transform;
        controller.timeEnemy = 4;
        BossAI1 ai = boss.AddComponent<BossAI1>();
        ai.controller = controller;
        ai.posMoveTo = new Vector3(6, 2, 0);
        ai.moveRandomX = new Vector2(-2, 2);
        ai.flyPosDown = new Vector2(0, -2);
        // moveY rises from 0 to 1 at time 0.5 and falls back to 0 at time 1.
        ai.moveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
    }
}
