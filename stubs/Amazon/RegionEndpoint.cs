// Stand-in for the AWS Mobile SDK for Unity's RegionEndpoint (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Amazon
{
    public class RegionEndpoint
    {
        public static readonly RegionEndpoint USEast1;
    }
}
