using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The ranking's records, saved as XML under Application.persistentDataPath.
/// </summary>
public class SaveManager : SingletonBase<SaveManager>
{
    public List<RankData> Datas = new List<RankData>();
    private XmlSerializer serializer = new XmlSerializer(typeof(List<RankData>));
    private string FilePath => Path.Combine(Application.persistentDataPath, "RankData.xml");

    public void InitDatas()
    {
        LoadDataToRank();
    }

    public void SavaNewData(string name, int gameTime, int score)
    {
        Datas.Add(new RankData { name = name, gameTime = gameTime, score = score });
        using (FileStream stream = File.Create(FilePath))
        {
            serializer.Serialize(stream, Datas);
        }
    }

    public void LoadDataToRank()
    {
        Datas = new List<RankData>();
        if (File.Exists(FilePath))
        {
            using (FileStream stream = File.OpenRead(FilePath))
            {
                Datas = (List<RankData>)serializer.Deserialize(stream);
            }
        }
        // Highest score first.
        Datas = Datas.OrderByDescending(data => data.score).ToList();
    }

    public void DeleteData()
    {
        Datas.Clear();
        File.Delete(FilePath);
    }
}
