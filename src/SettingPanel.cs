using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Window size per ResolutionType, the tutorial, and closing.
/// </summary>
public class SettingPanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_little").onClick.AddListener(() => SetResolution(ResolutionType.little));
        GetControl<Button>("btn_mid").onClick.AddListener(() => SetResolution(ResolutionType.mid));
        GetControl<Button>("btn_big").onClick.AddListener(() => SetResolution(ResolutionType.big));
        GetControl<Button>("btn_Teach").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<TeachPanel>("TeachPanel");
        });
        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("SettingPanel");
        });
    }

    public void SetResolution(ResolutionType type)
    {
        switch (type)
        {
            case ResolutionType.little:
                Screen.SetResolution(1280, 720, false);
                break;
            case ResolutionType.mid:
                Screen.SetResolution(1600, 900, false);
                break;
            case ResolutionType.big:
                Screen.SetResolution(1920, 1080, false);
                break;
        }
    }
}
