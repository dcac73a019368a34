using UnityEngine;
using Xunit;

namespace Tests
{
    public class RenderArcTest
    {
        // The arch outline handed to the renderer is seven points on the arc through the frame's
        // two bottom corners and its top middle, in order from the first corner over the top (job 27).
        [Fact]
        public void ArcPointsRunOverTheTopOnTheCircle()
        {
            var arc = new JsonKFrameArc(new Vector2(0, 0), new Vector2(1, 1), new Vector2(2, 0));
            Vector2[] pts = { arc.p1, arc.p2, arc.p3, arc.p4, arc.p5, arc.p6, arc.p7 };
            foreach (Vector2 pt in pts)
            {
                Assert.Equal(1f, Vector2.Distance(pt, new Vector2(1, 0)), 4);
                Assert.True(pt.y >= -1e-5f);
            }
            Assert.Equal(0f, Vector2.Distance(arc.p4, new Vector2(1, 1)), 4);
            for (int i = 1; i < pts.Length; i++)
            {
                Assert.True(pts[i].x > pts[i - 1].x);
            }
        }
    }
}
