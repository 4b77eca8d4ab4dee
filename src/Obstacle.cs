/*
 * A pooled hazard whose type picks the pool key, "Obstacle_Light" or "Obstacle_Cabinet", that it
 * returns itself to; its spawn and unspawn hooks do nothing.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour, IReusable
{
    public ObstacleType type;

    public void OnSpawn()
    {
    }

    public void ReturnSelf()
    {
        switch (type)
        {
            case ObstacleType.Light:
                MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Obstacle_Light", gameObject);
                break;

            case ObstacleType.Cabinet:
                MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Obstacle_Cabinet", gameObject);
                break;
        }
    }

    public void OnUnSpawn()
    {
    }
}
