/*
 * Holds the four trainable tricks with their caps (Sit 10, LayDown 25, PlayDead 50, GiveFive 100)
 * and lets Pet read and change them by TrainType. Update, fed with frame time, decays every item
 * by 0.3% of its cap once a minute, and the memento methods save and restore the raw values.
 */
using System.Collections.Generic;
using FrozenFramework.Patterns;

public class Train : IOriginator
{
    IDictionary<TrainType, TrainItem> _items = new Dictionary<TrainType, TrainItem>();

	public Train ()
    {
        _items[TrainType.Sit] = new TrainItem(TrainType.Sit, 10);
        _items[TrainType.LayDown] = new TrainItem(TrainType.LayDown, 25);
        _items[TrainType.PlayDead] = new TrainItem(TrainType.PlayDead, 50);
        _items[TrainType.GiveFive] = new TrainItem(TrainType.GiveFive, 100);
	}

    public TrainItem this[TrainType trainType]
    {
        get { return _items[trainType]; }
    }

    float _updateTime = 0;
    /// <summary>
    /// _updateTime starts at 0, so the first call decays at once; for example GiveFive loses 0.3
    /// per minute and Sit 0.03.
    /// </summary>
    public void Update(float dt)
    {
        if (_updateTime > 0)
        {
            _updateTime -= dt;
        }
        if (_updateTime <= 0)
        {
            foreach (var pair in _items)
            {
                var t = pair.Value;
                t.Value -= .003f * t.MaxValue;
            }
            _updateTime = 60;
        }
    }

    #region IOriginator Members
    public void SetMemento(IMemento memento)
    {
        TrainMemento trainMemento = (TrainMemento)memento;
        // Only the types present in the memento are overwritten, and the Value setter clamps each
        // one.
        foreach (var pair in trainMemento.Values)
        {
            _items[pair.Key].Value = pair.Value;
        }
    }

    public IMemento CreateMemento()
    {
        var dic = new Dictionary<TrainType, float>();
        foreach (var pair in _items)
        {
            dic[pair.Key] = pair.Value.Value;
        }
        return new TrainMemento(dic);
    }
    #endregion

}
