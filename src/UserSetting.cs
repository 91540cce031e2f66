/// <summary>
/// 音量设置
/// </summary>
public class UserSetting
{
    public float sound_volume = 1;
    public float music_volume = 1;
}
