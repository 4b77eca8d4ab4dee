/*
 * A floating pickup, beer or bread, that bobs on a sine wave from a random phase. When eaten it
 * changes the player's health, adds to the score count, plays a sound and goes back to its pool.
 * isCanBeEat stops a second eat until OnSpawn rearms it, and OnUnSpawn detaches the item from the
 * platform it was parented to.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item : MonoBehaviour, IReusable
{
    public ItemType itemType;
    public Platform father;
    private float timer;
    public float speed;
    public float range;
    private bool isCanBeEat = true;

    private void Awake()
    {
        // Each item gets its own starting phase, so items spawned together bob out of step.
        timer = Random.Range(0, 1f);
    }

    public void BeEat()
    {
        if (isCanBeEat)
        {
            switch (itemType)
            {
                case ItemType.Beer:
                    MonoSingleton<GameManager>.GetInstance().player.ChangeHealth(-1);
                    MonoSingleton<GameManager>.GetInstance().beerNum++;
                    // The values 0 to 99 split evenly here, giving each of the two clips a 50%
                    // chance.
                    if (Random.Range(0, 100) >= 50)
                    {
                        SingletonBase<AudioMgr>.GetInstance().PlaySound("我超勇的好不好");
                    }
                    else
                    {
                        SingletonBase<AudioMgr>.GetInstance().PlaySound("我超会喝的啦");
                    }
                    MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Item_Beer", gameObject);
                    break;

                case ItemType.Bread:
                    MonoSingleton<GameManager>.GetInstance().player.ChangeHealth(1);
                    MonoSingleton<GameManager>.GetInstance().breadNum++;
                    SingletonBase<AudioMgr>.GetInstance().PlaySound("先吃面包");
                    MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Item_Bread", gameObject);
                    break;
            }
            isCanBeEat = false;
            // Taking the item off its platform's list keeps DestroySelfsItem from returning it to
            // the pool a second time.
            father.selfAllItem.Remove(this.gameObject);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        timer += Time.deltaTime * speed;
        transform.Translate(transform.up * range * Time.deltaTime * Mathf.Sin(timer));
    }

    /// <summary>
    /// The platform calls this when it recycles, so the pool key always matches the item type.
    /// </summary>
    public void ReturnSelf()
    {
        switch (itemType)
        {
            case ItemType.Beer:
                MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Item_Beer", gameObject);
                break;

            case ItemType.Bread:
                MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Item_Bread", gameObject);
                break;
        }
    }

    public void OnSpawn()
    {
        isCanBeEat = true;
    }

    public void OnUnSpawn()
    {
        transform.SetParent(null);
    }
}
