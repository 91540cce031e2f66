/// <summary>
/// 看视频的用途
/// </summary>
public enum AdType
{
    freebuy,
    getdouble,
    buyturret,
    buyitem
}
