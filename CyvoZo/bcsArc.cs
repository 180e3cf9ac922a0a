/*
 * ArcControl is a control whose visible shape is cut to a band of arcs. It builds a GraphicsPath
 * from StartAngle, SweepAngle, ArcSize and LineWidth, turns that path into the control's Region,
 * and paints the area in ArcColor. Its property setters only store values; UpdateSizeAndLoc must
 * be called to rebuild the path, apply the Region and move the control to ArcLocation and ArcSize.
 * ResizableArc wraps one ArcControl on a PictureBox and calls that rebuild whenever its Size or
 * Location changes to a new value.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyvoZo
{
    public class ArcControl : Control
    {
        private Color color;
        private float lineWidth;
        private float startAngle;
        private float sweepAngle;
        private Size arcSize;
        private Point arcLocation;
        private Size lastArcSize;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                param.ExStyle |= 0x02000000; // WS_EX_COMPOSITED  
                return param;
            }
        }

        public float StartAngle
        {
            set { startAngle = value; }
            get { return startAngle; }
        }
        public float SweepAngle
        {
            set { sweepAngle = value; }
            get { return sweepAngle; }
        }
        /// <summary>
        /// Also sets BackColor, and the band is filled from BackColor, so the arc takes this color
        /// without a path rebuild.
        /// </summary>
        public Color ArcColor
        {
            set
            {
                color = value;
                BackColor = value;
            }
            get
            {
                return color;
            }
        }

        /// <summary>
        /// Keeps the old value in lastArcSize before replacing it; neither value changes the Region
        /// until UpdateSizeAndLoc runs.
        /// </summary>
        public Size ArcSize
        {
            set
            {

                lastArcSize = arcSize;
                arcSize = value;

               
            }
            get
            {
                return arcSize;

            }
        }

        public Point ArcLocation
        {
            set
            {
                arcLocation = value;
             
            }
            get
            {
                return arcLocation;
            }
        }

        public float LineWidth
        {
            set
            {
                lineWidth = value;
                
            }
            get
            {
                return lineWidth;
            }
        }

        GraphicsPath path = new GraphicsPath();
        public ArcControl()
        {
            SetStyle(ControlStyles.UserPaint, true);                    // 使用自定义的重绘事件，这个也是必须的  
            SetStyle(ControlStyles.ResizeRedraw, true);                 // 控件大小发生变化时，重绘  
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);         // 禁止无效区域的重画  
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);        // 双缓存  
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true); // 控件支持容器无法穿透的事务处理  
            ArcColor = Color.Red;
            BackColor = Color.Red;
            LineWidth = 3;
            StartAngle = 270;
            SweepAngle = 180;
            ArcSize = new Size(100, 100);
            lastArcSize = ArcSize;

            // Each side is at least 2 * LineWidth + 1, so the inner ellipse, inset by LineWidth on
            // every side, keeps a positive size. With LineWidth 3, a 4 by 4 request becomes 7 by 7
            // and the inner ellipse 1 by 1.
            RectangleF rectF = new RectangleF(0, 0, Math.Max(arcSize.Width, 2 * LineWidth + 1), Math.Max(arcSize.Height, 2 * LineWidth + 1));
            // The outer arc spans the full box, and the inner arc, inset by LineWidth and run in
            // the opposite direction, closes the figure into a band LineWidth thick. The two short
            // lines sit at the horizontal middle, at the top and bottom edges.
            path.AddArc(0, 0, rectF.Width, rectF.Height, StartAngle, SweepAngle);
            path.AddLine(rectF.Width/2, 0, rectF.Width / 2, LineWidth);
            path.AddArc(LineWidth, LineWidth, rectF.Width - 2*LineWidth, rectF.Height- LineWidth*2, StartAngle+180, -SweepAngle);
            path.AddLine(rectF.Width / 2, rectF.Height,  rectF.Width / 2, rectF.Height- LineWidth);
            path.CloseFigure();

            using (GraphicsPath tempPath = new GraphicsPath())
            {
                RectangleF rectF2 = new RectangleF(0, 0, Math.Max(arcSize.Width, 2 * LineWidth + 1), Math.Max(arcSize.Height, 2 * LineWidth + 1));
                // The second figure repeats the first with every angle turned by 180 degrees.
                tempPath.AddArc(0, 0, rectF2.Width, rectF2.Height, StartAngle - 180, SweepAngle);
                tempPath.AddLine(rectF2.Width / 2, 0, rectF2.Width / 2, LineWidth);
                tempPath.AddArc(LineWidth, LineWidth, rectF2.Width - 2 * LineWidth, rectF2.Height - LineWidth * 2, StartAngle, -SweepAngle);
                tempPath.AddLine(rectF2.Width / 2, rectF2.Height, rectF2.Width / 2, rectF2.Height - LineWidth);
                tempPath.CloseFigure();



                path.AddPath(tempPath, true);
            }

            // The Region is built here from the constructor's defaults (start 270, sweep 180, 100
            // by 100, width 3). Values given in an object initializer are set after this and only
            // show once UpdateSizeAndLoc runs.
            Region = new Region(path);
        }


        protected override void OnPaint(PaintEventArgs e)  // 触发Paint事件执行的函数  
        {
            base.OnPaint(e);   // 基类的OnPaint(e)操作必须先执行  
            // Drawing goes into a buffer the size of the clip rectangle and is copied to the
            // screen in one Render call.
            using (BufferedGraphics bg = BufferedGraphicsManager.Current.Allocate(e.Graphics, e.ClipRectangle))
            {
                Graphics path = bg.Graphics;
                path.Clear(BackColor);
                using (Pen pen = new Pen(ArcColor, 1))
                {

                    // Draws a 1-pixel outline of the path; the control's Region clips everything
                    // outside the band.
                    path.DrawPath(pen, this.path);
                }
                bg.Render(e.Graphics);
            }
        }

        /// <summary>
        /// Clears the path before refilling it so that figures from the previous size are not kept.
        /// Call this after changing any of the stored arc properties.
        /// </summary>
        public void UpdateSizeAndLoc()
        {

            RectangleF rectF = new RectangleF(0, 0, Math.Max(arcSize.Width, 2 * LineWidth + 1), Math.Max(arcSize.Height, 2 * LineWidth + 1));
            path.Reset();
            path.AddArc(0, 0, rectF.Width, rectF.Height, StartAngle, SweepAngle);
            path.AddLine(rectF.Width / 2, 0, rectF.Width / 2, LineWidth);
            path.AddArc(LineWidth, LineWidth, rectF.Width - 2 * LineWidth, rectF.Height - LineWidth * 2, StartAngle + 180, -SweepAngle);
            path.AddLine(rectF.Width / 2, rectF.Height, rectF.Width / 2, rectF.Height - LineWidth);
            path.CloseFigure();

            using (GraphicsPath tempPath = new GraphicsPath())
            {
                RectangleF rectF2 = new RectangleF(0, 0, Math.Max(arcSize.Width, 2 * LineWidth + 1), Math.Max(arcSize.Height, 2 * LineWidth + 1));
                tempPath.AddArc(0, 0, rectF2.Width, rectF2.Height, StartAngle - 180, SweepAngle);
                tempPath.AddLine(rectF2.Width / 2, 0, rectF2.Width / 2, LineWidth);
                tempPath.AddArc(LineWidth, LineWidth, rectF2.Width - 2 * LineWidth, rectF2.Height - LineWidth * 2, StartAngle, -SweepAngle);
                tempPath.AddLine(rectF2.Width / 2, rectF2.Height, rectF2.Width / 2, rectF2.Height - LineWidth);
                tempPath.CloseFigure();



                path.AddPath(tempPath, true);
            }

            Region = new Region(path);
            // The bounds use the raw ArcSize, even where the path used the enlarged minimum size.
            SetBounds(ArcLocation.X, ArcLocation.Y, ArcSize.Width, ArcSize.Height);
            Invalidate();
        }
    }

    public class ResizableArc
    {
        /// <summary>
        /// StartAngle 90 and sweep 180 here only reach the Region after the first Size or Location
        /// change, through UpdateSizeAndLoc.
        /// </summary>
        ArcControl Arc = new ArcControl { ArcColor = Color.Black, LineWidth = 3, StartAngle = 90, SweepAngle = 180, ArcSize = new Size(200, 200), ArcLocation = new Point(100, 100)};
        public ResizableArc(PictureBox parent)
        {
            parent.Controls.Add(Arc);
        }

        private void UpdateLinePositions()
        {
            Arc.UpdateSizeAndLoc();

        }

        public void bringToFront()
        {
            Arc.BringToFront();
        }

        #region 属性
        public bool LineVisible
        {
            set
            {
                Arc.Visible = value;
            }
            get
            {
                return Arc.Visible;
            }
        }

        public Color ArcColor
        {
            set
            {
                Arc.ArcColor = value;

            }
            get
            {
                return Arc.ArcColor;
            }
        }

        /// <summary>
        /// The value is only stored; the band keeps its old thickness until the next Size or
        /// Location change rebuilds the path.
        /// </summary>
        public float LineWidth
        {
            set
            {
                Arc.LineWidth = value;

            }
            get
            {
                return Arc.LineWidth;
            }
        }
        
        public Size Size
        {
            set
            {
                // An equal size returns early, so no rebuild happens; Location below does the
                // same.
                if (Arc.ArcSize.Equals(value))
                {
                    return;
                }
                Arc.ArcSize = value;
                UpdateLinePositions();

            }
            get
            {
                return Arc.ArcSize;
            }
        }
        public Point Location
        {
            set
            {
                if (Arc.ArcLocation.Equals(value))
                {
                    return;
                }
                Arc.ArcLocation = value;
                UpdateLinePositions();

            }
            get
            {
                return Arc.ArcLocation;
            }
        }
        #endregion
    }
}
