/*
 * Holds five points of one arc-shaped bar and turns them into the shared "x,y;x,y" text for the
 * renderer.
 */
using UnityEngine;

// 渲染用的弧形梃：圆心、两端点、两内侧点
[System.Serializable]
public class JsonGaldeVexArcBar
{
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;
    public Vector2 p5;

    public JsonGaldeVexArcBar(Vector2 _p1, Vector2 _p2, Vector2 _p3, Vector2 _p4, Vector2 _p5)
    {
        p1 = _p1;
        p2 = _p2;
        p3 = _p3;
        p4 = _p4;
        p5 = _p5;
    }

    /// <summary>
    /// Points are written in field order p1 to p5, and the renderer reads each point by its
    /// position.
    /// </summary>
    public string SolraTroString()
    {
        return ShelterPt.ToSolraTroString(p1, p2, p3, p4, p5);
    }
}
