// Stand-in for NGraphics: the drawing types NControlView draws with (no renderer draws them here).
using System.Collections.Generic;

namespace NGraphics
{
    public struct Point
    {
        /// <summary>
        /// This stub drops the coordinates, while NGraphics' Point keeps them in X and Y.
        /// </summary>
        public Point(double x, double y) { }
    }

    public struct Size
    {
        public Size(double width, double height) { }
    }

    public struct Rect
    {
        public double X, Y, Width, Height;
        public double Left { get { return X; } }
        public double Top { get { return Y; } }
    }

    public struct Color
    {
        public Color(double r, double g, double b, double a) { }
    }

    public abstract class Brush { }

    public class SolidBrush : Brush
    {
        public SolidBrush(Color color) { }
    }

    public class Pen
    {
        public Pen(Color color, double width) { }
    }

    public abstract class PathOp { }

    public class MoveTo : PathOp
    {
        public MoveTo(Point point) { }
    }

    public class LineTo : PathOp
    {
        public LineTo(Point point) { }
    }

    public class ArcTo : PathOp
    {
        public ArcTo(Size radius, bool largeArc, bool sweepClockwise, Point point) { }
    }

    public interface ICanvas
    {
        void DrawPath(IEnumerable<PathOp> ops, Pen pen = null, Brush brush = null);
    }
}
