/*
 * Holds the player's blood, energy, hunger and carry weight as current and maximum values in
 * ObscuredInt fields. Add and Sub methods keep a current value between 0 and its maximum, SetMax
 * methods change a maximum and pull the current value down to it, and each change posts the
 * property change notification. Energy changes also add or remove the no-energy buff on the player
 * record held by VoManger.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class PlayerProperty
{
    public enum PROPERTY_TYPE
    {
        BLOOD,
        ENERGY,
        HUNGRY,
    }   

    /// <summary>
    /// Buff that CalculateEnergyBuff keeps in step with currentEnergy reaching zero.
    /// </summary>
    private const string NO_ENERGY_BUFF_ID = "Buff003";

    #region set value
    /// <summary>
    /// There is no current weight field to clamp here; an unchanged value returns early without
    /// notifying.
    /// </summary>
    public void SetMaxWeight(int _value)
    {

        if (_value == maxWeight)
        {
            return;
        }

        maxWeight = _value;
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }

    #region blood
    public void AddBlood(int _addValue)
    {
        // The sign of the argument is dropped, so AddBlood(-50) still adds 50.
        _addValue = Mathf.Abs(_addValue);

        currentBlood = currentBlood + _addValue;
        // Clamps to the maximum: blood 180 of 200 plus 50 gives 230, stored as 200.
        currentBlood = Mathf.Min(maxBlood, currentBlood);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }
    public void SubBlood(int _subValue)
    {
        _subValue = Mathf.Abs(_subValue);

        currentBlood = currentBlood - _subValue;
        // Never goes below zero: 30 minus 50 stores 0.
        currentBlood = Mathf.Max(0, currentBlood);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }
    public void SetMaxBlood(int _value)
    {
        if (_value == maxBlood)
        {
            return;
        }

        maxBlood = _value;
        // A maximum lowered below the current value pulls the current value down to it; a raised
        // maximum leaves the current value as it is.
        currentBlood = Mathf.Min(currentBlood, maxBlood );
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }
    #endregion

    #region hungry
    /// <summary>
    /// Same rules as blood: the sign is ignored and the result is capped at maxHungry.
    /// </summary>
    public void AddHungry(int _addValue)
    {
        _addValue = Mathf.Abs(_addValue);

        currentHungry = currentHungry + _addValue;
        currentHungry = Mathf.Min(maxHungry, currentHungry);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }
    public void SubHungry(int _subValue)
    {
        _subValue = Mathf.Abs(_subValue);

        currentHungry = currentHungry - _subValue;
        currentHungry = Mathf.Max(0, currentHungry);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }
    public void SetMaxHungry(int _value)
    {
        if (_value == maxHungry)
        {
            return;
        }

        maxHungry= _value;
        currentHungry = Mathf.Min(currentHungry, maxHungry);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }
    #endregion

    #region energy
    public void AddEnergy(int _addValue)
    {
        _addValue = Mathf.Abs(_addValue);

        currentEnergy = currentEnergy + _addValue;
        currentEnergy = Mathf.Min(maxEnergy, currentEnergy);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
        // Runs after the clamp, so the buff check sees the final energy value.
        CalculateEnergyBuff();
    }
    public void SubEnergy(int _subValue)
    {
        _subValue = Mathf.Abs(_subValue);

        currentEnergy = currentEnergy - _subValue;
        currentEnergy = Mathf.Max(0, currentEnergy);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
        CalculateEnergyBuff();
    }
    public void SetMaxEnergy(int _value)
    {
        if (_value == maxEnergy)
        {
            return;
        }

        maxEnergy = _value;
        currentEnergy = Mathf.Min(currentEnergy, maxEnergy);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoPropertyChange");
    }

    /// <summary>
    /// Any energy above zero removes every no-energy buff; at zero one is added only if none
    /// exists, so repeated drains don't stack copies.
    /// </summary>
    private void CalculateEnergyBuff()
    {
        if (currentEnergy > 0)
        {
            VoManger.instance.playerVo.RemoveBuffVo(NO_ENERGY_BUFF_ID);
        }
        else if ( !VoManger.instance.playerVo.HasBuff(NO_ENERGY_BUFF_ID))
        {
            var tempEnergyBuff = new Code.Data.Vo.Player.Buff.BuffVo();
            tempEnergyBuff.buffID = NO_ENERGY_BUFF_ID;
            VoManger.instance.playerVo.AddBuffVo(tempEnergyBuff);
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Returns the current value for a property type; a value outside the three enum members throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public ObscuredInt GetCurrentValue(PROPERTY_TYPE _type)
    {
        switch (_type)
        {
            case PROPERTY_TYPE.BLOOD:
                return currentBlood;
            case PROPERTY_TYPE.ENERGY :
                return currentEnergy;
            case PROPERTY_TYPE.HUNGRY:
                return currentHungry;
            default:
                throw new ArgumentOutOfRangeException("_type", _type, null);
        }
    }

    /// <summary>
    /// Same switch as GetCurrentValue, over the maximums.
    /// </summary>
    public ObscuredInt GetMaxValue(PROPERTY_TYPE _type)
    {
        switch (_type)
        {
            case PROPERTY_TYPE.BLOOD:
                return maxBlood;
            case PROPERTY_TYPE.ENERGY:
                return maxEnergy;
            case PROPERTY_TYPE.HUNGRY:
                return maxHungry;
            default:
                throw new ArgumentOutOfRangeException("_type", _type, null);
        }
    }

    /// <summary>
    /// Base maximums, kept apart from the live maximums below; a new game sets both to the same
    /// starting numbers.
    /// </summary>
    public ObscuredInt baseMaxBlood;
    public ObscuredInt baseMaxEnergy;
    public ObscuredInt baseMaxHungry;
    public ObscuredInt baseMaxWeight;

    /// <summary>
    /// ObscuredInt keeps the values obscured in memory while converting implicitly to and from int.
    /// </summary>
    public ObscuredInt currentBlood;
    public ObscuredInt currentEnergy;
    public ObscuredInt currentHungry;

    public ObscuredInt maxBlood;
    public ObscuredInt maxEnergy;
    public ObscuredInt maxHungry;

    public ObscuredInt maxWeight;
}
