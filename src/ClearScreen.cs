using System;
using UnityEngine;

/// <summary>
/// The clear-screen camera state the outline checks before drawing.
/// </summary>
public class ClearScreen
{
    public bool inClear
    {
        get { throw new NotImplementedException("Issue 9"); }
    }
}
