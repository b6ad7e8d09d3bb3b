// Stand-in for NGUI's NGUIText (outside code): the colour code used in label markup ("[RRGGBB]text[-]").
using System;
using UnityEngine;

public static class NGUIText
{
    // Red, green and blue as two upper-case hex digits each, e.g. (1, 0.75, 0) gives "FFBF00".
    public static string EncodeColor24(Color c)
    {
        return Hex(c.r) + Hex(c.g) + Hex(c.b);
    }

    static string Hex(float channel)
    {
        return ((int)Math.Round(Math.Max(0f, Math.Min(1f, channel)) * 255f)).ToString("X2");
    }
}
