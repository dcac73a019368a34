/*
 * Screen sash type with no fields of its own; the constructor forwards every argument to
 * JsonGlassSashs.
 */
using UnityEngine;
using Assets.Scripts.Comm;

// 纱窗固定扇，数据同玻璃固定扇
[System.Serializable]
public class JsonScreenSashs : JsonGlassSashs
{
    public JsonScreenSashs(Vector2 _p1, Vector2 _p2, int _count, string _openPath, BarJoinType _barJoinType)
        : base(_p1, _p2, _count, _openPath, _barJoinType)
    {
    }
}
