/*
 * The local save: gold, progress, settings, gold-prop attributes and owned props. The Instance
 * setter lets a loaded save replace the whole object. Props are kept in a list searched by id.
 */
using System.Collections.Generic;

/// <summary>
/// 本地存档：GameData 把它序列化成 UserData.xml。
/// </summary>
public class UserData
{
    private static UserData instance = new UserData();
    public static UserData Instance
    {
        get
        {
            return instance;
        }
        // Replacing the instance also drops its settings, attributes and props.
        set
        {
            instance = value;
        }
    }

    public int player_gold_num;
    public int max_passed_level_id;
    public int max_passed_sub_level_id;
    public UserSetting user_setting = new UserSetting();
    public PlayerAttribute player_attribute = new PlayerAttribute();
    public List<UserProp> user_props = new List<UserProp>();

    public void AddGold(int num)
    {
        player_gold_num += num;
    }

    /// <summary>
    /// Returns the first prop with the id, or null.
    /// </summary>
    public UserProp GetUserProp(int prop_id)
    {
        foreach (UserProp prop in user_props)
        {
            if (prop.prop_id == prop_id)
            {
                return prop;
            }
        }
        return null;
    }

    public void AddUserProp(int prop_id, int num, float ratio)
    {
        // The ratio is set only when the prop is first added. For example, AddUserProp(3,2,0.5)
        // then AddUserProp(3,1,0.8) gives num 3 and ratio 0.5.
        UserProp prop = GetUserProp(prop_id);
        if (prop == null)
        {
            prop = new UserProp();
            prop.prop_id = prop_id;
            prop.ratio = ratio;
            user_props.Add(prop);
        }
        prop.num += num;
    }
}
