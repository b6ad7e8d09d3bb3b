using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public abstract class CellBase<T> : Common_Init
{
    public abstract void SetCell(T item);
}
