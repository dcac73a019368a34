/*
 * Serializable glass door leaf: two corner points, the opening-way number and its bar join type.
 * JsonScreenLeave inherits all four fields.
 */
using UnityEngine;
using Assets.Scripts.Comm;

// 玻璃门扇，openWay为转换后的开启方式编号
[System.Serializable]
public class JsonLeaves
{
    public Vector2 p1;
    public Vector2 p2;
    public int openWay;
    public BarJoinType barJoinType;

    public JsonLeaves(Vector2 _p1, Vector2 _p2, int _openWay, BarJoinType _barJoinType)
    {
        p1 = _p1;
        p2 = _p2;
        openWay = _openWay;
        barJoinType = _barJoinType;
    }
}
