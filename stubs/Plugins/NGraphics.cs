// Stand-in for NGraphics: the drawing types NControlView draws with (no renderer draws them here).
using System.Collections.Generic;

namespace NGraphics
{
    public struct Point
    {
        public double X, Y;
        public Point(double x, double y) { X = x; Y = y; }
    }

    public struct Size
    {
        public double Width, Height;
        public Size(double width, double height) { Width = width; Height = height; }
    }

    public struct Rect
    {
        public double X, Y, Width, Height;
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double Left { get { return X; } }
        public double Top { get { return Y; } }
    }

    public struct Color
    {
        public double R, G, B, A;
        public Color(double r, double g, double b, double a) { R = r; G = g; B = b; A = a; }
    }

    public abstract class Brush { }

    public class SolidBrush : Brush
    {
        public Color Color;
        public SolidBrush(Color color) { Color = color; }
    }

    public class Pen
    {
        public Color Color;
        public double Width;
        public Pen(Color color, double width) { Color = color; Width = width; }
    }

    public abstract class PathOp { }

    public class MoveTo : PathOp
    {
        public Point Point;
        public MoveTo(Point point) { Point = point; }
    }

    public class LineTo : PathOp
    {
        public Point Point;
        public LineTo(Point point) { Point = point; }
    }

    public class ArcTo : PathOp
    {
        public Size Radius;
        public bool LargeArc, SweepClockwise;
        public Point Point;
        public ArcTo(Size radius, bool largeArc, bool sweepClockwise, Point point) { Radius = radius; LargeArc = largeArc; SweepClockwise = sweepClockwise; Point = point; }
    }

    public interface ICanvas
    {
        void DrawPath(IEnumerable<PathOp> ops, Pen pen = null, Brush brush = null);
    }
}
