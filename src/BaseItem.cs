/// <summary>
/// Holds one Description string for an item and nothing else.
/// </summary>
public class BaseItem
{
    public string Description;
}
