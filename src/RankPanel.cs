/*
 * Leaderboard panel: on Start it loads a row prefab, adds one row under control_Rank for each
 * saved record and wires the back and clear buttons. Clearing deletes the saved data through
 * SaveManager and destroys the listed rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : BasePanel
{
    Transform control_Rank;
    public GameObject rankGrid;
    // Start is called before the first frame update
    void Start()
    {
        // UpdateRankDatas instantiates this prefab, so it must be loaded first.
        rankGrid = Resources.Load<GameObject>("UI/rankGrid");
        control_Rank = transform.Find("Rank").Find("control_Rank");
        GetControl<Button>("btn_Back").onClick.AddListener(()=> {
            UIManager.GetInstance().HidePanel("RankPanel");
        });
        GetControl<Button>("btn_Clear").onClick.AddListener(() => {
            SaveManager.GetInstance().DeleteData();
            // Destroy takes effect at frame end, so childCount stays fixed while this loop runs.
            for (int i = 0; i < control_Rank.childCount; i++)
            {
                Destroy(control_Rank.GetChild(i).gameObject);
            }
        });
        UpdateRankDatas();
    }
    public void UpdateRankDatas()
    {
        // Each record fills the name, score and gameTime texts of a new row, in list order.
        for (int i = 0; i < SaveManager.GetInstance().Datas.Count; i++)
        {
            GameObject gameObjectTemp;
            gameObjectTemp = GameObject.Instantiate(rankGrid, control_Rank);
            gameObjectTemp.transform.Find("Name").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].name;
            gameObjectTemp.transform.Find("Score").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].score.ToString();
            gameObjectTemp.transform.Find("Time").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].gameTime.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
    }
}
