/*
 * Screen leaf type that adds nothing to JsonLeaves, so it serializes the same four fields.
 */
using UnityEngine;
using Assets.Scripts.Comm;

// 纱扇，数据同玻璃门扇
[System.Serializable]
public class JsonScreenLeave : JsonLeaves
{
    public JsonScreenLeave(Vector2 _p1, Vector2 _p2, int _openWay, BarJoinType _barJoinType)
        : base(_p1, _p2, _openWay, _barJoinType)
    {
    }
}
