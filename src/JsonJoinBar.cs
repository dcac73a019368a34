/*
 * Serializable join or corner bar between frames, given by two points, a join type number and an
 * angle, with four lists that name the neighbouring frames on each side by Guid.
 */
using System.Collections.Generic;
using UnityEngine;

// 拼接框或转角框，两侧框体以Guid记录
[System.Serializable]
public class JsonJoinBar
{
    public Vector2 p1;
    public Vector2 p2;
    public int joinType;
    public float angle;
    public List<string> LeftGuidGroup;
    public List<string> RightGuidGroup;
    public List<string> UpGuidGroup;
    public List<string> DownGuidGroup;

    /// <summary>
    /// Only position, type and angle come in as arguments; the four Guid lists start empty and are
    /// filled after construction.
    /// </summary>
    public JsonJoinBar(Vector2 _p1, Vector2 _p2, int _joinType, float _angle)
    {
        p1 = _p1;
        p2 = _p2;
        joinType = _joinType;
        angle = _angle;
        LeftGuidGroup = new List<string>();
        RightGuidGroup = new List<string>();
        UpGuidGroup = new List<string>();
        DownGuidGroup = new List<string>();
    }
}
