// Stand-in for NControl.Abstractions: NControlView without a native renderer (the console taps it with TouchesBegan + TouchesEnded).
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace NControl.Abstractions
{
    public class NControlView : ContentView
    {
        public event EventHandler<IEnumerable<NGraphics.Point>> OnTouchesEnded;

        public virtual void Draw(NGraphics.ICanvas canvas, NGraphics.Rect rect) { }

        // Asks the renderer to redraw; there is none here.
        public void Invalidate() { }

        public virtual bool TouchesBegan(IEnumerable<NGraphics.Point> points) { return false; }
        public virtual bool TouchesCancelled(IEnumerable<NGraphics.Point> points) { return false; }

        public virtual bool TouchesEnded(IEnumerable<NGraphics.Point> points)
        {
            if (OnTouchesEnded != null) OnTouchesEnded(this, points);
            return false;
        }
    }
}
