/// <summary>
/// Declares shared enums for UI layers, obstacles, items and resolutions, plus a spawn/unspawn
/// interface.
/// </summary>
public enum E_UI_Layer
{
    Bot,
    Mid,
    Top,
    System
}
public enum ObstacleType
{
    Light,
    Cabinet,
}
public enum ItemType
{
    Beer,
    Bread,
}
public interface IReusable
{
    void OnSpawn();
    void OnUnSpawn();
}
public enum ResolutionType
{
    little,
    mid,
    big
}
