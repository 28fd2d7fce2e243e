/*
 * Collects a code from three buttons that append the digits 1, 2 or 3, and on confirm compares the
 * whole string with seven fixed codes. A match grants currency, refills the player stats, puts
 * items in the bag or advances the game clock, then plays a sound effect. Whatever the outcome,
 * the typed code is cleared, so each attempt starts from an empty string.
 */
using UnityEngine;

public class CheatTool : MonoBehaviour
{
    private const string ADD_MONEY = "311211";
    private const string ADD_BLOOD = "11231";
    private const string ADD_TOOL = "1231";
    private const string ADD_ALL_WEAPON = "3213";
    private const string ADD_PILL = "112233";
    private const string ADD_ALL_DEFENCE = "21213";
    private const string ADD_DAY = "1213";

    /// <summary>
    /// Digits typed so far; reset in Start and after every confirm.
    /// </summary>
    public string password;

	void Start ()
    {
	    password = string.Empty;
	}

    public void PushP1()
    {
        password += "1";
    }

    public void PushP2()
    {
        password += "2";
    }

    public void PushP3()
    {
        password += "3";
    }

    /// <summary>
    /// Codes are compared whole, so a valid code followed by an extra digit matches nothing and is
    /// only cleared.
    /// </summary>
    public void OnClickCheatBtn()
    {
        if (password == ADD_MONEY)
        {
            VoManger.instance.appVo.diamond += 1000;
            VoManger.instance.appVo.coins += 1000;
            Debug.Log("Cheat Add Money");
            SoundManger.instance.PlayFX(SoundManger.FX.FireBoob);
        }
        else if (password == ADD_BLOOD)
        {
            VoManger.instance.playerVo.property.AddBlood(1000);
            VoManger.instance.playerVo.property.AddHungry(1000);
            VoManger.instance.playerVo.property.AddEnergy(1000);
            SoundManger.instance.PlayFX(SoundManger.FX.FireBoob);
        }
        else if (password == ADD_TOOL)
        {
            AddItemToBag("Item1001", 10);
            AddItemToBag("Item1002", 10);
            AddItemToBag("Item1003", 10);
            AddItemToBag("Item1004", 10);
            SoundManger.instance.PlayFX(SoundManger.FX.FireBoob);
        }
        else if (password == ADD_ALL_WEAPON)
        {
            // Loop bounds are inclusive: 19 entries at one each here, then 4 entries at ten and 7
            // at thirty below.
            for (int i = 4001; i <= 4019; i++)
            {
                AddItemToBag("Item" + i, 1);
            }
            for (int i = 3001; i <= 3004; i++)
            {
                AddItemToBag("Item" + i, 10);
            }
            for (int i = 1012; i <= 1018; i++)
            {
                AddItemToBag("Item" + i, 30);
            }
            SoundManger.instance.PlayFX(SoundManger.FX.FireBoob);
        }
        else if (password == ADD_PILL)
        {
            AddItemToBag("Item5006", 10);
            AddItemToBag("Item6003", 10);
            SoundManger.instance.PlayFX(SoundManger.FX.FireBoob);
        }
        else if (password == ADD_ALL_DEFENCE)
        {
            for (int i = 2001; i <= 2022; i++)
            {
                AddItemToBag("Item" + i, 1);
            }
            SoundManger.instance.PlayFX(SoundManger.FX.FireBoob);
        }
        else if (password == ADD_DAY)
        {
            // 24 * 60 * 60 * 5 = 432000 seconds, five days of game time.
            VoManger.instance.gameVo.date.AddSecond(24 * 60 * 60 * 5);
            SoundManger.instance.PlayFX(SoundManger.FX.FireBoob);
        }
        Debug.Log("Cheat clean");
        password = string.Empty;
    }

    /// <summary>
    /// Always appends a new bag entry rather than merging with an existing stack of the same item,
    /// so repeated cheats create separate entries.
    /// </summary>
    private void AddItemToBag(string _metaID, int _num)
    {
        ItemVo itemVo = ItemVo.GetNewOne(_metaID);
        itemVo.num = _num;

        VoManger.instance.playerVo.bagList.Add(itemVo);
    }
}
