/*
 * Stores a dimension label: two endpoints rounded through VirtualCCHelper.RoundM and a value
 * trimmed to MMAccuracy. InfoGroup holds the labels as a list field, a form JsonUtility can
 * serialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

[System.Serializable]
public class LabelInfo
{
    public Vector3 p0M;
    public Vector3 p1M;
    public float valueMM;

    public LabelInfo(Vector3 p0,Vector3 p1,float value)
    {
        p0M = VirtualCCHelper.RoundM(p0);
        p1M = VirtualCCHelper.RoundM(p1);
        // Formats the value with MMAccuracy and parses it back, so the stored float keeps only the
        // digits that format allows.
        valueMM = float.Parse(value.ToString(VirtualCCHelper.MMAccuracy));
    }
}
[System.Serializable]
public class InfoGroup
{
    [SerializeField]
    public List<LabelInfo> labelInfoList;

    public InfoGroup()
    {
        labelInfoList = new List<LabelInfo>();
    }
}
