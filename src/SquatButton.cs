/*
 * Hold-to-squat touch button: while pressed, the player's DoSquat runs every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SquatButton : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
{
    bool isDown = false;

    // Update is called once per frame
    void Update()
    {
        if(isDown)
        {
            Debug.Log("长按");
            MonoSingleton<GameManager>.GetInstance().player.DoSquat();
        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        Debug.Log("按下");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        Debug.Log("抬起");
        // Release calls EndSquat, but OnPointerExit only clears isDown.
        MonoSingleton<GameManager>.GetInstance().player.EndSquat();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
    }
}
