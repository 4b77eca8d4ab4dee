/*
 * Plays the game through xUnit facts. The constructor gives each test its own temporary folder for
 * saved records, captures console output and starts the program with Restart. Run feeds host
 * commands such as click, wait, press, type and show, and returns only what those commands
 * printed. Restart clears the static instance fields, the engine's object list and timeScale, so a
 * test can restart mid-way and keep only what was saved to disk. The helpers read live state from
 * singletons and panels, place pooled obstacles and items by hand, and read the ranking rows that
 * the facts check along with the printed lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as the host does, with saved records in a folder of its own, and plays it
// through the host's typed commands.
public class GameTests
{
    /// <summary>
    /// Captures everything the program writes to the console. Run empties it first, so each Run
    /// returns only its own commands' output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Set before the first Restart so the program starts with an empty folder. A later Restart
        // in the same test keeps this folder, which is how saved records survive a restart.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Console.SetOut(output);
        Restart();
    }

    // Starts the program again: nothing is left of the last run but its saved records.
    static void Restart()
    {
        // Sets the non-public static field named instance on each generic base type back to null.
        // The null-conditional skips base types that have no such field.
        foreach (Type type in typeof(Host).Assembly.GetTypes().Where(t => t.BaseType is { IsGenericType: true }))
            type.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
        Engine.objects.Clear();
        // A paused or finished run leaves timeScale at 0 (see FallingEndsTheRunOnce), and nothing
        // else resets it.
        Time.timeScale = 1;
        Host.Start();
    }

    string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) Host.Command(command);
        return output.ToString();
    }

    /// <summary>
    /// These helpers look the singletons up again on every read, so they follow a Restart. The
    /// tests read a null Panel result as a closed panel.
    /// </summary>
    static GameManager Game => MonoSingleton<GameManager>.GetInstance();
    static List<Platform> Platforms => MonoSingleton<PlatformManager>.GetInstance().platformsOnScene;
    static T Panel<T>(string name) where T : BasePanel => UIManager.GetInstance().GetPanel<T>(name);

    // btn_Start, with no obstacles or items on the platforms, until the player has landed.
    Player StartGame()
    {
        Run("click btn_Start", "wait");
        // Set only after the first wait, once Game can be read in the game scene. The 30 further
        // waits let the player settle at y -1.5.
        Game.obstacleChance = Game.itemChance = 0;
        Run("wait 30");
        return Game.player;
    }

    // A pooled obstacle or item on the first platform, dx ahead of the player, as the platform places its own.
    static GameObject Place(string key, float dx, float y)
    {
        // The x offset is relative to the player but y is absolute, so Place(key, 0, -1.5f) drops
        // the object right on the standing player.
        GameObject obj = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool(key, new Vector3(Game.player.transform.position.x + dx, y));
        obj.transform.SetParent(Platforms[0].transform);
        // Only items get a father and an entry in selfAllItem. Obstacles are only parented to the
        // platform.
        if (obj.GetComponent<Item>() is Item item)
        {
            item.father = Platforms[0];
            Platforms[0].selfAllItem.Add(obj);
        }
        return obj;
    }

    void Die()
    {
        // Puts the player well below the platforms at y -8. The tests that call this rely on two
        // waits being enough for the run to end.
        Game.player.transform.position = new Vector3(-2.5f, -8);
        Run("wait 2");
    }

    static string[] Rows()
    {
        Transform list = Panel<RankPanel>("RankPanel").transform.Find("Rank").Find("control_Rank");
        // Joins each child row's Name, Score and Time texts with spaces. For example,
        // SavaNewData("high", 2, 30) shows as "high 30 2", because the second argument is the time
        // and the third is the score.
        return Enumerable.Range(0, list.childCount)
            .Select(i => string.Join(" ", new[] { "Name", "Score", "Time" }.Select(n => list.GetChild(i).Find(n).GetComponent<Text>().text)))
            .ToArray();
    }

    [Fact]
    public void RankingIsSavedByScoreReadBackAndCleared()
    {
        SaveManager save = SaveManager.GetInstance();
        save.SavaNewData("low", 10, 5);
        save.SavaNewData("high", 20, 9);
        // A fresh instance only knows what LoadDataToRank reads back. Here high (score 9) comes
        // before low (score 5) even though high was saved second.
        SaveManager fresh = new SaveManager();
        fresh.LoadDataToRank();
        Assert.Equal(new[] { "high 9 20", "low 5 10" }, fresh.Datas.Select(d => $"{d.name} {d.score} {d.gameTime}"));
        save.DeleteData();
        // Reloading after DeleteData shows that the stored records are gone, not just the first
        // instance's list.
        fresh.LoadDataToRank();
        Assert.Empty(save.Datas);
        Assert.Empty(fresh.Datas);
    }

    [Fact]
    public void StartShowsTheMenuThenTheGameScene()
    {
        Assert.Contains("    MainPanel", Run("show"));
        Player player = StartGame();
        string shown = Run("show");
        Assert.Contains("    GamePanel", shown);
        Assert.DoesNotContain("MainPanel", shown);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal((5 - 10) * 0.5f, player.transform.position.x, 0.01f);
        Assert.Equal(-1.5f, player.transform.position.y, 0.01f);
        Assert.Equal(3, Platforms.Count);
        Assert.All(Platforms, p => Assert.Equal("Platform1", p.transform.parent.gameObject.name));
    }

    [Fact]
    public void PoolSpawnsReusesAndStartsAfreshWithTheScene()
    {
        StartGame();
        ObjectPool pool = MonoSingleton<ObjectPool>.GetInstance();
        GameObject platform = pool.GetObjectFormPool("Platform1", new Vector3(100, -3));
        Assert.True(platform.activeSelf);
        Assert.Contains(platform.GetComponent<Platform>(), Platforms);
        GameObject bread = Place("Item_Bread", 20, 5);
        pool.ReturnObjectToPool("Item_Bread", bread);
        Assert.False(bread.activeSelf);
        Assert.Null(bread.transform.parent);
        Assert.Same(bread, pool.GetObjectFormPool("Item_Bread", Vector3.up * 5));
        // The restart destroys the pooled bread. Assert.Null would see a live C# reference, so ==
        // is used instead, going through the UnityEngine.Object operator, which treats a destroyed
        // object as null.
        Run("click btn_Pause", "wait", "click btn_ReStart", "wait 2");
        Assert.True(bread == null);
        Assert.NotSame(bread, pool.GetObjectFormPool("Item_Bread", Vector3.up * 5));
    }

    [Fact]
    public void MenuShowsMainPanelAndLoadsTheRanking()
    {
        SaveManager.GetInstance().SavaNewData("saved", 1, 1);
        // Restarting after the save shows that startup itself loads the ranking from the folder.
        Restart();
        Assert.NotNull(Panel<MainPanel>("MainPanel"));
        Assert.Equal("saved", SaveManager.GetInstance().Datas.Single().name);
    }

    [Fact]
    public void SettingsSetTheWindowSizeAndClose()
    {
        string printed = Run("click btn_Setting", "wait", "click btn_little", "click btn_mid", "click btn_big", "click btn_Close");
        // Each size button prints one resolution line, in the order clicked. btn_Close prints
        // nothing.
        Assert.Equal("Screen.SetResolution 1280x720\nScreen.SetResolution 1600x900\nScreen.SetResolution 1920x1080\n", printed);
        Assert.Null(Panel<SettingPanel>("SettingPanel"));
    }

    [Fact]
    public void TutorialOpensFromSettingsAndCloses()
    {
        Run("click btn_Setting", "wait", "click btn_Teach", "wait");
        Assert.NotNull(Panel<TeachPanel>("TeachPanel"));
        Run("click btn_Close");
        Assert.Null(Panel<TeachPanel>("TeachPanel"));
        // Closing the tutorial leaves the settings panel beneath it open.
        Assert.NotNull(Panel<SettingPanel>("SettingPanel"));
    }

    [Fact]
    public void RankingListsSavedRecordsHighestFirst()
    {
        Run("click btn_Rank", "wait");
        // Empty because this test's data folder starts empty.
        Assert.Empty(Rows());
        Run("click btn_Back");
        Assert.Null(Panel<RankPanel>("RankPanel"));
        SaveManager.GetInstance().SavaNewData("low", 1, 10);
        SaveManager.GetInstance().SavaNewData("high", 2, 30);
        // The ranking is loaded at startup, so the new records only show after a restart.
        Restart();
        Run("click btn_Rank", "wait");
        Assert.Equal(new[] { "high 30 2", "low 10 1" }, Rows());
    }

    [Fact]
    public void ClearingEmptiesTheRankingForGood()
    {
        SaveManager.GetInstance().SavaNewData("a", 1, 1);
        SaveManager.GetInstance().SavaNewData("b", 2, 2);
        Restart();
        Run("click btn_Rank", "wait", "click btn_Clear", "wait");
        Assert.Empty(Rows());
        // This second restart proves that btn_Clear removed the stored records, not just the rows
        // on screen.
        Restart();
        Assert.Empty(SaveManager.GetInstance().Datas);
    }

    [Fact]
    public void PlatformsScrollRecycleAndChain()
    {
        Player player = StartGame();
        Platform first = Platforms[0];
        Transform chainFrom = Platforms[2].spawnNextPlatformPos;
        GameObject beer = Place("Item_Beer", 8, 3);
        float x = first.transform.position.x;
        Run("wait 10");
        // Ten waits must move the first platform left by 10 * 5 * 0.02 = 1 unit.
        Assert.Equal(x - 10 * 5 * 0.02f, first.transform.position.x, 0.01f);
        (Game.obstacleChance, Game.itemChance, Game.beerChance) = (100, 100, 0);
        BackMove back = UnityEngine.Object.FindObjectOfType<BackMove>();
        back.speed = 100;
        Transform a = back.transform.Find("A"), b = back.transform.Find("B");
        Run("wait 240");
        Assert.False(beer.activeSelf);
        Assert.Equal(3, Platforms.Count);
        Assert.NotSame(first, Platforms[0]);
        Platform added = Platforms.Last();
        // chainFrom is read at this point, after the scroll, so the comparison uses where that
        // spawn point is now.
        Assert.Equal(chainFrom.position.x, added.transform.position.x, 0.2f);
        float[] slots = Enumerable.Range(0, 6).Select(i => added.transform.Find("ItemPos").GetChild(i).localPosition.x).ToArray();
        float[] used = added.selfAllObstacle.Concat(added.selfAllItem).Select(o => o.transform.localPosition.x).ToArray();
        // The added platform must hold objects on four different local x values, each equal to one
        // of its six ItemPos slots.
        Assert.Equal(4, used.Distinct().Count());
        Assert.All(used, u => Assert.Contains(u, slots));
        Assert.True(a.position.x > b.position.x);
        Assert.Equal(player.transform.position.y + 0.15f, UnityEngine.Object.FindObjectOfType<Boss>().transform.position.y, 0.05f);
    }

    [Fact]
    public void JumpTwiceThenLand()
    {
        Player player = StartGame();
        Run("press W", "wait 5", "release W");
        Assert.Equal(1, Game.jumpNum);
        Assert.True(player.isCanTwiceJump);
        Assert.True(player.transform.position.y > -1.2f);
        Assert.Contains("[audio] play Sound/跳跃", Run("press W", "wait 2", "release W"));
        Assert.Equal(2, Game.jumpNum);
        // 150 waits are enough to land back at y -1.5 after the double jump.
        Run("wait 150");
        Assert.Equal(-1.5f, player.transform.position.y, 0.01f);
        // The on-screen button also jumps, so the count goes from 2 to 3.
        Run("down btn_Jump", "wait 5");
        Assert.Equal(3, Game.jumpNum);
        Assert.True(player.isCanTwiceJump);
        Run("wait 150");
        Assert.False(player.isCanTwiceJump);
    }

    [Fact]
    public void SlidePassesUnderALight()
    {
        Player player = StartGame();
        // Placed 3 ahead at y -3, the same spot where ObstaclesPushThePlayerBackToTheBoss puts a
        // light that pushes the player back when not sliding.
        GameObject light = Place("Obstacle_Light", 3, -3);
        // The slide sound must print once, not on each of the 80 waits that S is held.
        Assert.Single(Run("press S", "wait 80").Split('\n'), line => line == "[audio] play Sound/滑铲");
        Assert.False(player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.True(light.transform.position.x < player.transform.position.x - 1);
        Assert.False(player.isDie);
        Run("release S", "wait");
        Assert.Equal(1, Game.squatNum);
        Assert.True(player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Single(Run("down btn_Squat", "wait 2", "up btn_Squat").Split('\n'), line => line == "[audio] play Sound/滑铲");
        Assert.Equal(2, Game.squatNum);
    }

    [Fact]
    public void BeerAndBreadChangeHealthWithinZeroToTen()
    {
        Player player = StartGame();
        GameObject beer = Place("Item_Beer", 0, -1.5f);
        // Either beer line may play, so the pattern accepts both.
        Assert.Matches("Sound/我超(勇的好不好|会喝的啦)", Run("wait 2"));
        Assert.Equal((4, 1), (player.health, Game.beerNum));
        Assert.False(beer.activeSelf);
        // The health bar shows health out of 10, so health 4 gives a fill of 0.4.
        Assert.Equal(0.4f, Panel<GamePanel>("GamePanel").healthBarValue.fillAmount, 0.001f);
        Run("wait 50");
        Assert.Equal(-3, player.transform.position.x, 0.1f);
        // Starting at 10, bread must not raise health above the top of the range, and starting at
        // 0, beer must not take it below zero. The counters still go up in both cases.
        player.health = 10;
        Place("Item_Bread", 0, -1.5f);
        Assert.Contains("[audio] play Sound/先吃面包", Run("wait 2"));
        Assert.Equal((10, 1), (player.health, Game.breadNum));
        player.health = 0;
        Place("Item_Beer", 0, -1.5f);
        Run("wait 2");
        Assert.Equal((0, 2), (player.health, Game.beerNum));
    }

    [Fact]
    public void ObstaclesPushThePlayerBackToTheBoss()
    {
        foreach (string key in new[] { "Obstacle_Cabinet", "Obstacle_Light" })
        {
            Restart();
            Player player = StartGame();
            Place(key, 2, -3);
            Run("wait 30");
            // The obstacle drives the player from x -2.5 to behind -3.5 within 30 waits.
            Assert.True(player.transform.position.x < -3.5f);
            Run("wait 100");
            Assert.True(player.isDie);
            Assert.NotNull(Panel<GameOverPanel>("GameOverPanel"));
        }
    }

    [Fact]
    public void FallingEndsTheRunOnce()
    {
        StartGame();
        Run("wait 20");
        Game.player.transform.position = new Vector3(-2.5f, -8);
        string printed = Run("wait 20", "show");
        Assert.True(Game.player.isDie);
        Assert.Equal(0, Time.timeScale);
        // The player stays below for 20 waits, yet the ending music and the game over panel each
        // appear once.
        Assert.Single(printed.Split('\n'), line => line.Contains("片尾曲"));
        Assert.Single(printed.Split('\n'), line => line.Contains("GameOverPanel"));
        // The game over texts show the timer and score cut to int.
        Assert.Contains($"txt_Time (0.00, 0.00) text=\"{(int)Game.gameTimer}\"", printed);
        Assert.Contains($"txt_Score (0.00, 0.00) text=\"{(int)Game.gameScore}\"", printed);
    }

    [Fact]
    public void ScoreCountsAndNextLevelSpeedsUp()
    {
        StartGame();
        GameManager game = Game;
        (game.jumpNum, game.squatNum, game.breadNum, game.beerNum) = (1, 1, 1, 1);
        // Sets the level timer close enough to its end that the single wait below reaches the next
        // level. That level step raises beerChance from 82 to 85 and resets the timer to 0.
        game.nextLevelTimer = 29.99f;
        game.beerChance = 82;
        Assert.Contains("[audio] play Sound/让我看看", Run("wait"));
        Assert.Equal(5.5f, MonoSingleton<PlatformManager>.GetInstance().allPlatformSpeed);
        Assert.Equal((10f, 85f, 0f), (game.obstacleChance, game.beerChance, game.nextLevelTimer));
        // The four counters set to 1 add 1 + 2 + 5 + 3 = 11 to the score, on top of gameTimer.
        Assert.Equal(1 + 2 + 5 + 3 + game.gameTimer, game.gameScore, 0.001f);
    }

    [Fact]
    public void HudFollowsTheGame()
    {
        StartGame();
        string shown = Run("wait 100", "show");
        Assert.Contains($"txt_Timer (0.00, 0.00) text=\"{(int)Game.gameTimer}\"", shown);
        Assert.Contains($"txt_Score (0.00, 0.00) text=\"{(int)Game.gameScore}\"", shown);
        Assert.Contains("FPSShow (0.00, 0.00) text=\"帧数:50.00\"", shown);
    }

    [Fact]
    public void GameMusicPlays()
    {
        string printed = Run("click btn_Start", "wait 2");
        // The " (loop)" ending is what AudioSource.Play prints for a looping source.
        Assert.Contains("[audio] play Music/タニウチヒデキ (谷内秀基) - 紧张 (nervous) (loop)", printed);
        Assert.Contains("[audio] play Sound/让我看看", printed);
    }

    [Fact]
    public void PauseResumesRestartsAndLeaves()
    {
        Player player = StartGame();
        // A dead player cannot pause, so the pause panel must stay closed.
        player.isDie = true;
        Run("click btn_Pause", "wait");
        Assert.Null(Panel<PausePanel>("PausePanel"));
        player.isDie = false;
        Run("click btn_Pause", "wait");
        float timer = Game.gameTimer;
        Run("wait 10");
        Assert.Equal((0f, timer), (Time.timeScale, Game.gameTimer));
        Run("click btn_Close", "wait 10");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.gameTimer > timer);
        // A jumpNum of 100 alone would push the score well past 50, so a small score after ReStart
        // shows the counters were reset.
        Game.jumpNum = 100;
        Run("click btn_Pause", "wait", "click btn_ReStart", "wait 2");
        Assert.NotSame(player, Game.player);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.gameTimer < 0.1f && Game.gameScore < 50);
        string printed = Run("click btn_Pause", "wait", "click btn_Back", "wait 2");
        // Matches both a bare "[audio] stop" and one followed by the clip's name.
        Assert.Contains("[audio] stop", printed);
        Assert.NotNull(Panel<MainPanel>("MainPanel"));
        Assert.Null(Panel<GamePanel>("GamePanel"));
    }

    [Fact]
    public void GameOverRestartsOrReturnsToTheMenu()
    {
        StartGame();
        Die();
        Run("click btn_ReStart", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.player.isDie);
        Assert.Null(Panel<GameOverPanel>("GameOverPanel"));
        Die();
        Run("click btn_Back", "wait 2");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Panel<MainPanel>("MainPanel"));
    }

    [Fact]
    public void SavedResultJoinsTheRanking()
    {
        StartGame();
        Run("wait 50");
        Die();
        // Typing a name and closing without btn_Save stores nothing.
        Run("click btn_SaveData", "wait", "type InputField Nobody", "click btn_Close");
        Assert.Empty(SaveManager.GetInstance().Datas);
        Assert.DoesNotContain("SavePanel", Run("show"));
        Run("click btn_SaveData", "wait", "type InputField Tom", "click btn_Save");
        // Built before Restart, because Game no longer returns this run's manager afterwards.
        string row = $"Tom {(int)Game.gameScore} {(int)Game.gameTimer}";
        Restart();
        Run("click btn_Rank", "wait");
        Assert.Equal(new[] { row }, Rows());
    }
}
