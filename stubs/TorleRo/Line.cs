// Stand-in for TorleRo's geometry Line: a line through two points and its unit normal.
using UnityEngine;

namespace TorleRo
{
    public class Line
    {
        public Vector2 Start;
        public Vector2 End;

        public Line(Vector2 start, Vector2 end)
        {
            Start = start;
            End = end;
        }

        // The direction turned a quarter turn to the left: a line drawn left to right has its normal pointing up.
        public Vector2 Normal
        {
            get
            {
                Vector2 dir = (End - Start).normalized;
                return new Vector2(-dir.y, dir.x);
            }
        }
    }
}
