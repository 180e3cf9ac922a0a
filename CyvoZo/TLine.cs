/*
 * Plain value holding a line's two end points, angle and distance.
 */
using System.Drawing;

namespace CyvoZo
{
    public struct TLine
    {
        public PointF startPt;
        public PointF endPt;
        public float angle;
        public float distance;
    }
}
