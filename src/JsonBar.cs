/*
 * Serializable mullion segment from p1 to p2, both set by the constructor.
 */
using UnityEngine;

// 中梃，坐标单位MM
[System.Serializable]
public class JsonBar
{
    public Vector2 p1;
    public Vector2 p2;

    public JsonBar(Vector2 _p1, Vector2 _p2)
    {
        p1 = _p1;
        p2 = _p2;
    }
}
