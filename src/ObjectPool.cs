using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Idle copies of a prefab by key. Each pool's copies sit under a root object of the scene, so calling
/// InstantiatePool again, as a new scene does, starts that pool afresh.
/// </summary>
public class ObjectPool : MonoSingleton<ObjectPool>
{
    private class Pool
    {
        public GameObject prefab;
        public Transform root;
        public bool canGrow;
        public Stack<GameObject> idle = new Stack<GameObject>();
    }

    private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    public void InstantiatePool(string key, GameObject prefab, int count, string parentName, bool canGrow = true)
    {
        Pool pool = new Pool { prefab = prefab, root = new GameObject(parentName).transform, canGrow = canGrow };
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(prefab, pool.root);
            obj.SetActive(false);
            pool.idle.Push(obj);
        }
        pools[key] = pool;
    }

    /// <summary>
    /// An idle copy, or a new one where the pool may grow, else null; placed, activated and told OnSpawn.
    /// </summary>
    public GameObject GetObjectFormPool(string key, Vector3 position)
    {
        Pool pool = pools[key];
        GameObject obj;
        if (pool.idle.Count > 0)
        {
            obj = pool.idle.Pop();
        }
        else if (pool.canGrow)
        {
            obj = Instantiate(pool.prefab, pool.root);
        }
        else
        {
            return null;
        }
        obj.transform.position = position;
        obj.SetActive(true);
        foreach (IReusable reusable in obj.GetComponents<IReusable>())
        {
            reusable.OnSpawn();
        }
        return obj;
    }

    public void ReturnObjectToPool(string key, GameObject obj)
    {
        foreach (IReusable reusable in obj.GetComponents<IReusable>())
        {
            reusable.OnUnSpawn();
        }
        obj.SetActive(false);
        pools[key].idle.Push(obj);
    }
}
