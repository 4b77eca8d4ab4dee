/*
 * A ground segment that scrolls left at the shared speed, fills itself from the pools on spawn,
 * and recycles itself with its contents once it leaves the screen. Init runs through OnSpawn. It
 * rebuilds the free slot list from the ItemPos children, registers with PlatformManager, then
 * places obstacles before items, so both draw from one shrinking list of slots. Past x = -27 the
 * platform returns its contents and itself to the pools, leaves the manager's list and asks the
 * manager for the next platform.
 */
using System.Collections.Generic;
using UnityEngine;

public class Platform : MonoBehaviour, IReusable
{
    public float moveSpeed;
    public Transform spawnNextPlatformPos;
    public SpriteRenderer spriteRenderer;
    public List<Transform> spawnItemPosList;
    public List<GameObject> selfAllItem;
    public List<GameObject> selfAllObstacle;

    private void Awake()
    {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    public void Init()
    {
        // A pooled platform keeps the list from its last use, where spawning removed slots, so the
        // list is cleared before it is refilled.
        spawnItemPosList.Clear();
        for (int i = 0; i < transform.Find("ItemPos").childCount; i++)
        {
            spawnItemPosList.Add(transform.Find("ItemPos").GetChild(i));
        }
        spawnNextPlatformPos = transform.Find("SpawnPos");
        MonoSingleton<PlatformManager>.GetInstance().AddPlatformToList(this);
        SpawnObstacle();
        SpawnItem();
        // Each newly initialised platform takes the next sorting order, so later platforms draw
        // above earlier ones where they overlap.
        MonoSingleton<PlatformManager>.GetInstance().orderlayerIndex++;
        spriteRenderer.sortingOrder = MonoSingleton<PlatformManager>.GetInstance().orderlayerIndex;
    }

    // Update is called once per frame
    private void Update()
    {
        //不断向左移动
        moveSpeed = MonoSingleton<PlatformManager>.GetInstance().allPlatformSpeed;
        transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);

        //检测边界自己回收
        if (transform.position.x <= -27f)
        {
            // Contents go back to their pools first. Then, once this platform has left the list,
            // SpawnPlatform reads the last platform still listed to place the replacement.
            DestroySelfsItem();
            MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Platform1", gameObject);
            MonoSingleton<PlatformManager>.GetInstance().RemovePlatformToList(this);
            MonoSingleton<PlatformManager>.GetInstance().SpawnPlatform();
        }
    }

    public void SpawnItem()
    {
        int num = MonoSingleton<GameManager>.GetInstance().aPlatformMaxItemNum;
        for (int i = 0; i < num; i++)
        {
            //看概率
            if (Random.Range(0, 100) < MonoSingleton<GameManager>.GetInstance().itemChance)
            {
                Vector3 pos = new Vector3();
                int index = Random.Range(0, spawnItemPosList.Count);
                pos.x = spawnItemPosList[index].localPosition.x;
                // Random.Range with int arguments returns 1 to 4, so items sit at whole-number
                // local heights.
                pos.y = Random.Range(1, 5);
                // Each chosen slot is removed, so no two spawned objects share an x; for example,
                // with 4 slots and 2 obstacles placed, items choose from the remaining 2.
                spawnItemPosList.Remove(spawnItemPosList[index]);

                //随机生成物体
                GameObject itemObj = null;
                // With beerChance at 30, the rolls 0 to 29 give beer and 30 to 99 give bread.
                if (Random.Range(0, 100) < MonoSingleton<GameManager>.GetInstance().beerChance)
                {
                    itemObj = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("Item_Beer", pos);
                }
                else
                {
                    itemObj = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("Item_Bread", pos);
                }
                itemObj.transform.SetParent(gameObject.transform);
                // Setting localPosition again after parenting makes pos count relative to the
                // platform rather than as the world spawn position.
                itemObj.transform.localPosition = pos;
                // father lets the item take itself off selfAllItem when it is eaten.
                itemObj.GetComponent<Item>().father = this;
                selfAllItem.Add(itemObj);
            }
        }
    }

    public void DestroySelfsItem()
    {
        // ReturnSelf picks the pool by type. Clearing both lists afterwards means the platform's
        // next use starts empty.
        for (int i = 0; i < selfAllItem.Count; i++)
        {
            selfAllItem[i].GetComponent<Item>().ReturnSelf();
        }
        selfAllItem.Clear();

        for (int i = 0; i < selfAllObstacle.Count; i++)
        {
            selfAllObstacle[i].GetComponent<Obstacle>().ReturnSelf();
        }
        selfAllObstacle.Clear();
    }

    public void SpawnObstacle()
    {
        int num = MonoSingleton<GameManager>.GetInstance().onePlatformObstacleNum;
        for (int i = 0; i < num; i++)
        {
            //看概率
            if (Random.Range(0, 100) < MonoSingleton<GameManager>.GetInstance().obstacleChance)
            {
                Vector3 pos = new Vector3();
                // 随机位置
                int index = Random.Range(0, spawnItemPosList.Count);
                // Obstacles keep y at 0, the platform's local baseline.
                pos.x = spawnItemPosList[index].localPosition.x;
                spawnItemPosList.Remove(spawnItemPosList[index]);

                // 随机障碍
                GameObject obstacleGame = null;
                // A roll above 50 covers 51 to 99, so lights come up 49% of the time and cabinets
                // 51%.
                if (Random.Range(0, 100) > 50)
                {
                    obstacleGame = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("Obstacle_Light", pos);
                }
                else
                {
                    obstacleGame = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("Obstacle_Cabinet", pos);
                }
                obstacleGame.transform.SetParent(gameObject.transform);
                obstacleGame.transform.localPosition = pos;
                selfAllObstacle.Add(obstacleGame);
            }
        }
    }

    public void OnSpawn()
    {
        Init();
    }

    public void OnUnSpawn()
    {
        return;
    }
}
