/*
 * Plain pair of integer coordinates held in public mutable fields.
 */
using UnityEngine;

public struct Int2
{
    public int X;
    public int Y;
    public Int2(int x, int y)
    {
        X = x;
        Y = y;
    }
}
