/*
 * Serializable fixed glass sash: two corner points, a count, the path text and its bar join type.
 * JsonScreenSashs reuses all of it unchanged.
 */
using UnityEngine;
using Assets.Scripts.Comm;

// 玻璃固定扇，openPath为压线路径
[System.Serializable]
public class JsonGlassSashs
{
    public Vector2 p1;
    public Vector2 p2;
    public int count;
    public string openPath;
    public BarJoinType barJoinType;

    public JsonGlassSashs(Vector2 _p1, Vector2 _p2, int _count, string _openPath, BarJoinType _barJoinType)
    {
        p1 = _p1;
        p2 = _p2;
        count = _count;
        openPath = _openPath;
        barJoinType = _barJoinType;
    }
}
