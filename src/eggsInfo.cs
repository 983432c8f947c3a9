/*
 * Keeps one static EggsInfos configuration per egg kind and turns its two price pairs into
 * eggPrice values, with type 1 for a gem amount and type 0 for a money amount. GetRealPrice asks
 * isOnSale whether TimeCount.dt lies in the egg's time window, then takes the second pair inside
 * that window and the first pair outside it.
 */
using UnityEngine;
using System;
using gnet;
public class eggsInfo
{
    /// <summary>
    /// niudanpanelInit.setPrice reads all ten of these without null checks, so they must be
    /// assigned before it runs.
    /// </summary>
    public static EggsInfos eggAllNor, eggAllAdv, eggTen, eggAccPower, eggAccWheel, eggAccBalance, eggVehBurst, eggVehGhost,eggVehBlade,eggVehFlame;
    public static int nor_prob;
    public static int adv_prob;
    public static int veh_prob;

    public static bool isOnSale(EggsInfos egg)
    {
        DateTime start = new DateTime();
        if (!DateTime.TryParse(egg.time_start, out start))
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
            return false;
        }
        DateTime end = new DateTime();
        if (!DateTime.TryParse(egg.time_end, out end))
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
            return false;
        }
        // Both bounds are inclusive; a bound string that fails to parse shows an error and counts
        // as not on sale.
        if (TimeCount.dt.CompareTo(start) >= 0 && TimeCount.dt.CompareTo(end) <= 0 )
        {
            return true;
        }
        else return false;
    }

    public static eggPrice GetPrice1(EggsInfos egg)
    {
        eggPrice p = new eggPrice();
        // Exactly one amount must be nonzero: gem1 0 and money1 500 gives "500" with type 0, while
        // 10 and 5, or 0 and 0, show an error and return an empty price.
        if (egg.gem1 * egg.money1 == 0 && egg.gem1 + egg.money1 != 0)
        {
            if (egg.gem1 != 0)
            {
                p.price = egg.gem1.ToString();
                p.type = 1;
            }
            else
            {
                p.price = egg.money1.ToString();
                p.type = 0;
            }
        }
        else
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
            p.price = string.Empty;
            p.type = 0;
        }
        return p;
    }

    public static eggPrice GetPrice2(EggsInfos egg)
    {
        eggPrice p = new eggPrice();
        // Only the product is tested here, so gem2 0 and money2 0 yields "0" with type 0 instead
        // of the error branch.
        if (egg.gem2 * egg.money2 == 0)
        {
            if (egg.gem2 != 0)
            {
                p.price = egg.gem2.ToString();
                p.type = 1;
            }
            else
            {
                p.price = egg.money2.ToString();
                p.type = 0;
            }
        }
        else
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
            p.price = string.Empty;
            p.type = 0;
        }
        return p;
    }

    public static eggPrice GetRealPrice(EggsInfos egg)
    {
        eggPrice p = new eggPrice();
        if (eggsInfo.isOnSale(egg))
        {
            if (egg.gem2 != 0)
            {
                p.price = egg.gem2.ToString();
                p.type = 1;
            }
            else
            {
                p.price = egg.money2.ToString();
                p.type = 0;
            }
        }
        else
        {
            if (egg.gem1 != 0)
            {
                p.price = egg.gem1.ToString();
                p.type = 1;
            }
            else
            {
                p.price = egg.money1.ToString();
                p.type = 0;
            }
        }
        return p;
    }
}
