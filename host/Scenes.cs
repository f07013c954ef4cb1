/*
 * Builds each scene of the game as GameObjects with their components and registers one builder per
 * scene name with Engine. Make records every component it adds in the shared made list. Fill then
 * gives each recorded script's empty public Unity-object fields a new object and clears the list,
 * so it only covers components made since the previous Fill. Scene wraps each builder so that Fill
 * runs once the build is done. Prefab and Engine.Asset mark objects as assets, and the fields of
 * scripts on objects that are not live get child objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes that the game loads by name, built as their Unity scene files hold them: objects,
/// tags, scripts, their public fields filled, and the prefabs that each chain needs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Holds the components added by Make since the last Fill; Fill reads it and then empties it.
    /// </summary>
    static readonly List<Component> made = new List<Component>();

    // Panels that a script only shows on an event start hidden.
    static readonly string[] Hidden = { "ClockPanel", "IPPanel", "MaxShield", "panel250", "panel500", "ResetPanel",
        "fbsharepanel", "FBScorePost", "GiftPanel", "ShieldCover", "MaxScorePanel", "NextLevelPanel" };

    // The speed of the level's shot, and of a projectile placed by the host.
    public const float ShotSpeed = 10;

    /// <summary>
    /// Registers the menu, the character shop, the level list, five levels and six single-object
    /// scenes.
    /// </summary>
    public static void Register()
    {
        Scene("MenuScene", Menu);
        Scene("CharaterSelector", CharacterShop);
        Scene("Levels", Levels);
        for (int n = 1; n <= 5; n++)
        {
            // Each lambda needs its own copy of the number. If it captured n, every level would be
            // built once the loop had ended, as Level(6).
            int level = n;
            Scene("Level" + level, () => Level(level));
        }
        Scene("GameOver", () => Make("GameOver", null, typeof(AdManager), typeof(gameOverScript)));
        Scene("Store", () => Make("Store", null, typeof(StoreScript)));
        Scene("IAP", () => Make("IAP", null, typeof(IAPManager)));
        Scene("Objectives", () => Make("Objectives", null, typeof(ObjectiveManager)));
        Scene("Stats", () => Make("Stats", null, typeof(StatsScript)));
        Scene("LevelFinishScene", () => Make("LevelFinish", null, typeof(FBManager)));
    }

    static void Scene(string name, Action build) => Engine.Register(name, () =>
    {
        build();
        Fill();
    });

    // Fills every public field of the scripts made so far that the build left empty.
    public static void Fill()
    {
        foreach (MonoBehaviour script in made.OfType<MonoBehaviour>())
        {
            // A script on an object that is not live gets its new objects as children of its own
            // transform, so each copy carries its own.
            Transform parent = script.gameObject.live ? null : script.transform;
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // This skips fields whose type is not a Unity object, such as ints and strings,
                // and fields the build already set, such as LevelManager.levelButton.
                if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || f.GetValue(script) != null)
                {
                    continue;
                }
                if (!f.FieldType.IsArray)
                {
                    f.SetValue(script, New(type, f.Name, parent));
                    continue;
                }
                // Three lives, five level backgrounds.
                Array items = Array.CreateInstance(type, f.Name == "BackGrounds" ? 5 : 3);
                for (int i = 0; i < items.Length; i++)
                {
                    // Items are named after the field plus their index, from "BackGrounds0" to
                    // "BackGrounds4".
                    items.SetValue(New(type, f.Name + i, parent), i);
                }
                f.SetValue(script, items);
            }
        }
        // The list is cleared so that a later Fill, such as the one Host.Add runs, does not fill
        // these scripts again.
        made.Clear();
    }

    // A field of a prefab gets a child of the prefab, so that each copy has its own.
    static UnityEngine.Object New(Type type, string name, Transform parent)
    {
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            // Assets that are neither GameObjects nor components, such as an AudioClip or a
            // Sprite, are created on their own and take the field's name.
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        var g = new GameObject(name);
        // Only exact names in Hidden start inactive, so an array item like "ClockPanel0" would
        // start active.
        g.SetActive(!Hidden.Contains(name));
        if (parent != null)
        {
            g.transform.SetParent(parent);
            // The child of an asset is registered as an asset too.
            Engine.Asset(g);
        }
        // A GameObject field gets the new object, a Transform field gets its transform, and any
        // other component type is added to it.
        return type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : g.AddComponent(type);
    }

    public static GameObject Make(string name, string tag, params Type[] types)
    {
        var g = new GameObject(name);
        // A null tag keeps the default tag that GameObject gives.
        g.tag = tag ?? g.tag;
        foreach (Type t in types)
        {
            made.Add(g.AddComponent(t));
        }
        return g;
    }

    static GameObject Prefab(string name, string tag, params Type[] types)
    {
        GameObject g = Make(name, tag, types);
        Engine.Asset(g);
        return g;
    }

    static GameObject Body(string name, string tag, bool gravity, params Type[] types)
    {
        // The Rigidbody is added ahead of the scripts, then its gravity is set.
        GameObject g = Make(name, tag, types.Prepend(typeof(Rigidbody)).ToArray());
        g.GetComponent<Rigidbody>().useGravity = gravity;
        return g;
    }

    static void Menu()
    {
        Make("uiManager", null, typeof(uiManager));
        // The ground carries only its tag and a position below the demo balls.
        Make("ground", "ground").transform.position = new Vector3(0, -5, 0);
        Body("ball1", null, true, typeof(menu_bg1_demo)).transform.position = new Vector3(-6.5f, 1, -0.5f);
        Body("ball2", null, true, typeof(menu_bg2_demo)).transform.position = new Vector3(-6.5f, -4, -0.5f);
        Body("ball3", null, true, typeof(menu_bg3_demo)).transform.position = new Vector3(1, 2, -0.5f);
        Body("ball4", null, true, typeof(menu_bg4_demo)).transform.position = new Vector3(1, -3, -0.5f);
        Make("music", null, typeof(AudioSource), typeof(skyProperties));
        Make("sound", null, typeof(AudioSource), typeof(AudioMute));
    }

    static void CharacterShop()
    {
        GameObject shop = Make("CharacterSelector", null, typeof(CharacterSelector));
        for (int i = 0; i < 9; i++)
        {
            // Nine character entries are made, each a child of the selector.
            Make("character" + i, null, typeof(characterProperties)).transform.SetParent(shop.transform);
        }
    }

    static void Levels()
    {
        GameObject button = Prefab("levelButton", null, typeof(LevelButton), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button));
        var levels = Make("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>();
        levels.levelButton = button;
        // This gives five levels, with the texts "1" to "5".
        levels.LevelList = Enumerable.Range(1, 5).Select(n => new LevelManager.Level { LevelText = n.ToString() }).ToList();
        // Fill runs here, early, so that the button prefab's Star1 to Star3 exist before they are
        // hidden. The Fill that Scene runs afterwards finds the list empty.
        Fill();
        LevelButton stars = button.GetComponent<LevelButton>();
        stars.Star1.SetActive(false);
        stars.Star2.SetActive(false);
        stars.Star3.SetActive(false);
    }

    static void Level(int n)
    {
        // Before the player, whose Start pauses the game for the countdown.
        GameObject pause = Make("GamePause", null, typeof(GamePause));
        GameObject explosion = Prefab("rockexplosion", null, typeof(rockexplosionscript), typeof(ParticleSystem));
        var obstacles = new GameObject[4];
        for (int i = 0; i < 3; i++)
        {
            // Level 1's obstacles also get L1SnowmanBounce. All three point at the same explosion
            // prefab.
            obstacles[i] = n == 1
                ? Prefab("obstacle" + (i + 1), "enemy", typeof(Rigidbody), typeof(obstacle), typeof(ObstacleBounce), typeof(L1SnowmanBounce))
                : Prefab("obstacle" + (i + 1), "enemy", typeof(Rigidbody), typeof(obstacle), typeof(ObstacleBounce));
            obstacles[i].GetComponent<obstacle>().rockexplosion = explosion;
        }
        // The fourth slot holds the finish prefab, with no scripts.
        obstacles[3] = Prefab("finish", "finish");

        GameObject spawner = Body("spawner", "spwanertag", false, typeof(ObstacleSpwanner));
        spawner.transform.position = new Vector3(10, 0, 0);
        var spawns = spawner.GetComponent<ObstacleSpwanner>();
        spawns.obsprefabs = obstacles;
        spawns.Coin = Prefab("Coin", "coin", typeof(CoinProperties));
        spawns.Diamond = Prefab("Diamond", "diamond");
        spawns.Magnet = Prefab("Magnet", "magnet");
        spawns.Shield = Prefab("Shield", "shield", typeof(ShieldRotate));
        spawns.Crystal = Prefab("Crystal", "crystal");
        spawns.Gift = Prefab("Gift", "gift");
        spawns.Heart = Prefab("Heart", "heart");

        GameObject holder = Make("characterList", "characterList", typeof(charMove));
        GameObject ball = Body("player", "player", true, typeof(player), typeof(playerRoll));
        ball.transform.SetParent(holder.transform);
        var p = ball.GetComponent<player>();
        p.explosion = Prefab("explosion", null, typeof(particlehit), typeof(ParticleSystem));
        p.endParticles = Prefab("endParticles", null);
        // The shot is a gravity-free body that is also an asset, and its speed is the same
        // ShotSpeed that Host.Add gives a placed projectile.
        p.shot = Body("shot", "bullet", false, typeof(BulletMover));
        Engine.Asset(p.shot);
        p.shot.GetComponent<BulletMover>().speed = ShotSpeed;
        // At the ball, moving with it but not turning as it rolls.
        p.shotSpawn = new GameObject("shotSpawn").transform;
        // This is parented to the holder, not to the ball, so the spawn point follows the holder
        // without the ball's spin.
        p.shotSpawn.SetParent(holder.transform);
        p.shotSpawn.position = ball.transform.position;
        // One pause button, which the player and GamePause both hide.
        p.pauseBT = pause.GetComponent<GamePause>().pauseButton = new GameObject("pauseBT");

        Make("MainCamera", "MainCamera", typeof(camera_move)).transform.position = new Vector3(0, 1, -10);
        // Two ground-tagged tiles are the prefabs for the level's floor.
        Make("FileManager", null, typeof(FileManager)).GetComponent<FileManager>().tilePrefabs =
            new[] { Prefab("tile1", "ground"), Prefab("tile2", "ground") };
        Make("background", null, typeof(Renderer), typeof(ScrollingUVs_Layers));
        // Only level 4 gets the scrolling background body.
        if (n == 4)
        {
            Body("scrollingBackground", null, false, typeof(L4ScrollBG));
        }
    }
}
