/// <summary>
/// A singleton holding the language name used in config file paths.
/// </summary>
public class GameConfig
{
    private static GameConfig instance = new GameConfig();
    public static GameConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public string lang = "Chinese";
}
