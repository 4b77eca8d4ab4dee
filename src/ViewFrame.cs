using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component has no behaviour of its own.
/// </summary>
public class ViewFrame : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
