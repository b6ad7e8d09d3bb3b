using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Keeps the trackers the services register (PLServiceManager) and passes each purchase on to every
/// revenue tracker.
/// </summary>
public class Analytics : MonoSingleInstance<Analytics>
{
    List<IEventTracking> _TrackingList = new List<IEventTracking>();
    List<IRevenueTracking> _RevenueList = new List<IRevenueTracking>();

    public void AddRevenue(IRevenueTracking tracking)
    {
        _RevenueList.Add(tracking);
    }

    public void AddTracking(IEventTracking tracking)
    {
        _TrackingList.Add(tracking);
    }

    public void trackRevenueEvent(string payKey)
    {
        for (int i = 0; i < _RevenueList.Count; ++i)
            _RevenueList[i].trackRevenueEvent(payKey);
    }
}
