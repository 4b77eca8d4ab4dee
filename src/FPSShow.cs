/*
 * Shows a frame rate on a UI text, recomputed about once per second and colored by threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSShow : MonoBehaviour
{
    public Text FPSTex;
    float time, frameCount;
    float fps;

    // Update is called once per frame
    void Update()
    {
        if (time >= 1.0f && frameCount >=1)
        {
            fps = frameCount / time;
            time = 0;
            frameCount = 0;
        }
        // Values of 20 and up are white, above 15 yellow, otherwise red; 30 frames over 1.5 s
        // gives 20, which is white.
        FPSTex.color= fps >= 20 ? Color.white : (fps > 15 ? Color.yellow : Color.red);
        FPSTex.text = "帧数:" + fps.ToString("f2");
        // Unscaled time keeps counting while timeScale is 0.
        time += Time.unscaledDeltaTime; 

        frameCount++;
    }
}
