// Stand-in for the Unity engine's Texture2D (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }
        public bool LoadImage(byte[] data) { throw new System.NotImplementedException("engine stand-in"); }
    }
}
