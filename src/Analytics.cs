using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Keeps the trackers the services register (PLServiceManager), each once, and passes each purchase on to every
/// revenue tracker.
/// </summary>
public class Analytics : MonoSingleInstance<Analytics>
{
    HashSet<IEventTracking> _TrackingList = new HashSet<IEventTracking>();
    HashSet<IRevenueTracking> _RevenueList = new HashSet<IRevenueTracking>();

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
        foreach (IRevenueTracking tracking in _RevenueList)
            tracking.trackRevenueEvent(payKey);
    }
}
