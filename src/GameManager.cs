/*
 * Runs one game session. Start begins the music, fills the object pools and shows the game panel.
 * Each frame then advances the session clock, raises the difficulty every nextLevelTime seconds
 * and recomputes the score. Other classes add to its jump, squat and item counts and read its
 * chance values when they spawn objects. Player calls GameOver when the run ends.
 */
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
    public Player player;
    public float gameTimer;
    public float nextLevelTimer;
    public float nextLevelTime = 30f;

    // 下个关卡相关
    public int onePlatformObstacleNum;
    public int aPlatformMaxItemNum;
    public float obstacleChance;
    public float itemChance;
    public float beerChance;

    [Header("计分相关")]
    public int jumpNum;
    public int squatNum;
    public int breadNum;
    public int beerNum;
    public int jumpScore;
    public int squatScore;
    public int breadScore;
    public int beerScore;
    public int timerScore;
    public float gameScore;

    public void CountGameScore()
    {
        // The score is a weighted sum of the counters plus seconds survived; for example, 4 jumps
        // at 10 and 12.5 s at timerScore 2 give 40 + 25 = 65.
        gameScore = jumpNum * jumpScore + squatNum * squatScore + breadNum * breadScore + beerNum * beerScore + timerScore * gameTimer;
    }

    // Start is called before the first frame update
    private void Start()
    {
        SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("タニウチヒデキ (谷内秀基) - 紧张 (nervous)");
        SingletonBase<AudioMgr>.GetInstance().PlaySound("让我看看");
        // InitPool registers the pools that platforms, obstacles and items are later drawn from by
        // key.
        SingletonBase<PoolManager>.GetInstance().InitPool();
        SingletonBase<UIManager>.GetInstance().ShowPanel<GamePanel>("GamePanel");
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    private void Update()
    {
        gameTimer += Time.deltaTime;
        nextLevelTimer += Time.deltaTime;

        if (nextLevelTimer >= nextLevelTime)
        {
            NextLevel();
            // Resetting to 0 instead of subtracting nextLevelTime drops any overshoot past the
            // threshold.
            nextLevelTimer = 0;
        }
        CountGameScore();
    }

    public void NextLevel()
    {
        SingletonBase<AudioMgr>.GetInstance().PlaySound("让我看看");
        MonoSingleton<PlatformManager>.GetInstance().allPlatformSpeed+=0.5f;
        // obstacleChance is compared with Random.Range(0, 100), which returns 0 to 99, so from 100
        // upward every obstacle roll succeeds.
        obstacleChance += 10;
        beerChance+= 5;
        // The cap at 85 keeps bread at 15% or more of the items that spawn.
        if (beerChance >= 85)
        {
            beerChance = 85;
        }

    }

    public void SaveRank(string name)
    {
        // Both time and score are truncated to whole numbers before saving.
        SingletonBase<SaveManager>.GetInstance().SavaNewData(name, (int)gameTimer, (int)gameScore);
        SingletonBase<SaveManager>.GetInstance().LoadDataToRank();
    }

    public void GameOver()
    {
        SingletonBase<UIManager>.GetInstance().ShowPanel<GameOverPanel>("GameOverPanel");
        SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("片尾曲");
    }
}
