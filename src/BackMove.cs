/*
 * Scrolls the two child segments A and B left every frame, and moves each one to the first child
 * of the other once it reaches x = -25, so the pair loops without end.
 */
using UnityEngine;

public class BackMove : MonoBehaviour
{
    public float speed;
    private Transform Atrans;
    private Transform Btrans;

    // Start is called before the first frame update
    private void Start()
    {
        Atrans = transform.Find("A");
        Btrans = transform.Find("B");
    }

    // Update is called once per frame
    private void Update()
    {
        Atrans.Translate(Vector3.left * speed * Time.deltaTime);
        Btrans.Translate(Vector3.left * speed * Time.deltaTime);

        if (Atrans.position.x <= -25f)
        {
            // The other segment's first child is the point this segment jumps back to.
            Atrans.position = Btrans.GetChild(0).transform.position;
        }

        if (Btrans.position.x <= -25f)
        {
            Btrans.position = Atrans.GetChild(0).transform.position;
        }
    }
}
