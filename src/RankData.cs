/// <summary>
/// One saved result of the ranking.
/// </summary>
public class RankData
{
    public string name;
    public int score;
    public int gameTime;
}
