/// <summary>
/// 金币升级的属性：道具id、等级、效果比例
/// </summary>
public class PropAttribute
{
    public int prop_id;
    public int level;
    public float ratio;
}
