/*
 * Adds no fields, so it serializes the same way; only the type tells it apart from glass leaves.
 */
using UnityEngine;
using Assets.Scripts.Comm;

// 子母纱扇，数据同子母玻璃扇
[System.Serializable]
public class JsonDoubleScreenLeaves : JsonDoubleLeaves
{
    public JsonDoubleScreenLeaves(Vector2 _p1, Vector2 _p2, int _openMethod, BarJoinType _barJoinType)
        : base(_p1, _p2, _openMethod, _barJoinType)
    {
    }
}
