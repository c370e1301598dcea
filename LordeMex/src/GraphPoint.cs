/*
 * Pairs a float coordinate with its own movement and bounds settings; each new point starts with a
 * fresh settings object, though the setter lets callers share one.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace LordeMex
{
    [ComVisible(false)]
    public class GraphPoint
    {
        public GraphPoint(float x, float y)
        {
            Value = new PointF(x, y);
        }

        public GraphPointProperties Properties { get; set; } = new GraphPointProperties();

        public PointF Value { get; set; }
    }

    [ComVisible(false)]
    public class GraphPointProperties
    {
        public Direction MoveDirection { get; set; }       
        public LinkedPoint LinkedXPoint { get; set; }
        public LinkedPoint LinkedYPoint { get; set; }
        /// <summary>
        /// Bounds default to zero, and nothing here checks that Min is at most Max or that Value
        /// lies within them.
        /// </summary>
        public float MinX { get; set; }
        public float MaxX { get; set; }
        public float MinY { get; set; }
        public float MaxY { get; set; }
        public ZPosition ZPosition { get; set; }
    }
}
