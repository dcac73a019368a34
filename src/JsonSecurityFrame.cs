/*
 * Serializable security frame given by two corner points and a count, which the constructor only
 * copies.
 */
using UnityEngine;

// 防盗框，count为竖梃数
[System.Serializable]
public class JsonSecurityFrame
{
    public Vector2 p1;
    public Vector2 p2;
    public int count;

    public JsonSecurityFrame(Vector2 _p1, Vector2 _p2, int _count)
    {
        p1 = _p1;
        p2 = _p2;
        count = _count;
    }
}
