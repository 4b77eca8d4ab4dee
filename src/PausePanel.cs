/*
 * Pause menu: showing it sets timeScale to 0, hiding it sets it back to 1, and its buttons resume,
 * return to the main menu or restart the current scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("PausePanel");
        });
        GetControl<Button>("btn_Back").onClick.AddListener(() =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
            UIManager.GetInstance().HidePanel("PausePanel");
            // Only the menu path also hides the HUD and stops all sounds; restart does neither.
            UIManager.GetInstance().HidePanel("GamePanel");
            AudioMgr.GetInstance().StopAllSound();
        });
        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            // Restart reloads the active scene by its build index.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            UIManager.GetInstance().HidePanel("PausePanel");
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        Time.timeScale = 0.0f;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1.0f;
    }
}
