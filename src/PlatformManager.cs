/*
 * Holds the list of live platforms, plus the shared scroll speed and sorting counter that
 * platforms read. Start places three platforms 25 units apart. After that, each recycled platform
 * calls SpawnPlatform, which places a new one at the spawn point of the last platform in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformManager : MonoSingleton<PlatformManager>
{
    public List<Platform> platformsOnScene = new List<Platform>();
    public float platformMinInterval;
    public float platformMaxInterval;
    public float allPlatformSpeed;
    public int orderlayerIndex;
    // Start is called before the first frame update
    private void Start()
    {
        //初始化生成，左右隔开
        for (int i = 0; i < 3; i++)
        {
            MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("Platform1", transform.position + Vector3.right * 25f * i);
        }
    }

    public void SpawnPlatform()
    {
        Vector3 pos = new Vector3();
        pos.x = platformsOnScene[platformsOnScene.Count - 1].spawnNextPlatformPos.position.x;
        // x comes from the last listed platform's spawn point, and y is random between -3.5 and
        // -1.2.
        pos.y = Random.Range(-3.5f, -1.2f);
        Platform platform = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("Platform1", pos).GetComponent<Platform>();
        Vector2 spawnNext = new Vector2();
        spawnNext.y = platform.spawnNextPlatformPos.localPosition.y;
        // The new platform's own spawn point is moved a random distance between the min and max
        // interval, which sets the gap before the next platform.
        spawnNext.x = Random.Range(platformMinInterval, platformMaxInterval);
        platform.spawnNextPlatformPos.localPosition = spawnNext;
    }

    public void RemovePlatformToList(Platform platform)
    {
        platformsOnScene.Remove(platform);
    }

    public void AddPlatformToList(Platform platform)
    {
        platformsOnScene.Add(platform);
    }
}
