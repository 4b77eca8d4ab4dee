/*
 * Game-over panel: on Start it fills score and time from GameManager, hides its save sub-panel and
 * wires the back, restart and save buttons. Showing the panel sets timeScale to 0, and hiding it
 * sets timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : BasePanel
{
    Transform savePanel;
    private void Start()
    {
        savePanel = transform.Find("SavePanel");
        // The save sub-panel stays hidden until btn_SaveData shows it.
        savePanel.gameObject.SetActive(false);
        GetControl<Text>("txt_Time").text = Mathf.FloorToInt(MonoSingleton<GameManager>.GetInstance().gameTimer).ToString();
        GetControl<Button>("btn_Back").onClick.AddListener(() =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
            // Leaving for the menu also hides the in-game HUD panel.
            UIManager.GetInstance().HidePanel("GameOverPanel");
            UIManager.GetInstance().HidePanel("GamePanel");
        });
        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            // Restart reloads whichever scene is active, found by its build index.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            UIManager.GetInstance().HidePanel("GameOverPanel");
        });
        GetControl<Button>("btn_SaveData").onClick.AddListener(() =>
        {
            savePanel.gameObject.SetActive(true);
        });
        GetControl<Text>("txt_Score").text = ((int)MonoSingleton<GameManager>.GetInstance().gameScore).ToString();
        GetControl<Text>("txt_Time").text = ((int)MonoSingleton<GameManager>.GetInstance().gameTimer).ToString();
    }
    private void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // A zero timeScale stops scaled-time gameplay while the panel is open.
        Time.timeScale = 0.0f;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1.0f;
    }
}
