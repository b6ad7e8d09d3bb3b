/*
 * Holds a pair of sign-in success and failure callbacks.
 */
using UnityEngine;
using System;

namespace Selberix
{
    public class PLService
    {
        public System.Action OnSignInCompleted;
        public System.Action OnSignInFailed;
    }

}
