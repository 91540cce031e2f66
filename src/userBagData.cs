/// <summary>
/// Holds the player's bag as one string; callers split it on commas, read each slot as an int level
/// and treat "0" as an empty slot.
/// </summary>
public class userBagData  {
    private string baginfo;

    public string Baginfo
    {
        get
        {
            return baginfo;
        }

        set
        {
            baginfo = value;
        }
    }
}
