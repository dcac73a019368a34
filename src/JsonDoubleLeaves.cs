/*
 * Serializable paired-leaf record with corners p1 and p2, an integer opening method and its own
 * bar join type; the screen variant inherits it.
 */
using UnityEngine;
using Assets.Scripts.Comm;

// 子母玻璃扇
[System.Serializable]
public class JsonDoubleLeaves
{
    public Vector2 p1;
    public Vector2 p2;
    public int openMethod;
    public BarJoinType barJoinType;

    public JsonDoubleLeaves(Vector2 _p1, Vector2 _p2, int _openMethod, BarJoinType _barJoinType)
    {
        p1 = _p1;
        p2 = _p2;
        openMethod = _openMethod;
        barJoinType = _barJoinType;
    }
}
