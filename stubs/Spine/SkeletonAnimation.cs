// Stand-in for the Spine runtime's SkeletonAnimation (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class SkeletonAnimation : SkeletonRenderer
{
    public AnimationState state;
}
