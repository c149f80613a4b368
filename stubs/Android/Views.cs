// Stand-in for Android's View, ViewStates, LayoutDirection and RelativeLayout: views keep their settings and are never drawn.
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Gone = 8 }

    public enum LayoutDirection { Rtl = 1 }

    public class View
    {
        private float x;
        private float y;

        public View(Context context)
        {
        }

        public LayoutDirection LayoutDirection { get; set; }
        public ViewStates Visibility { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;

        /// <summary>No layout pass runs here, so a view is never measured.</summary>
        public int Width { get; }

        public void SetX(float x) { this.x = x; }
        public void SetY(float y) { this.y = y; }
        public float GetX() { return x; }
    }
}

namespace Android.Widget
{
    using Android.Views;

    /// <summary>
    /// On Android the game's view, registered in Game.Services, goes in here. On the desktop
    /// MonoGame draws in its own window and registers no View, so AddView receives null; the
    /// layout shows nothing and keeps nothing.
    /// </summary>
    public class RelativeLayout : View
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
        }

        public void AddView(View child, int index)
        {
        }
    }
}
