using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A guardian of the enemy side; its skills (ExcuteGuardianSkills) sit on its children and hit with its
/// Power.
/// </summary>
public class Guardian : MonoBehaviour
{
    public int Power;
}
