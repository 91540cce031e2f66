/*
 * A bullet's damage value; monster bullets take their sprite name from the level config entry for
 * a given level id.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int damage;

    public void setDamage(int damage)
    {
        this.damage = damage;
    }

    /// <summary>
    /// 怪物子弹用关卡配置的怪物图片
    /// </summary>
    public void SetMonsterBulletSprite(int guankaId)
    {
        Guanka guanka = (Guanka)GuanKaConfig.Instance.GuanKaConfig_list[guankaId];
        GetComponent<UISprite>().spriteName = guanka.MonsterImageName;
    }
}
