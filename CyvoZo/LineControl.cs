/*
 * Draws one straight line through the middle of its bounds, across for Horizontal and down for
 * Vertical, with LineColor as the pen color and LineWidth as the pen width. The constructor's
 * styles make it paint itself double-buffered, and the composited extended style paints it
 * together with overlapping siblings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CyvoZo
{
    public class LineControl : Control
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                param.ExStyle |= 0x02000000; // WS_EX_COMPOSITED  
                return param;
            }
        }

        public enum LineOrientation
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// These are plain auto-properties that never call Invalidate, so a changed value only
        /// appears at the next repaint, such as after a resize.
        /// </summary>
        public LineOrientation Orientation { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }

        public LineControl()
        {
            // 启用控件的透明背景样式
            SetStyle(ControlStyles.UserPaint, true);                    // 使用自定义的重绘事件，这个也是必须的  
            SetStyle(ControlStyles.ResizeRedraw, true);                 // 控件大小发生变化时，重绘  
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);         // 禁止无效区域的重画  
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);        // 双缓存  
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true); // 控件支持容器无法穿透的事务处理  
            BackColor = SystemColors.Control;
            LineColor = Color.Black;
            LineWidth = 4;
            Orientation = LineOrientation.Horizontal;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Pen pen = new Pen(LineColor, LineWidth))
            {
                if (Orientation == LineOrientation.Horizontal)
                {
                    // A Height of 3 gives y = 1, and the pen is centred on the line, so a 3-pixel
                    // pen covers rows 0 to 2.
                    int y = Height / 2;
                    e.Graphics.DrawLine(pen, 0, y, Width, y);
                }
                else
                {
                    int x = Width / 2;
                    e.Graphics.DrawLine(pen, x, 0, x, Height);
                }
            }
        }
    }
}
