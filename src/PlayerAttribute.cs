/*
 * Keeps one level and one ratio per gold prop id in a list, at most one entry per id through the
 * setter. Missing ids read as level 0. RefreshAttributes reloads each ratio from GoldPropConfig
 * for the stored level.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家属性：每个金币道具的等级和比例
/// </summary>
public class PlayerAttribute
{
    public List<PropAttribute> attributes = new List<PropAttribute>();

    /// <summary>
    /// A linear search that returns the first entry with the id, or null.
    /// </summary>
    private PropAttribute GetAttribute(int prop_id)
    {
        foreach (PropAttribute attribute in attributes)
        {
            if (attribute.prop_id == prop_id)
            {
                return attribute;
            }
        }
        return null;
    }

    /// <summary>
    /// 没买过的属性是0级
    /// </summary>
    public int getAttributeLevelByPropId(int prop_id)
    {
        PropAttribute attribute = GetAttribute(prop_id);
        return attribute == null ? 0 : attribute.level;
    }

    /// <summary>
    /// Updates the existing entry or appends a new one, so repeated calls never add a duplicate id.
    /// </summary>
    public void setAttributeByPropId(int prop_id, int level, float ratio)
    {
        PropAttribute attribute = GetAttribute(prop_id);
        if (attribute == null)
        {
            attribute = new PropAttribute();
            attribute.prop_id = prop_id;
            attributes.Add(attribute);
        }
        attribute.level = level;
        attribute.ratio = ratio;
    }

    /// <summary>
    /// 按配置刷新每个属性当前等级的比例
    /// </summary>
    public void RefreshAttributes()
    {
        foreach (PropAttribute attribute in attributes)
        {
            PropLevel prop = GoldPropConfig.Instance.GetGoldPropByPropAndLevel(attribute.prop_id, attribute.level);
            if (prop != null)
            {
                // If the config has no row for this prop and level, the old ratio is kept.
                attribute.ratio = prop.ratio;
            }
        }
    }
}
