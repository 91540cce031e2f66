/// <summary>
/// Holds the four item counts as ints. The enum values start at 1 and follow the ids updataStage
/// accepts: 1 fire, 2 medicine, 3 shield, 4 accelerate. GetAwardNum returns an instance of this
/// class whose counts are added field by field to the player's counts.
/// </summary>
public class userBagStage {
    /// <summary>
    /// 道具编号：1火力 2药水 3护盾 4加速
    /// </summary>
    public enum ItemID
    {
        文件 = 1,
        药水,
        护盾,
        加速
    }

    private int fire;

    public int Fire
    {
        get
        {
            return fire;
        }

        set
        {
            fire = value;
        }
    }

    private int medicine;

    public int Medicine
    {
        get
        {
            return medicine;
        }

        set
        {
            medicine = value;
        }
    }

    private int shield;

    public int Shield
    {
        get
        {
            return shield;
        }

        set
        {
            shield = value;
        }
    }

    private int accelerate;

    public int Accelerate
    {
        get
        {
            return accelerate;
        }

        set
        {
            accelerate = value;
        }
    }
}
