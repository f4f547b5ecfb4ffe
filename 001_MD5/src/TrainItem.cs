/// <summary>
/// Holds one trick's training progress; the Value setter clamps input to 0..MaxValue and recomputes
/// Percent as Value / MaxValue.
/// </summary>
public class TrainItem
{
    float _value;
    public TrainItem(TrainType trainType, float maxValue)
    {
        TrainType = trainType;
        Value = 0;
        MaxValue = maxValue;
    }

    public TrainType TrainType { get; private set; }
    public float Value
    {
        get { return _value; }
        set
        {
            // For example, with MaxValue 50, setting 60 stores 50 and Percent 1, while setting -2
            // stores 0.
            if (value < 0)
            {
                _value = 0;
            }
            else if (value > MaxValue)
            {
                _value = MaxValue;
            }
            else
            {
                _value = value;
            }
            Percent = Value / MaxValue;
        }
    }
    public float MaxValue { get; private set; }
    public float Percent { get; private set; }
}
