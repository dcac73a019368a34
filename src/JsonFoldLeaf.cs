/*
 * Serializable folding leaf with corners p1 and p2, separate left and right counts, an integer
 * opening method and a bar join type, all set by the constructor.
 */
using UnityEngine;
using Assets.Scripts.Comm;

// 折叠扇
[System.Serializable]
public class JsonFoldLeaf
{
    public Vector2 p1;
    public Vector2 p2;
    public int leftCount;
    public int rightCount;
    public int openMethod;
    public BarJoinType barJoinType;

    public JsonFoldLeaf(Vector2 _p1, Vector2 _p2, int _leftCount, int _rightCount, int _openMethod, BarJoinType _barJoinType)
    {
        p1 = _p1;
        p2 = _p2;
        leftCount = _leftCount;
        rightCount = _rightCount;
        openMethod = _openMethod;
        barJoinType = _barJoinType;
    }
}
