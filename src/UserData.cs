/// <summary>
/// The player's data: coins, current level, car (a Car key) and map (a SceneData key).
/// </summary>
public class UserData
{
    public int money;
    public int nowlevel;
    public string nowcar;
    public string nowScene;
}
