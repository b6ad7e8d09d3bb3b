// Stand-in for the Spine runtime's SkeletonRenderer (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class SkeletonRenderer : MonoBehaviour
{
    public GameObject cachedGameObject { get; set; }
    public void SetNextShaderIndex(SkeletonRenderer.SpineCurrentIndex index) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }

    public enum SpineCurrentIndex
    {
        Normal,
        Gray,
    }
}
