/*
 * Serializable holders for an array of entries, each an integer area with integer x and y
 * coordinates.
 */
using System;

namespace Assets.Scripts.Comm
{
    [Serializable]
    public class DataInfo
    {
        public Data[] info;
    }

    [Serializable]
    public class Data
    {
        public int area;
        public int x;
        public int y;
    }
}
