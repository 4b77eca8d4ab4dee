/*
 * In-game HUD: each frame it rewrites timer and score from GameManager, shows player health as an
 * image fill and opens the pause panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : BasePanel
{
    //数值区
    public Image healthBarValue;  //血条图
    private void Start()
    {
        healthBarValue = transform.Find("HealthBar").Find("healthBar_Value").GetComponent<Image>();
        UpdateUI();
        GetControl<Button>("btn_Pause").onClick.AddListener(() =>
        {
            // Pausing is ignored once the player is dead.
            if(!MonoSingleton<GameManager>.GetInstance().player.isDie)
            {
                UIManager.GetInstance().ShowPanel<PausePanel>("PausePanel");
            }
        });


    }

    public void UpdateUI()
    {
        Debug.Log("更新血条");
        // Health is divided by 10, so a health of 7 fills 0.7 of the bar.
        healthBarValue.fillAmount = MonoSingleton<GameManager>.GetInstance().player.health/10f;
    }

    // Update is called once per frame
    void Update()
    {
        GetControl<Text>("txt_Timer").text = ((int)(MonoSingleton<GameManager>.GetInstance().gameTimer)).ToString();
        GetControl<Text>("txt_Score").text = ((int)(MonoSingleton<GameManager>.GetInstance().gameScore)).ToString();
    }
}
