/*
 * Samples the arc through three points as seven evenly spaced points for serialization. The
 * constructor finds the circle through start, middle and end, chooses the direction from start to
 * end that passes the middle, and steps the angle in sixths. PositiveAngle folds angles into [0,
 * 2π) for these direction tests.
 */
using System;
using UnityEngine;

// 过三点的圆弧上均匀取的七个点，p1为起点，p7为终点
[System.Serializable]
public class JsonKFrameArc
{
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;
    public Vector2 p5;
    public Vector2 p6;
    public Vector2 p7;

    public JsonKFrameArc(Vector2 start, Vector2 middle, Vector2 end)
    {
        Vector2[] pts = new Vector2[7];
        // d is twice the signed area of the triangle formed by the points: it is zero when they
        // are collinear, and it is the common divisor of the circumcentre formula.
        double d = 2.0 * (start.x * (middle.y - end.y) + middle.x * (end.y - start.y) + end.x * (start.y - middle.y));
        if (Math.Abs(d) < 1e-9)
        {
            // 三点共线时取直线上的点
            for (int i = 0; i < 7; i++)
            {
                // i/6 runs from 0 to 1, so p1 is start and p7 is end, and the middle input has no
                // effect on this branch.
                pts[i] = start + (end - start) * (i / 6.0f);
            }
        }
        else
        {
            double s2 = start.x * start.x + start.y * start.y;
            double m2 = middle.x * middle.x + middle.y * middle.y;
            double e2 = end.x * end.x + end.y * end.y;
            double cx = (s2 * (middle.y - end.y) + m2 * (end.y - start.y) + e2 * (start.y - middle.y)) / d;
            double cy = (s2 * (end.x - middle.x) + m2 * (start.x - end.x) + e2 * (middle.x - start.x)) / d;
            double r = Math.Sqrt((start.x - cx) * (start.x - cx) + (start.y - cy) * (start.y - cy));
            double a0 = Math.Atan2(start.y - cy, start.x - cx);
            double sweep = PositiveAngle(Math.Atan2(end.y - cy, end.x - cx) - a0);
            // 逆时针方向经过不了中间点时，按顺时针方向走
            if (PositiveAngle(Math.Atan2(middle.y - cy, middle.x - cx) - a0) > sweep)
            {
                // Example: start (0,0), middle (1,1) and end (2,0) give centre (1,0), a0=π and a
                // counterclockwise sweep of π. The middle lies 3π/2 counterclockwise, so sweep
                // becomes −π and p4 lands at angle π/2, which is (1,1).
                sweep -= 2 * Math.PI;
            }
            for (int i = 0; i < 7; i++)
            {
                double a = a0 + sweep * i / 6.0;
                pts[i] = new Vector2((float)(cx + r * Math.Cos(a)), (float)(cy + r * Math.Sin(a)));
            }
        }
        p1 = pts[0];
        p2 = pts[1];
        p3 = pts[2];
        p4 = pts[3];
        p5 = pts[4];
        p6 = pts[5];
        p7 = pts[6];
    }

    private static double PositiveAngle(double angle)
    {
        // C# % keeps the sign of the dividend, so a negative remainder is moved up by 2π; for
        // example −π/2 becomes 3π/2.
        angle %= 2 * Math.PI;
        return angle < 0 ? angle + 2 * Math.PI : angle;
    }
}
