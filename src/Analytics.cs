using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Analytics : MonoSingleInstance<Analytics>
{
    public void AddRevenue(IRevenueTracking tracking) { throw new System.NotImplementedException("login and platforms"); }
    public void AddTracking(IEventTracking tracking) { throw new System.NotImplementedException("login and platforms"); }
    public void trackRevenueEvent(string payKey) { throw new System.NotImplementedException("login and platforms"); }
}
