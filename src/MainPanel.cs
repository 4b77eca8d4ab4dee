/*
 * Main menu panel that wires the start, settings and ranking buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Start").onClick.AddListener(() =>
        {
            // Starting loads the gameplay scene by name, then hides this menu.
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
            UIManager.GetInstance().HidePanel("MainPanel");
        });
        GetControl<Button>("btn_Setting").onClick.AddListener(() =>
        {
            // Settings and ranking open as extra panels through UIManager while the menu stays
            // loaded.
            UIManager.GetInstance().ShowPanel<SettingPanel>("SettingPanel");
        });
        GetControl<Button>("btn_Rank").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<RankPanel>("RankPanel");
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
    public override void HideMe()
    {
        base.HideMe();
    }

}
