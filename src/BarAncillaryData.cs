/*
 * Records which bars adjoin a bar on each of four sides. BarAncillaryGroup is a plain object
 * filled once through its constructor, with queries for a vertical or horizontal neighbour.
 * BarAncillaryData keeps the same four slots on a component.
 */
using Assets.Scripts;
using Assets.Scripts.Comm;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

public class BarAncillaryGroup
{

    public Bar LeftBar;
    public Bar RightBar;

    public Bar UpBar;
    public Bar DownBar;

    public BarAncillaryGroup(Bar _left, Bar _right, Bar _up, Bar _down)
    {
        LeftBar = _left;
        RightBar = _right;
        UpBar = _up;
        DownBar = _down;
    }

    /// <summary>
    /// Either side alone is enough, and with both null there is no vertical neighbour.
    /// </summary>
    internal bool IsVertical()
    {
        if (UpBar != null || DownBar != null) return true;
        return false;
    }

    /// <summary>
    /// Same rule on the left and right slots.
    /// </summary>
    internal bool IsHorizontal()
    {
        if (LeftBar != null || RightBar != null) return true;
        return false;
    }
}

/// <summary>
/// 2维建筑关系数据
/// </summary>
public class BarAncillaryData : MonoBehaviour
{
    public Bar LeftBar;
    public Bar RightBar;

    public Bar TopBar;
    public Bar DownBar;
}
