// Stand-in for what Unity's editor would hold: the scenes in build order and the prefabs that src/ loads from
// Resources, in their plainest form: the objects, components, names and inspector values the scripts look up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    const int Ground = 8;

    public static readonly string[] names = { "MainScene", "GameScene" };
    public static readonly Action[] build = { MainScene, GameScene };

    public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>
    {
        ["UI/MainPanel"] = () => Panel<MainPanel>(null, "btn_Start", "btn_Setting", "btn_Rank"),
        ["UI/SettingPanel"] = () => Panel<SettingPanel>(null, "btn_little", "btn_mid", "btn_big", "btn_Teach", "btn_Close"),
        ["UI/TeachPanel"] = () => Panel<TeachPanel>(null, "btn_Close"),
        ["UI/RankPanel"] = () =>
        {
            GameObject panel = Panel<RankPanel>(null, "btn_Back", "btn_Clear");
            Obj("control_Rank", Obj("Rank", panel.transform).transform);
            return panel;
        },
        ["UI/rankGrid"] = () =>
        {
            GameObject grid = Obj("rankGrid");
            Controls(grid.transform, "Name", "Score", "Time");
            return grid;
        },
        ["UI/GamePanel"] = () =>
        {
            GameObject panel = Panel<GamePanel>(null, "txt_Timer", "txt_Score", "btn_Pause");
            Obj("healthBar_Value", Obj("HealthBar", panel.transform).transform).AddComponent<Image>();
            Obj("btn_Jump", panel.transform).AddComponent<JumpButton>();
            Obj("btn_Squat", panel.transform).AddComponent<SquatButton>();
            return panel;
        },
        ["UI/PausePanel"] = () => Panel<PausePanel>(null, "btn_Close", "btn_Back", "btn_ReStart"),
        ["UI/GameOverPanel"] = () =>
        {
            GameObject panel = Panel<GameOverPanel>(null, "txt_Time", "txt_Score", "btn_Back", "btn_ReStart", "btn_SaveData");
            Obj("InputField", Panel<SavePanel>(panel.transform, "btn_Save", "btn_Close").transform).AddComponent<InputField>();
            return panel;
        },
        ["Prefabs/Platform1"] = () =>
        {
            GameObject go = Obj("Platform1");
            go.layer = Ground;
            Box(go, 25, 1, 0);
            Platform platform = go.AddComponent<Platform>();
            platform.spawnItemPosList = new List<Transform>();
            platform.selfAllItem = new List<GameObject>();
            platform.selfAllObstacle = new List<GameObject>();
            Obj("Sprite", go.transform).AddComponent<SpriteRenderer>();
            Transform itemPos = Obj("ItemPos", go.transform).transform;
            for (int i = 0; i < 6; i++)
            {
                Obj("Pos" + i, itemPos, -10 + 4 * i);
            }
            Obj("SpawnPos", go.transform, 25);
            return go;
        },
        // The platform's top is 0.5 above an obstacle's origin: a Light hangs at head height, a Cabinet stands on it.
        ["Prefabs/Obstacle_灯"] = () => Block("Obstacle_灯", ObstacleType.Light, 1.5f, 2.55f),
        ["Prefabs/Obstacle_柜子"] = () => Block("Obstacle_柜子", ObstacleType.Cabinet, 1.2f, 1.1f),
        ["Prefabs/Item_Beer"] = () => Pickup("Item_Beer", ItemType.Beer),
        ["Prefabs/Item_Bread"] = () => Pickup("Item_Bread", ItemType.Bread),
    };

    static void MainScene()
    {
        Obj("MainManager").AddComponent<MainManager>().startHealth = 5;
    }

    static void GameScene()
    {
        GameManager game = Obj("GameManager").AddComponent<GameManager>();
        game.nextLevelTime = 30;
        game.onePlatformObstacleNum = 1;
        game.aPlatformMaxItemNum = 3;
        game.obstacleChance = 40;
        game.itemChance = 60;
        game.beerChance = 50;
        game.jumpScore = 1;
        game.squatScore = 2;
        game.breadScore = 5;
        game.beerScore = 3;
        game.timerScore = 1;

        PlatformManager platforms = Obj("PlatformManager", null, 0, -3).AddComponent<PlatformManager>();
        platforms.platformMinInterval = 27;
        platforms.platformMaxInterval = 30;
        platforms.allPlatformSpeed = 5;

        // Standing 2 high around its position; the lower box stays while sliding; the feet are just above its bottom.
        Player player = Obj("Player").AddComponent<Player>();
        player.gameObject.AddComponent<Rigidbody2D>().gravityScale = 2;
        player.gameObject.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        Box(player.gameObject, 1, 1, -0.5f);
        player.gameObject.AddComponent<Animator>();
        player.footTrans1 = Obj("footTrans1", player.transform, -0.4f, -0.95f).transform;
        player.footTrans2 = Obj("footTrans2", player.transform, 0.4f, -0.95f).transform;
        player.groundLayer = 1 << Ground;
        player.speed = 150;
        player.jumpForce = 550;
        player.twiceJumpForce = 450;

        Boss boss = Obj("Boss", null, -7, 0).AddComponent<Boss>();
        boss.gameObject.tag = "Boss";
        Box(boss.gameObject, 2, 3, 0).isTrigger = true;
        boss.speed = 2;
        boss.range = 0.5f;
        Obj("BossBody", boss.transform);

        BackMove back = Obj("Background").AddComponent<BackMove>();
        back.speed = 1;
        Obj("End", Obj("A", back.transform).transform, 25);
        Obj("End", Obj("B", back.transform, 25).transform, 25);

        GameObject fps = Obj("FPSShow");
        fps.AddComponent<FPSShow>().FPSTex = fps.AddComponent<Text>();
        Obj("ViewFrame").AddComponent<ViewFrame>();
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    // A Button for each btn_ name, a Text for any other.
    static void Controls(Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            GameObject go = Obj(name, parent);
            if (name.StartsWith("btn_")) go.AddComponent<Button>();
            else go.AddComponent<Text>();
        }
    }

    static GameObject Panel<T>(Transform parent, params string[] controls) where T : BasePanel
    {
        GameObject panel = Obj(typeof(T).Name, parent);
        panel.AddComponent<T>();
        Controls(panel.transform, controls);
        return panel;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, float y)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, y);
        return box;
    }

    static GameObject Block(string name, ObstacleType type, float height, float y)
    {
        GameObject go = Obj(name);
        go.AddComponent<Obstacle>().type = type;
        Box(go, 1, height, y);
        return go;
    }

    static GameObject Pickup(string name, ItemType type)
    {
        GameObject go = Obj(name);
        go.tag = "Item";
        Box(go, 0.8f, 0.8f, 0).isTrigger = true;
        Item item = go.AddComponent<Item>();
        item.itemType = type;
        item.speed = 3;
        item.range = 1;
        return go;
    }
}
