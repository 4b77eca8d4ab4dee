using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Name-entry dialog opened from the game-over screen.
/// </summary>
public class SavePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(() =>
        {
            // The typed text goes straight to SaveRank, then the dialog closes either way.
            MonoSingleton<GameManager>.GetInstance().SaveRank(GetControl<InputField>("InputField").text);
            gameObject.SetActive(false);
        });
        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
