/*
 * Fires bullets from an enemy turret and turns its gun carriage, using the Parameter set chosen by
 * paraIndex. Each frame, Update starts a firing coroutine when none is running, picked by
 * fireType, and turns the carriage, picked by rotateType. The _isShoot flag keeps only one
 * coroutine running: Update clears it, and the coroutine sets it again after intervalTime. Each
 * bullet is taken from ObjectBuffer and gets its damage and sprite from the NPC component on this
 * object.
 */
using UnityEngine;
using System.Collections;

public class BulletFlower : MonoBehaviour
{
    public Parameter[] parameter;
    //0攻击方式  0:单次连续发射 1:发射几次后停顿
    //旋转类型 0:看向目标旋转 1:连续转圈
    public int paraIndex = 0;
    /// <summary>
    /// True means no firing coroutine is running. OnEnable sets it again because Unity stops
    /// coroutines when the object is deactivated, and a stopped coroutine would otherwise leave it
    /// false.
    /// </summary>
    bool _isShoot = true;

    Transform _target;
    GameObject _thisObj;

    void Start()
    {
        _target = PlayerManager.playerTransform;
        _thisObj = gameObject;
    }

    void OnEnable()
    {
        _isShoot = true;
    }

    void Update()
    {
        // A fireType other than 0 or 1 starts no coroutine, so the turret never fires.
        if (parameter[paraIndex].fireType == 0)
        {
            if (_isShoot)
            {
                _isShoot = false;
                StartCoroutine(Shoot1());
            }
        }
        else if (parameter[paraIndex].fireType == 1)
        {
            if (_isShoot)
            {
                _isShoot = false;
                StartCoroutine(Shoot2());
            }
        }

        if (parameter[paraIndex].rotateType == 0)
        {
            GunCarriageRotate1();
        }
        else if (parameter[paraIndex].rotateType == 1)
        {
            GunCarriageRotate2();
        }
    }

    //转向目标
    void GunCarriageRotate1()
    {
        if (_target != null)
        {
            // Only the yaw of this look rotation is used, so the carriage turns flat and does not
            // tilt toward the target.
            Quaternion v3 = Quaternion.LookRotation(_target.position - parameter[paraIndex].gunCarriage.position);
            // Slerp with a factor of deltaTime*2 closes part of the gap each frame, so the
            // carriage eases toward the target rather than snapping.
            parameter[paraIndex].gunCarriage.rotation = Quaternion.Slerp(parameter[paraIndex].gunCarriage.rotation, Quaternion.Euler(0f, v3.eulerAngles.y, 0f), Time.deltaTime * 2f);
        }
    }

    //旋转炮台
    void GunCarriageRotate2()
    {
        // Turns the carriage by gunRotateSpeed degrees per second about its own up axis.
        parameter[paraIndex].gunCarriage.Rotate(Vector3.up * Time.deltaTime * parameter[paraIndex].gunRotateSpeed);
    }

    /// <summary>
    /// One cycle: wait fireTime, fire one bullet from each bulletPos, wait intervalTime, then let
    /// Update start the next cycle.
    /// </summary>
    IEnumerator Shoot1()
    {
        yield return new WaitForSeconds(parameter[paraIndex].fireTime);
        for (int i = 0; i < parameter[paraIndex].bulletPos.Length; i++)
        {
            // Spawning is skipped if the object became inactive during the wait.
            if (_thisObj.active)
            {
                GameObject bulletObj = ObjectBuffer.InstantiateObject(24, parameter[paraIndex].bulletPos[i].position, parameter[paraIndex].bulletPos[i].rotation);
                NPC npc = _thisObj.GetComponent<NPC>();
                bulletObj.GetComponent<Bullet>().setDamage(npc.damage);
                bulletObj.GetComponent<Bullet>().SetMonsterBulletSprite(npc.guanka.id);
            }
        }
        yield return new WaitForSeconds(parameter[paraIndex].intervalTime);
        _isShoot = true;
    }

    IEnumerator Shoot2()
    {
        yield return new WaitForSeconds(parameter[paraIndex].fireTime);
        // Example: with fireTime 1, shootNum 3, singleIntervalTime 0.2 and intervalTime 2, volleys
        // go out at 1.0, 1.2 and 1.4 s, and _isShoot is set again at 3.6 s.
        for (int i = 0; i < parameter[paraIndex].shootNum; i++)
        {
            for (int j = 0; j < parameter[paraIndex].bulletPos.Length; j++)
            {
                if (_thisObj.active)
                {
                    GameObject bulletObj = ObjectBuffer.InstantiateObject(24, parameter[paraIndex].bulletPos[j].position, parameter[paraIndex].bulletPos[j].rotation);
                    NPC npc = _thisObj.GetComponent<NPC>();
                    bulletObj.GetComponent<Bullet>().setDamage(npc.damage);
                    bulletObj.GetComponent<Bullet>().SetMonsterBulletSprite(npc.guanka.id);
                }
            }
            yield return new WaitForSeconds(parameter[paraIndex].singleIntervalTime);
        }
        yield return new WaitForSeconds(parameter[paraIndex].intervalTime);
        _isShoot = true;
    }
}
