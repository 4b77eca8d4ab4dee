/*
 * Touch jump button that, on pointer down, sets jump request flags on the GameManager's player.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JumpButton : MonoBehaviour,IPointerDownHandler
{


    public void OnPointerDown(PointerEventData eventData)
    {
        // A normal jump is requested only when either foot is grounded.
        if(MonoSingleton<GameManager>.GetInstance().player.footOnGround1 ||
            MonoSingleton<GameManager>.GetInstance().player.footOnGround2)
        {
            MonoSingleton<GameManager>.GetInstance().player.doJump = true;
        }
        
        // The double-jump check is separate, so one press can set both flags.
        if(MonoSingleton<GameManager>.GetInstance().player.isCanTwiceJump)
        {
            MonoSingleton<GameManager>.GetInstance().player.doTwiceJump = true;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
