// Stand-in for Spine-Unity's SkeletonRenderer (outside code): holds a placeholder skeleton whose animations come
// from its view, e.g. "animations": "skill_1:1.2 hit@0.4, skill_2:0.8" (name:seconds, then event@seconds keys).
// Nothing is drawn. SpineCurrentIndex, SetNextShaderIndex and cachedGameObject are this project's additions.
using System;
using System.Collections.Generic;
using System.Globalization;
using Spine;
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    [SerializeField] string animations = "";

    public GameObject cachedGameObject { get { return gameObject; } }

    // The shader the skeleton is drawn with from the next frame on (normal, or grey while petrified).
    public void SetNextShaderIndex(SkeletonRenderer.SpineCurrentIndex index)
    {
        Debug.Log("[Spine] " + name + " shader " + index);
    }

    internal List<SkeletonClip> Clips()
    {
        List<SkeletonClip> clips = new List<SkeletonClip>();
        foreach (string entry in animations.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = entry.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                continue;
            string[] head = parts[0].Split(':');
            SkeletonClip clip = new SkeletonClip();
            clip.name = head[0];
            clip.duration = head.Length > 1 ? float.Parse(head[1], CultureInfo.InvariantCulture) : 0f;
            for (int i = 1; i < parts.Length; i++)
            {
                string[] key = parts[i].Split('@');
                clip.events.Add(new Spine.Event(key[0], float.Parse(key[1], CultureInfo.InvariantCulture)));
            }
            clips.Add(clip);
        }
        return clips;
    }

    public enum SpineCurrentIndex
    {
        Normal,
        Gray,
    }
}
