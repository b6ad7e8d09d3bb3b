// Stand-in for the Spine runtime's AnimationState (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public event AnimationState.CompleteDelegate Complete;
        public event AnimationState.EventDelegate Event;
        public string GetAniName(int trackIndex) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public void SetAnimation_AniIndex(int trackIndex, int animationIndex, bool loop) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }

        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
    }
}
