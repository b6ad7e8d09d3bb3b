// Stand-in for Spine-Unity's SkeletonAnimation (outside code): a skeleton with an AnimationState that its Update
// advances by the game's frame time.
using Spine;
using UnityEngine;

public class SkeletonAnimation : SkeletonRenderer
{
    public AnimationState state;

    void Awake()
    {
        state = new AnimationState(Clips());
    }

    void Update()
    {
        state.Update(Time.deltaTime);
    }
}
