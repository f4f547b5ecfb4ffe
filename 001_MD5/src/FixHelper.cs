/*
 * Refills a bowl or repairs a bed or toy for the object that owns it. It keeps the object's
 * Quantity against FullQuantity. Fix starts a fix when the object is not full, with the fill sound
 * and the fix effect on the object; while IsFixing the object's Update calls FixStep, which raises
 * Quantity by the object's RepairSpeed per second. When full, it pays the object's coin reward at
 * the object and raises the mission event of its FixType.
 */
using System.Collections.Generic;
using UnityEngine;

public class FixHelper
{
    private static readonly IDictionary<FixType, MissionEventType> FixedEvents = new Dictionary<FixType, MissionEventType>
    {
        { FixType.FillFood, MissionEventType.Filled_Food },
        { FixType.FillWater, MissionEventType.Filled_Water },
        { FixType.RepairBed, MissionEventType.Repaired_Bed },
        { FixType.RepairToy, MissionEventType.Repaired_Toy }
    };

    private readonly MonoBehaviour _owner;
    private readonly RewardCoinType _rewardCoinType;
    private readonly ConfigType _configType;

    public FixHelper(MonoBehaviour owner, FixType fixType, RewardCoinType rewardCoinType, ConfigType configType)
    {
        _owner = owner;
        FixType = fixType;
        _rewardCoinType = rewardCoinType;
        _configType = configType;
    }

    public FixType FixType { get; private set; }
    public float FullQuantity { get { return 100f; } }
    public float Quantity { get; set; }
    public bool IsFixing { get; private set; }

    public void Fix()
    {
        if (IsFixing || Quantity >= FullQuantity)
        {
            return;
        }
        IsFixing = true;
        GameLogic.SoundManager.Fill_FX.PlayFX();
        var effect = (GameObject)Object.Instantiate(GamePrefabs.Instance._fixEffectPrefab, _owner.transform.position + new Vector3(0f, 0f, -1f), Quaternion.identity);
        effect.transform.parent = _owner.transform;
    }

    public void FixStep(Vector3 position)
    {
        Quantity = Mathf.Min(FullQuantity, Quantity + Constants.EOConfig[_configType].RepairSpeed * Time.deltaTime);
        if (Quantity < FullQuantity)
        {
            return;
        }
        IsFixing = false;
        GameLogic.Instance.ExplodePaws(position, Constants.RewardCoin[_rewardCoinType]);
        GameLogic.MissionManager.Update(FixedEvents[FixType]);
    }
}
