/*
 * An interface with one method, trackRevenueEvent, which takes a pay key string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public interface IRevenueTracking
{
    void trackRevenueEvent(string PayKey);
}
