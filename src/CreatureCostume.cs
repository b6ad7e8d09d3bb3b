/*
 * Two string properties, AtlasName and ThumAtlas, both null until set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CreatureCostume
{
    public string AtlasName { get; set; }
    public string ThumAtlas { get; set; }
}
