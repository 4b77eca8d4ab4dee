/*
 * Tutorial panel whose close button hides it through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeachPanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("TeachPanel");
        });
    }
}
