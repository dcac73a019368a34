// Stand-in for TorleRo's geometry UnitPoint: a point in double precision.
using UnityEngine;

namespace TorleRo
{
    public struct UnitPoint
    {
        public double X;
        public double Y;

        public UnitPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public UnitPoint(Vector2 pt) : this(pt.x, pt.y)
        {
        }

        public UnitPoint Move(Vector2 offset)
        {
            return new UnitPoint(X + offset.x, Y + offset.y);
        }

        public Vector2 ToVector2()
        {
            return new Vector2((float)X, (float)Y);
        }
    }
}
