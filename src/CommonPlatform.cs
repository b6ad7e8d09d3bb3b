/*
 * Contract for a login reported through a callback, a purchase by Id reporting success as a bool,
 * and a UserKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public interface CommonPlatform
{
    void Login(Action callback);
    void Purchase(string Id, Action<bool> callback);
    string UserKey { get; }
}
