using UnityEngine;

public class MainManager : MonoSingleton<MainManager>
{
    public bool isBuyed;//碰巧做的方法（

    /// <summary>
    /// Player.Start reads this as the health a run begins with.
    /// </summary>
    public int startHealth;
    // Start is called before the first frame update
    private void Start()
    {
        SingletonBase<UIManager>.GetInstance().ShowPanel<MainPanel>("MainPanel");
        SingletonBase<SaveManager>.GetInstance().InitDatas();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
