// Stand-in for the AWS Mobile SDK for Unity's CognitoAWSCredentials (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials
    {
        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { }
    }
}
