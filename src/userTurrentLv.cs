/*
 * Holds the player's turret level and the two turret state lists that the server returns.
 */
using UnityEngine;

public class userTurrentLv  {


    /// <summary>
    /// Filled by GameAdvertMsg.UpdataState, which splits the server's comma-separated strings into
    /// these arrays.
    /// </summary>
    private string[] firstBuyTurretState;
    private string turrentLv;
    private string[] firstSyntTurretState;

    public string[] FirstBuyTurretState
    {
        get
        {
            return firstBuyTurretState;
        }

        set
        {
            firstBuyTurretState = value;
        }
    }

    public string TurrentLv
    {
        get
        {
            return turrentLv;
        }

        set
        {
            turrentLv = value;
        }
    }

    public string[] FirstSyntTurretState
    {
        get
        {
            return firstSyntTurretState;
        }

        set
        {
            firstSyntTurretState = value;
        }
    }
}
