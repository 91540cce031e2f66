/// <summary>
/// 玩家拥有的道具：道具id、数量、效果比例
/// </summary>
public class UserProp
{
    public int prop_id;
    public int num;
    public float ratio;
}
