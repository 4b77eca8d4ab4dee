/*
 * Keeps this object at the player's height: each frame it eases toward the player's y plus 0.15,
 * while its first child bobs up and down on a sine wave.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public float speed;
    public float range;
    private float timer;
    public Transform child;

    private Vector3 targetPos;
    private bool isFly = true;
    // Start is called before the first frame update
    private void Start()
    {
        child = transform.GetChild(0);
        targetPos = transform.position;
    }

    // Update is called once per frame
    private void Update()
    {
        targetPos.y = MonoSingleton<GameManager>.GetInstance().player.transform.position.y + 0.15f;
        if (isFly)
        {
            timer += Time.deltaTime * speed;
            child.transform.Translate(transform.up * range * Time.deltaTime * Mathf.Sin(timer));
            // A Lerp factor of 3 × deltaTime closes that fraction of the remaining gap each frame,
            // for example 0.05 at 60 fps, so the approach slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, targetPos, 3f * Time.deltaTime);
        }
    }
}
