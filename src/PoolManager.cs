/*
 * Loads the prefabs for platforms, two obstacle kinds and two item kinds from Resources. It
 * registers one ObjectPool per kind, under the string keys that Platform, Item and Obstacle use to
 * get and return objects. GameManager.Start calls InitPool before gameplay draws from the pools.
 */
using UnityEngine;

public class PoolManager : SingletonBase<PoolManager>
{
    #region 预加载
    private GameObject platformPrefab_1;
    private GameObject Obstacle_Light;
    private GameObject Obstacle_Cabinet;
    private GameObject item_Beer;
    private GameObject item_Bread;
    #endregion

    public void InitPool()
    {
        platformPrefab_1 = Resources.Load<GameObject>("Prefabs/Platform1");
        Obstacle_Light = Resources.Load<GameObject>("Prefabs/Obstacle_灯");
        Obstacle_Cabinet = Resources.Load<GameObject>("Prefabs/Obstacle_柜子");
        item_Bread = Resources.Load<GameObject>("Prefabs/Item_Bread");
        item_Beer = Resources.Load<GameObject>("Prefabs/Item_Beer");
        // Platforms get 5 pre-made instances, obstacles 6 of each kind and items 10 of each; only
        // the platform pool passes false as its last argument.
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Platform1", platformPrefab_1, 5, "Platform1", false);
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Obstacle_Light", Obstacle_Light, 6, "Obstacle_Light");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Obstacle_Cabinet", Obstacle_Cabinet, 6, "Obstacle_Cabinet");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Item_Beer", item_Beer, 10, "Item_Beer");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Item_Bread", item_Bread, 10, "Item_Bread");
    }
}
