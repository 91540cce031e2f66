public class userBagStage {
    private int file;

    public int File
    {
        get
        {
            return file;
        }

        set
        {
            file = value;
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
