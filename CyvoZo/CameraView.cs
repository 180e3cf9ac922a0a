using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace CyvoZo
{

    public class CameraView : UserControl
    {

        /// <summary>
        /// Image pixels per scene pixel on each axis, set by calcActualArea; scene2ImgPose
        /// multiplies by them and img2ScenePose divides by them.
        /// </summary>
        private float scaleX = 1f;
        private float scaleY = 1f;
        /// <summary>
        /// Blank margin, in scene pixels, to the left of or above the letterboxed image;
        /// calcActualArea zeroes both and then sets at most one of them.
        /// </summary>
        private int offsetX;
        private int offsetY;
        private int _cameraIdx;
        /// <summary>
        /// Size in pixels of the image being shown; updated by ShowImage and on every timer tick,
        /// and used for letterboxing, clamping and CheckRect.
        /// </summary>
        private int ShowImgWidth;
        private int ShowImgHeight;
        /// <summary>
        /// Drag start and current end in scene coordinates. A left press sets both, mouse moves
        /// update _end, and a wheel zoom with Ctrl held rescales _start.
        /// </summary>
        Point _start;
        Point _end;
        /// <summary>
        /// Last mouse position in this control's coordinates, used for panning and as the zoom
        /// anchor, and in the top layer's coordinates, used for hit tests and circle moves; both
        /// are updated at the end of each mouse move.
        /// </summary>
        Point _mousePosInCameraView;
        Point _mousePosInPictureBox;
        Point _origin;
        /// <summary>
        /// Finished measurement lines, stored in image coordinates by twoPts2Line so that drawALine
        /// places them on the same image spot after zoom and pan.
        /// </summary>
        private List<TLine> drawLinesList = new List<TLine>();
        private List<TDrawString> drawTextList = new List<TDrawString>();
        private List<TDetectRes> drawDetResList = new List<TDetectRes>();
        /// <summary>
        /// _isInDraw spans a left press that starts a drag until the matching release, and
        /// _isInMove spans a middle-button pan. _isInScale is set by a wheel zoom without Ctrl and
        /// makes drawDetRect, drawEvaRect and drawRoiRect do nothing until a left press or a
        /// completed release clears it.
        /// </summary>
        private bool _isInDraw;
        private bool _isInMove;
        private bool _isInScale;
        /// <summary>
        /// Ctrl state as reported by KeyDownOnView and KeyUpOnView; while it is set, left drags
        /// measure lines and right clicks remove the last line.
        /// </summary>
        private bool _isCrtlDown;
        /// <summary>
        /// Mode flags set together by FuncStatusSwitch and read by the mouse handlers and the draw
        /// callbacks.
        /// </summary>
        private bool _isPaintROI;
        private bool _isModifyROI;
        private bool _isPaintDetectRegion;
        private bool _isModifyDetectRegion;
        private bool _isPaintEvaluateRegion;
        private bool _isMouseLocate;
        private bool _isPaintCrossLine;
        /// <summary>
        /// Whether each overlay is shown; the matching Paint...OnDrawLayer method returns at once
        /// while its flag is false.
        /// </summary>
        private bool _isOpenROI;
        private bool _isOpenDetRegion;
        private bool _isOpenEvaRegion;
        /// <summary>
        /// Each region is held as a scene rectangle, which places its outline, and as an ...OnPic
        /// rectangle in image pixels, which callers receive and which StaticDraw converts back
        /// after a zoom or resize.
        /// </summary>
        private RectangleF _rectROI;
        private RectangleF _rectROIOnPic;
        private RectangleF _circleROI;
        private RectangleF _circleROIOnPic;
        private RectangleF _detectRegion;
        private RectangleF _detectRegionOnPic;
        private RectangleF _evaluateRegion;
        private RectangleF _evaluateRegionOnPic;
        /// <summary>
        /// Which ROI shape the next drag makes. It also decides whether StaticDraw restores the
        /// rectangle or the circle ROI, and whether ClearDrawLayer clears the ROI bitmap.
        /// </summary>
        private TPaintShape _paintShape;
        private TFuncStatusCommand _curCommand;
        private int times = 3;
        /// <summary>
        /// Ticks every 10 ms from construction onward; see timerUpdate.
        /// </summary>
        private Timer tmrUpdate = new Timer();
        /// <summary>
        /// Outline shapes for the regions; their Location and Size are set in scene coordinates.
        /// </summary>
        ResizableRectangle detRegionRectangle;
        ResizableRectangle evaRegionRectangle;
        ResizableRectangle roiRectangle;
        ResizableArc roiArc;

        private IContainer components;
        private PictureBox pBShowImage;
        private PictureBox pBDrawDetRegion;
        private ToolStripMenuItem saveImageToolStripMenuItem;
        private PictureBox pBDrawROI;
        private PictureBox pBDrawEvaRegion;


        // 通知相机视频源模型加入信号
        public delegate void signal_AddModel(int camIdx, Rectangle aModelRect);
        /// <summary>
        /// Receives the camera index and the ROI in image pixels: the rectangle on left release, or
        /// the circle's bounding box when circle editing ends.
        /// </summary>
        public signal_AddModel addModelSignal;
        // 设置检测区域信号
        public delegate void signal_GetDetRegion(Rectangle aModelRect);
        /// <summary>
        /// Receives the detection region in image pixels on the left release of a drag in
        /// detection-region drawing or editing mode.
        /// </summary>
        public signal_GetDetRegion getDetRegionSignal;
        // 设置评价区域信号
        public delegate void signal_GetEvaRegion(Rectangle aModelRect);
        /// <summary>
        /// Receives the evaluation region in image pixels on the left release of a drag in
        /// evaluation-region mode.
        /// </summary>
        public signal_GetEvaRegion getEvaRegionSignal;
        // 通知鼠标定位信号
        public delegate void signal_MouseLocate(PointF aPos);
        /// <summary>
        /// Receives the pressed point in image pixels, clamped to the image, on each left press in
        /// mouse-locate mode.
        /// </summary>
        public signal_MouseLocate mouseLocateSignal;
        // 释放文件
        public delegate void signal_DragDrop(string fileName);
        /// <summary>
        /// Receives the first dropped path, unless that path is a directory.
        /// </summary>
        public signal_DragDrop dragDropSignal;
        // 区域重绘执行文字绘制
        public delegate void signal_DrawText(PaintEventArgs e);
        /// <summary>
        /// When set, this delegate draws text on the image box instead of the built-in drawing of
        /// DrawTextList.
        /// </summary>
        public signal_DrawText drawTextSignal;
        // 区域重绘执行检测结果绘制
        public delegate void signal_DrawDetRes(PaintEventArgs e);
        /// <summary>
        /// When set, this delegate draws detection results instead of the built-in drawing of
        /// DrawDetResList.
        /// </summary>
        public signal_DrawDetRes drawDetResSignal;
        // ！当前操作功能状态信号
        public delegate void signal_StatusCmdChanged(TFuncStatusCommand aStatusCommond);
        /// <summary>
        /// Called by FuncStatusSwitch only when the mode actually changes.
        /// </summary>
        public signal_StatusCmdChanged statusCmdChangedSignal;

        /// <summary>
        /// Modes selected through FuncStatusSwitch; the current mode is exposed as CurStatusCommand
        /// and reported through statusCmdChangedSignal.
        /// </summary>
        public enum TFuncStatusCommand
        {
            cmd_None,
            cmd_Magic,
            cmd_Calibrate2,
            cmd_GetROI,
            cmd_ModifyROI,
            cmd_GetDetRegion,
            cmd_ModifyDetRegion,
            cmd_GetEvaRegion,
            cmd_LineMeasure,
            cmd_MouseLocate,    // 鼠标定位操作
        }
        /// <summary>
        /// Shape produced by the ROI drag.
        /// </summary>
        private enum TPaintShape
        {
            rectangle,
            circle
        }

        /// <summary>
        /// Both size arguments set the control size and the assumed image size until ShowImage
        /// supplies a real image. InitializeComponent runs first, so pBShowImage_Paint is already
        /// attached and paints the image before drawLines, drawText and drawDetectRes, which are
        /// added here in that order.
        /// </summary>
        public CameraView(int aSceneWith = 100, int aSceneHeight = 100)
        {
            InitializeComponent();
            // These styles make the control paint itself through an off-screen buffer, and
            // ResizeRedraw repaints it whenever its size changes.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.Width = aSceneWith;
            this.Height = aSceneHeight;
            ShowImgWidth = aSceneWith;
            ShowImgHeight = aSceneHeight;
            // Sets scaleX, scaleY and the offsets from the designer size of pBShowImage, so
            // coordinate conversions work before the first paint.
            calcActualArea();
            this.AllowDrop = true;
            // 定时刷新
            tmrUpdate.Tick += new EventHandler(timerUpdate);
            tmrUpdate.Interval = 10;
            tmrUpdate.Enabled = true;
            // 绘制回调绑定
            pBDrawDetRegion.Paint += new PaintEventHandler(drawDetRect);
            pBDrawEvaRegion.Paint += new PaintEventHandler(drawEvaRect);
            pBDrawROI.Paint += new PaintEventHandler(drawRoiRect);
            pBShowImage.Paint += new PaintEventHandler(drawLines);
            pBShowImage.Paint += new PaintEventHandler(drawText);
            pBShowImage.Paint += new PaintEventHandler(drawDetectRes);
            // 区域框初始化
            detRegionRectangle = new ResizableRectangle(pBShowImage, "检测区域", "")
            {
                Location = new Point(0, 0),
                Size = new Size(200, 200),
                LineColor = Color.LimeGreen,
                LineVisible = false,
                LineWidth = 3
            };
            // Each outline is created on a different layer: the detection region on pBShowImage,
            // the evaluation region on pBDrawDetRegion, and the ROI rectangle and arc on
            // pBDrawEvaRegion. All of them start hidden.
            evaRegionRectangle = new ResizableRectangle(pBDrawDetRegion, "评价区域", "清晰度：")
            {
                Location = new Point(0, 0),
                Size = new Size(200, 200),
                LineColor = Color.Blue,
                LineVisible = false,
                LineWidth = 3
            };
            roiRectangle = new ResizableRectangle(pBDrawEvaRegion, "", "")
            {
                Location = new Point(0, 0),
                Size = new Size(0, 0),
                LineColor = Color.Red,
                LineVisible = false,
                LineWidth = 3
            };
            roiArc = new ResizableArc(pBDrawEvaRegion)
            {
                ArcColor = Color.Red,
                LineWidth = 3f,
                Location = new Point(200, 200),
                Size = new Size(100, 100),
                LineVisible = false
            };
            detRegionRectangle.bringToFront();
            evaRegionRectangle.bringToFront();
            roiRectangle.bringToFront();
            roiArc.bringToFront();
        }

        /// <summary>
        /// Passed as the first argument of addModelSignal.
        /// </summary>
        public int CameraIdx
        {
            get
            {
                return _cameraIdx;
            }
            set
            {
                _cameraIdx = value;
            }
        }
        /// <summary>
        /// Read-only from outside; it changes only through FuncStatusSwitch.
        /// </summary>
        public TFuncStatusCommand CurStatusCommand
        {
            get
            {
                return _curCommand;
            }
        }
        /// <summary>
        /// Read by drawText on each repaint of the image box. The setter stores the caller's list
        /// reference, so later changes to that list show on the next repaint.
        /// </summary>
        public List<TDrawString> DrawTextList
        {
            set
            {
                this.drawTextList = value;
            }
            get
            {
                return this.drawTextList;
            }
        }
        /// <summary>
        /// Read by drawDetectRes on each repaint of the image box; the setter stores the caller's
        /// list reference.
        /// </summary>
        public List<TDetectRes> DrawDetResList
        {
            set
            {
                this.drawDetResList = value;
            }
            get
            {
                return this.drawDetResList;
            }
        }

        /// <summary>
        /// WinForms reads this when the window handle is created; the extra bit is OR-ed in so the
        /// base extended styles are kept.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        #region 坐标变换

        /// <summary>
        /// 图像坐标归一化到缩放后的实际图像上
        /// </summary>
        public PointF img2ScenePose(PointF aImgPos)
        {
            // Divides by the scale and adds the letterbox margin, using the mapping from the last
            // calcActualArea call. Example: a 1000x500 image in a 400x400 box has scale 2.5 and
            // offsetY 100, so image point (500,250) maps to scene point (200,200).
            PointF aActualPos = new PointF(aImgPos.X / scaleX + offsetX, aImgPos.Y / scaleY + offsetY);

            return aActualPos;
        }

        /// <summary>
        /// 实际图像坐标点变换到图像坐标
        /// </summary>
        public PointF scene2ImgPose(PointF aScenePos)
        {
            // Inverse of img2ScenePose. The result is clamped to [0, width-1] and [0, height-1],
            // so points in the margins land on the image edge; with the numbers above, scene
            // (200,50) gives (500,-125), which is clamped to (500,0).
            PointF aImgPos = new PointF((aScenePos.X - offsetX) * scaleX, (aScenePos.Y - offsetY) * scaleY);
            aImgPos.X = Math.Min(aImgPos.X, ShowImgWidth - 1);
            aImgPos.X = Math.Max(aImgPos.X, 0);
            aImgPos.Y = Math.Min(aImgPos.Y, ShowImgHeight - 1);
            aImgPos.Y = Math.Max(aImgPos.Y, 0);
            return aImgPos;
        }

        /// <summary>
        /// Only the top-left corner is clamped; width and height are scaled as given and truncated,
        /// so the result can reach past the image.
        /// </summary>
        public Rectangle scene2ImgPose(Rectangle aSceneRect)
        {
            Rectangle aImgRect = new Rectangle();
            PointF aPos = this.scene2ImgPose(new PointF(aSceneRect.X, aSceneRect.Y));
            aImgRect.X = (int)(aPos.X);
            aImgRect.Y = (int)(aPos.Y);
            aImgRect.Width = (int)(aSceneRect.Width * scaleX);
            aImgRect.Height = (int)(aSceneRect.Height * scaleY);
            return aImgRect;
        }

        /// <summary>
        /// Same conversion as the Rectangle overload, but without truncation.
        /// </summary>
        public RectangleF scene2ImgPose(RectangleF aSceneRect)
        {
            RectangleF aImgRect = new RectangleF();
            PointF aPos = this.scene2ImgPose(new PointF(aSceneRect.X, aSceneRect.Y));
            aImgRect.X = aPos.X;
            aImgRect.Y = aPos.Y;
            aImgRect.Width = (aSceneRect.Width * scaleX);
            aImgRect.Height = (aSceneRect.Height * scaleY);
            return aImgRect;
        }

        /// <summary>
        /// Recomputes the mapping first, unlike the other overloads, so the result reflects the
        /// current picture box size.
        /// </summary>
        public Rectangle img2ScenePose(Rectangle aImgRect)
        {
            calcActualArea();
            Rectangle aSceneRect = new Rectangle();
            PointF aPos = this.img2ScenePose(new PointF(aImgRect.X, aImgRect.Y));
            aSceneRect.X = (int)(aPos.X);
            aSceneRect.Y = (int)(aPos.Y);
            aSceneRect.Width = (int)(aImgRect.Width / scaleX);
            aSceneRect.Height = (int)(aImgRect.Height / scaleY);
            return aSceneRect;
        }

        /// <summary>
        /// Uses the stored mapping without recomputing it, and truncates each field to a whole
        /// number even though the result is a RectangleF.
        /// </summary>
        public RectangleF img2ScenePose(RectangleF aImgRect)
        {
            RectangleF aSceneRect = new RectangleF();
            PointF aPos = this.img2ScenePose(new PointF(aImgRect.X, aImgRect.Y));
            aSceneRect.X = (int)(aPos.X);
            aSceneRect.Y = (int)(aPos.Y);
            aSceneRect.Width = (int)(aImgRect.Width / scaleX);
            aSceneRect.Height = (int)(aImgRect.Height / scaleY);
            return aSceneRect;
        }

        /// <summary>
        /// The image-space regions, truncated to whole pixels for callers.
        /// </summary>
        public Rectangle RectROIOnPic
        {
            get
            {
                return Rectangle.Truncate(_rectROIOnPic);
            }
        }
        public Rectangle CircleROIOnPic
        {
            get
            {
                return Rectangle.Truncate(_circleROIOnPic);
            }
        }
        public Rectangle DetectRegionOnPic
        {
            get
            {
                return Rectangle.Truncate(_detectRegionOnPic);
            }
        }
        public Rectangle EvaluateRegionOnPic
        {
            get
            {
                return Rectangle.Truncate(_evaluateRegionOnPic);
            }
        }
        #endregion 
        #region 控件放缩适应
        /// <summary>
        /// 将图片框初始化为控件大小
        /// </summary>
        public void SetPictureBoxInitPos()
        {
            // Undocks the image box so that wheel zoom and middle-button pan can size and move it
            // freely. The box is then reset to fill the control at (0,0), the zoom state is
            // cleared, and StaticDraw repositions the outlines for the new mapping.
            pBShowImage.Dock = DockStyle.None;
            // 加载图片框保持控件大小适配
            pBShowImage.Width = this.Width;
            pBShowImage.Height = this.Height;
            pBShowImage.Location = new Point(0, 0);
            _isInScale = false;
            StaticDraw();
        }

        /// <summary>
        /// 开启十字线
        /// </summary>
        public void OpenCrossLine()
        {
            // The cross is painted by pBShowImage_Paint; Invalidate requests that repaint.
            _isPaintCrossLine = true;
            pBShowImage.Invalidate();
        }
        /// <summary>
        /// 关闭十字线
        /// </summary>
        public void CloseCrossLine()
        {
            _isPaintCrossLine = false;
            pBShowImage.Invalidate();
        }

        #endregion
        #region 功能选项开关
        /// <summary>
        /// 截取矩形模板 
        /// </summary>
        public void GetRectROI()
        {
            // Starts rectangle ROI mode. The outline stays at zero size until the user drags, the
            // arc is hidden, and the ROI layer gets a fresh bitmap of its current size.
            bcs.appShowMessage("开始截取矩形ROI", 3);
            _isOpenROI = true;
            roiRectangle.LineVisible = _isOpenROI;
            roiRectangle.Size = new Size(0, 0);
            roiArc.LineVisible = false;
            pBDrawROI.Image = new Bitmap(pBDrawROI.Width, pBDrawROI.Height);
            FuncStatusSwitch(TFuncStatusCommand.cmd_GetROI);
            _paintShape = TPaintShape.rectangle;
        }

        /// <summary>
        /// 截取圆环ROI
        /// </summary>
        public void GetCircleROI()
        {
            // Same as GetRectROI but for a circle; releasing the drag moves on to ModifyCircleROI
            // instead of reporting the ROI.
            bcs.appShowMessage("开始截取圆形ROI", 3);
            _isOpenROI = true;
            roiArc.LineVisible = _isOpenROI;
            roiArc.Size = new Size(0, 0);
            roiRectangle.LineVisible = false;
            pBDrawROI.Image = new Bitmap(pBDrawROI.Width, pBDrawROI.Height);
            FuncStatusSwitch(TFuncStatusCommand.cmd_GetROI);
            _paintShape = TPaintShape.circle;
        }
        /// <summary>
        /// 开启修改的ROI
        /// </summary>
        public void ModifyCircleROI()
        {
            // Enters circle editing. On each mouse move, setModifyPaintROIType picks the cursor,
            // and ModifyPaintROIOnDrawLayer moves or resizes the circle according to that cursor;
            // a right click ends editing through CloseCircleROI.
            bcs.appShowMessage("开始调整圆形ROI：鼠标左键圆内可平移，左键圆上可缩放，右键完成!", 3);
            // 开启圆形ROI绘制
            _isOpenROI = true;
            roiRectangle.LineVisible = false;
            roiArc.LineVisible = _isOpenROI;
            _paintShape = TPaintShape.circle;
            FuncStatusSwitch(TFuncStatusCommand.cmd_ModifyROI);
        }
        /// <summary>
        /// 关闭截取的圆形ROI
        /// </summary>
        public void CloseCircleROI()
        {
            // Ends circle editing and hands the circle's bounding box, in image pixels, to
            // addModelSignal.
            bcs.appShowMessage("圆形ROI截取完成", 3);
            // 关闭圆形ROI绘制
            _isOpenROI = false;
            roiRectangle.LineVisible = _isOpenROI;
            roiArc.LineVisible = _isOpenROI;
            // The shape must be switched to rectangle before ClearDrawLayer runs, because
            // ClearDrawLayer leaves the ROI bitmap untouched while the shape is circle.
            _paintShape = TPaintShape.rectangle;
            ClearDrawLayer(this.pBDrawROI);

            if (addModelSignal != null)
            {
                addModelSignal(CameraIdx, Rectangle.Truncate(_circleROIOnPic));
            }

            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
        }

        /// <summary>
        /// 关闭获取ROI区域
        /// </summary>
        public void CloseGetROI()
        {
            // Hides both ROI outlines and leaves every drawing mode; the stored ROI rectangles are
            // kept.
            bcs.appShowMessage("关闭ROI截取", 3);
            _isOpenROI = false;
            roiRectangle.LineVisible = _isOpenROI;
            roiArc.LineVisible = _isOpenROI;
            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
        }

        /// <summary>
        /// 图像评价区域
        /// </summary>
        public void GetEvaluateRegion()
        {
            // Enters evaluation-region drawing. FuncStatusSwitch also hides the outline's labels
            // until the left release.
            bcs.appShowMessage("开始截取图像评价区域", 3);
            FuncStatusSwitch(TFuncStatusCommand.cmd_GetEvaRegion);
            evaRegionRectangle.Size = new Size(0, 0);
        }

        /// <summary>
        /// 开启图像评价区域 
        /// </summary>
        public void OpenEvaluateRegion(Rectangle detectRect)
        {
            // The rectangle is read in scene coordinates: it is converted to image pixels for
            // _evaluateRegionOnPic and drawn as given. An empty rectangle becomes 100x100 at the
            // origin.
            bcs.appShowMessage("打开图像评价区域", 3);
            if (detectRect.IsEmpty)
            {
                detectRect = new Rectangle(0, 0, 100, 100);
            }
            // This flag must be set before painting, because PaintEvaluateRegionOnDrawLayer
            // returns while the region is closed.
            _isOpenEvaRegion = true;
            _evaluateRegionOnPic = scene2ImgPose(detectRect);
            PaintEvaluateRegionOnDrawLayer(detectRect, false);
            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
            evaRegionRectangle.LineVisible = _isOpenEvaRegion;
        }

        /// <summary>
        /// 设置评价区域的评价分数
        /// </summary>
        public void SetEvaluateRegionScore(int score)
        {
            // Negative scores are ignored, as are scores that arrive while the region is being
            // drawn or is closed; in those cases the label keeps its last value.
            if(score < 0)
            {
                return;
            }
            if (_isPaintEvaluateRegion || !_isOpenEvaRegion)
            {
                return;
            }
            evaRegionRectangle.LabelDefinition.Text = "清晰度：" + score.ToString();
        }

        /// <summary>
        /// 关闭图像评价区域
        /// </summary>
        public void CloseEvaluateRegion()
        {
            // Hides the outline and clears the evaluation layer bitmap; _evaluateRegionOnPic is
            // kept.
            bcs.appShowMessage("关闭图像评价区域", 3);
            _isOpenEvaRegion = false;
            evaRegionRectangle.LineVisible = _isOpenEvaRegion;
            ClearDrawLayer(this.pBDrawEvaRegion);
            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
        }
        /// <summary>
        /// 截取检测区域
        /// </summary>
        public void GetDetectRegion()
        {
            // Starts detection-region drawing with the outline collapsed to zero size.
            bcs.appShowMessage("开始截取检测区域", 3);
            FuncStatusSwitch(TFuncStatusCommand.cmd_GetDetRegion);
            detRegionRectangle.Size = new Size(0, 0);
        }
        /// <summary>
        /// 展示检测区域
        /// </summary>
        public void OpenDetectRegion(Rectangle detectRect)
        {
            // The rectangle is taken in scene coordinates, stored in image pixels and drawn as
            // given; an empty rectangle becomes 100x100 at the origin. The open flag is set before
            // painting, because the paint method returns while the region is closed.
            bcs.appShowMessage("打开检测区域", 3);
            if (detectRect.IsEmpty)
            {
                detectRect = new Rectangle(0, 0, 100, 100);
            }
            _isOpenDetRegion = true;
            detRegionRectangle.LineVisible = _isOpenDetRegion;
            _detectRegionOnPic = scene2ImgPose(detectRect);
            PaintDetectRegionOnDrawLayer(detectRect, false);
            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
        }

        /// <summary>
        /// 关闭检测区域
        /// </summary>
        public void CloseDetectRegion()
        {
            bcs.appShowMessage("关闭检测区域", 3);
            _isOpenDetRegion = false;
            detRegionRectangle.LineVisible = _isOpenDetRegion;
            ClearDrawLayer(this.pBDrawDetRegion);
            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
        }
        /// <summary>
        /// 开启修改检测区域
        /// </summary>
        public void ModifyDetectRegion()
        {
            // cmd_ModifyDetRegion sets both _isModifyDetectRegion and _isPaintDetectRegion. The
            // next left drag therefore edits the existing rectangle through its handles instead of
            // drawing a new one.
            bcs.appShowMessage("开始调整检测区域", 3);
            FuncStatusSwitch(TFuncStatusCommand.cmd_ModifyDetRegion);
        }

        /// <summary>
        /// Puts the outline back onto _detectRegion with its normal color and width, and leaves
        /// every mode.
        /// </summary>
        public void CloseModifyDetectRegion()
        {
            bcs.appShowMessage("关闭调整检测区域", 3);
            detRegionRectangle.LineColor = Color.LimeGreen;
            detRegionRectangle.LineWidth = 3;
            detRegionRectangle.Size = new Size(Rectangle.Truncate(_detectRegion).Width, Rectangle.Truncate(_detectRegion).Height);
            detRegionRectangle.Location = Rectangle.Truncate(_detectRegion).Location;
            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
        }
        /// <summary>
        /// 开启鼠标定位模式
        /// </summary>
        public void OpenMouseLocateMode()
        {
            // From now on, left presses report image coordinates through mouseLocateSignal instead
            // of starting a drag.
            bcs.appShowMessage("开启鼠标定位模式", 3);
            pBShowImage.Cursor = Cursors.Cross;
            FuncStatusSwitch(TFuncStatusCommand.cmd_MouseLocate);
        }
        /// <summary>
        /// 关闭鼠标定位模式
        /// </summary>
        public void CloseMouseLocateMode()
        {
            bcs.appShowMessage("关闭鼠标定位模式", 3);
            pBShowImage.Cursor = Cursors.Default;
            FuncStatusSwitch(TFuncStatusCommand.cmd_None);
        }
        #endregion
        #region 功能函数绑定
        /// <summary>
        /// 功能模块操作回调函数
        /// </summary>
        public void SetModelSlotFunc(signal_AddModel aFunc)
        {
            // Each Set...SlotFunc method assigns only while the delegate field is still null, so a
            // second call is ignored; the fields are public, so direct assignment skips this
            // check.
            if (addModelSignal == null)
            {
                addModelSignal = aFunc;
            }
        }
        public void SetDetRegionSlotFunc(signal_GetDetRegion aFunc)
        {
            if (getDetRegionSignal == null)
            {
                getDetRegionSignal = aFunc;
            }
        }
        public void SetEvaRegionSlotFunc(signal_GetEvaRegion aFunc)
        {
            if (getEvaRegionSignal == null)
            {
                getEvaRegionSignal = aFunc;

            }
        }

        public void SetMouseLocateSlotFunc(signal_MouseLocate aFunc)
        {
            if (mouseLocateSignal == null)
            {
                mouseLocateSignal = aFunc;
            }
        }

        public void SetDragDropSlotFunc(signal_DragDrop aFunc)
        {
            if (dragDropSignal == null)
            {
                dragDropSignal = aFunc;
            }
        }

        /// <summary>
        /// 区域重绘执行文字绘制 设置回调函数
        /// </summary>
        public void SetDrawTextSlotFunc(signal_DrawText aFunc)
        {
            if (drawTextSignal == null)
            {
                drawTextSignal = aFunc;
            }
        }
        /// <summary>
        /// 区域重绘执行检测结果绘制 设置回调函数
        /// </summary>
        public void SetDrawDetectResSlotFunc(signal_DrawDetRes aFunc)
        {
            if (drawDetResSignal == null)
            {
                drawDetResSignal = aFunc;
            }
        }

        public void SetStatusCmdChangedSlotFunc(signal_StatusCmdChanged aFunc)
        {
            if (statusCmdChangedSignal == null)
            {
                statusCmdChangedSignal = aFunc;
            }
        }
        #endregion
        /// <summary>
        /// 展示图像到指定的控件
        /// </summary> 
        public void ShowImage(Bitmap aImg)
        {
            // A null image is ignored. The new size feeds calcActualArea, which pBShowImage_Paint
            // runs on each repaint, so the letterbox follows any change of image size.
            if (aImg == null) return;
            pBShowImage.Image = aImg;
            ShowImgWidth = aImg.Width;
            ShowImgHeight = aImg.Height;
        }
        /// <summary>
        /// 重写键空间的按键回调函数
        /// </summary>
        public void KeyDownOnView()
        {
            // Does not check which key was pressed; the caller decides when Ctrl counts as held.
            _isCrtlDown = true;
        }

        /// <summary>
        /// 重写键空间的弹起回调函数
        /// </summary>
        public void KeyUpOnView()
        {
            _isCrtlDown = false;
        }


        private ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// Replaces the menu shown on a right click; InitializeComponent creates the default menu
        /// with the save item.
        /// </summary>
        public void SetMenuStrip(ContextMenuStrip aContextMenuStrip)
        {
            contextMenuStrip = aContextMenuStrip;
        }

        #region 事件回调
        /// <summary>
        /// Nests the layers inside one another (image box, then detection, evaluation and ROI
        /// layers) with transparent backgrounds, so each upper box shows the boxes below it.
        /// Because each layer is docked to fill its parent, all of them share pBShowImage's
        /// coordinates, and mouse input lands on pBDrawROI, the top box.
        /// </summary>
        private void CameraViewLoadEvent(System.Object sender, System.EventArgs e)
        {
            // 创建缓存图片框初始化
            pBDrawDetRegion.BackColor = Color.Transparent;
            pBDrawDetRegion.Parent = pBShowImage;
            pBDrawEvaRegion.BackColor = Color.Transparent;
            pBDrawEvaRegion.Parent = pBDrawDetRegion;
            pBDrawROI.BackColor = Color.Transparent;
            pBDrawROI.Parent = pBDrawEvaRegion;
            SetPictureBoxInitPos();
        }

        /// <summary>
        /// Refits the image box to the new control size. When the control is narrower or shorter
        /// than 2 pixels, the method stops after the refit; otherwise it records the centre,
        /// repositions the outlines and drops any detection-region edit.
        /// </summary>
        private void CameraViewSizeChangeEvent(System.Object sender, System.EventArgs e)
        {
            SetPictureBoxInitPos();
            if (this.Width < 2 || this.Height < 2)
            {
                return;
            }
            else
            {
                _origin = new Point(this.Width / 2, this.Height / 2);
            }
            StaticDraw();
            _isModifyDetectRegion = false;
        }

        /// <summary>
        /// Zooms the image box by a factor of 1.2 per wheel event while keeping the image point
        /// under the mouse fixed. Example: a box at x=0 that is 400 wide, with the mouse at x=100,
        /// gives a relative position of 0.25. Zooming in makes the box 480 wide and moves it to 100
        /// - 0.25*480 = -20, so the same pixel stays under the mouse.
        /// </summary>
        private void MouseWheelOnAllViewEvent(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Delta != 0)
            {
                // 获取PictureBox当前的位置
                double pictureBoxX = pBShowImage.Location.X;
                double pictureBoxY = pBShowImage.Location.Y;
                // 获取鼠标相对于PictureBox的位置
                double mouseXRelativeToPictureBox = (_mousePosInCameraView.X - pictureBoxX) / pBShowImage.Width;
                double mouseYRelativeToPictureBox = (_mousePosInCameraView.Y - pictureBoxY) / pBShowImage.Height;
                // 放大或缩小的因子
                double zoomFactor = 1.2;
                int lastPicWidth = pBShowImage.Width;
                int lastPicHeight = pBShowImage.Height;
                // Zooming in stops once either side of the box reaches ten times the control size.
                if (e.Delta > 0)
                {
                    // 放大Picture Box
                    if (pBShowImage.Height >= this.Height * 10 || pBShowImage.Width >= this.Width * 10)
                    {
                        return;
                    }
                    pBShowImage.Width = (int)(lastPicWidth * zoomFactor);
                    pBShowImage.Height = (int)(lastPicHeight * zoomFactor);

                    // 获取新的PictureBox位置
                    double newPictureBoxX = _mousePosInCameraView.X - mouseXRelativeToPictureBox * pBShowImage.Width;
                    double newPictureBoxY = _mousePosInCameraView.Y - mouseYRelativeToPictureBox * pBShowImage.Height;

                    // 更新PictureBox的位置
                    pBShowImage.Location = new Point((int)newPictureBoxX, (int)newPictureBoxY);
                    // With Ctrl held, the start of the measurement being drawn is scaled along
                    // with the image and the end jumps to the wheel position. Without Ctrl,
                    // _isInScale blocks the region draw callbacks until the next left press.
                    if (_isCrtlDown == true)
                    {
                        Point PicStart = new Point((int)(_start.X * zoomFactor), (int)(_start.Y * zoomFactor));
                        _start = PicStart;
                        _end = e.Location;
                    }
                    else
                    {
                        _isInScale = true;
                    }

                }
                else
                {
                    // Zooming out snaps back to the fitted view once either side of the box is no
                    // larger than the control, or either side is at most 50 pixels.
                    if (pBShowImage.Height <= this.Height || pBShowImage.Width <= this.Width || pBShowImage.Height <= 50 || pBShowImage.Width <= 50)
                    {
                        SetPictureBoxInitPos();
                        return;
                    }
                    else
                    {
                        // 缩小Picture Box
                        pBShowImage.Width = (int)(lastPicWidth / zoomFactor);
                        pBShowImage.Height = (int)(lastPicHeight / zoomFactor);

                        // 获取新的PictureBox位置
                        double newPictureBoxX = _mousePosInCameraView.X - mouseXRelativeToPictureBox * pBShowImage.Width;
                        double newPictureBoxY = _mousePosInCameraView.Y - mouseYRelativeToPictureBox * pBShowImage.Height;

                        // 更新PictureBox的位置
                        pBShowImage.Location = new Point((int)newPictureBoxX, (int)newPictureBoxY);
                    }
                    if (_isCrtlDown == true)
                    {
                        Point PicStart = new Point((int)(_start.X / zoomFactor), (int)(_start.Y / zoomFactor));
                        _start = PicStart;
                        _end = e.Location;
                    }
                    else
                    {
                        _isInScale = true;
                    }
                }
                // Repositions the outlines from their image-space rectangles for the new box size.
                StaticDraw();
            }
        }
        /// <summary>
        /// 鼠标滚轮缩放重绘
        /// </summary>
        void StaticDraw()
        {
            // Recomputes the mapping first, then converts each stored image-space region to scene
            // coordinates; passing true keeps the existing layer bitmaps. The paint methods skip
            // any region that is closed.
            calcActualArea();
            this.PaintDetectRegionOnDrawLayer(this.img2ScenePose(this._detectRegionOnPic), true);
            this.PaintEvaluateRegionOnDrawLayer(this.img2ScenePose(this._evaluateRegionOnPic), true);
            if (this._paintShape == TPaintShape.rectangle)
                this.PaintROIOnDrawLayer(this.img2ScenePose(this._rectROIOnPic), true);
            else
                this.PaintROIOnDrawLayer(this.img2ScenePose(this._circleROIOnPic), true);
        }

        private void MouseDownOnPictureBoxDrawEvent(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // A press outside locate mode resets any editing cursor; checkMouseType sets it again
            // on the next move.
            if (!_isMouseLocate)
                pBShowImage.Cursor = Cursors.Default;

            // A middle press starts a pan; the move handler shifts the image box while the button
            // is held.
            if (e.Button == MouseButtons.Middle)
            {
                pBShowImage.Cursor = Cursors.SizeAll;
                _isInMove = true;
                return;
            }

            // A left press either reports a located point or starts a drag. Starting a drag also
            // clears _isInScale, so the region callbacks run again.
            if (e.Button == MouseButtons.Left)
            {
                // 鼠标定位用于刚体变换像素计算
                if (this._isMouseLocate && this.mouseLocateSignal != null)
                    this.mouseLocateSignal(this.scene2ImgPose(e.Location));
                else
                {
                    _start = e.Location;
                    _end = _start;
                    _isInDraw = true;
                    _isInScale = false;
                }
                return;
            }

            // A right press with Ctrl removes the last finished measurement. During circle editing
            // it finishes the circle; otherwise it opens contextMenuStrip at the cursor.
            if (e.Button == MouseButtons.Right)
            {
                if (_isCrtlDown == true)
                {
                    if (this.drawLinesList.Count > 0)
                        drawLinesList.RemoveAt(drawLinesList.Count - 1);
                    return;
                }
                else
                {
                    if (_isModifyROI && _paintShape == TPaintShape.circle)
                    {
                        this.CloseCircleROI();
                        return;
                    }
                    contextMenuStrip.Show(Cursor.Position);

                    return;
                }
            }
        }

        private void MouseMoveOnPictureBoxDrawEvent(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The cursor is updated from the previous mouse position before anything else happens,
            // and in both editing modes that cursor decides whether the drag moves or resizes.
            checkMouseType();
            // During a left-button drag, each active mode updates its shape. drawRoiRect,
            // drawDetRect and drawEvaRect are called directly with null arguments rather than
            // through Paint, and each returns unless its own flag is set.
            if (_isInDraw)
            {
                if (e.Button != MouseButtons.Left)
                    return;
                _end = e.Location;

                if (_isModifyROI)
                {
                    // ModifyPaintROIOnDrawLayer sets _isPaintROI when the cursor is a move or
                    // resize cursor, and that flag is what lets drawRoiRect redraw the circle.
                    ModifyPaintROIOnDrawLayer(e.Location);
                    if (_start != _end)
                        drawRoiRect(null, null);
                }

                if (_isPaintROI && _start != _end)
                    drawRoiRect(null, null);

                if (_isModifyDetectRegion)
                {
                    ModifyPaintDetectRegionOnDrawLayer(e.Location);
                    if (_start != _end)
                        drawDetRect(null, null);
                }

                if (_isPaintDetectRegion && _start != _end)
                    drawDetRect(null, null);

                if (_isPaintEvaluateRegion && _start != _end)
                    drawEvaRect(null, null);

                // A Ctrl drag only needs a repaint of the image box, where drawLines draws the
                // line in progress.
                if (_isCrtlDown && _start != _end)
                    pBShowImage.Invalidate();
            }

            // 获取鼠标位置
            Rectangle screenRect = this.RectangleToScreen(this.ClientRectangle);
            Point mousePos = new Point(Cursor.Position.X - screenRect.X, Cursor.Position.Y - screenRect.Y);
            if (_isInMove)
            {
                if (e.Button != MouseButtons.Middle)
                    return;
                pBShowImage.Location = new Point(
                     mousePos.X - _mousePosInCameraView.X + pBShowImage.Location.X,
                     mousePos.Y - _mousePosInCameraView.Y + pBShowImage.Location.Y);
            }
            // Stored last, so the next event and checkMouseType see this event's position as the
            // previous one.
            _mousePosInCameraView = mousePos;
            _mousePosInPictureBox = e.Location;
        }

        private void MouseUpOnPictureBoxDrawEvent(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                pBShowImage.Cursor = Cursors.Default;
                _isInMove = false;
                return;
            }

            // A left release finishes whatever the current mode was drawing and hands the
            // image-space result to the matching delegate.
            if (e.Button == MouseButtons.Left)
            {
                // Shows the outline labels again for each open region; FuncStatusSwitch hid them
                // when drawing began.
                detRegionRectangle.labelName.Visible = this._isOpenDetRegion;
                detRegionRectangle.LabelDefinition.Visible = this._isOpenDetRegion;
                evaRegionRectangle.labelName.Visible = this._isOpenEvaRegion;
                evaRegionRectangle.LabelDefinition.Visible = this._isOpenEvaRegion;

                _end = e.Location;

                if (_isPaintROI)
                {
                    // A click without movement returns here, before the flags below are reset, so
                    // the mode stays armed for another drag; the same applies to the later region
                    // checks.
                    if (_start == _end)
                        return;

                    pBDrawROI.Invalidate();

                    // A rectangle ROI is reported at once; a circle moves into editing and is
                    // reported when editing ends.
                    if (_paintShape == TPaintShape.rectangle)
                    {
                        if (addModelSignal != null)
                            addModelSignal(this.CameraIdx, Rectangle.Truncate(_rectROIOnPic));
                    }
                    else
                        this.ModifyCircleROI();
                }

                if (_isModifyDetectRegion)
                {
                    bcs.appShowMessage("调整检测区域结束", 3);
                }

                if (_isPaintDetectRegion)
                {
                    if (_start == _end)
                        return;

                    pBDrawDetRegion.Invalidate();
                    if (getDetRegionSignal != null)
                    {
                        getDetRegionSignal(Rectangle.Truncate(_detectRegionOnPic));
                    }
                }

                if (_isPaintEvaluateRegion)
                {
                    if (_start == _end)
                        return;

                    pBDrawEvaRegion.Invalidate();
                    if (getEvaRegionSignal != null)
                    {
                        getEvaRegionSignal(Rectangle.Truncate(_evaluateRegionOnPic));
                    }
                }

                // A Ctrl drag is stored as a finished measurement line in image coordinates.
                if (_isCrtlDown)
                {
                    if (_start == _end)
                        return;

                    TLine currentLine = twoPts2Line(_start, _end);
                    drawLinesList.Add(currentLine);
                }
                // Ends the drag and leaves the drawing modes. _isModifyROI is not cleared here, so
                // circle editing continues after each release. StaticDraw then repositions every
                // outline, and the ROI layer is cleared.
                this._end = e.Location;
                this._start = this._end;
                _isInDraw = false;
                _isInScale = false;
                _isPaintROI = false;
                _isPaintDetectRegion = false;
                _isModifyDetectRegion = false;
                _isPaintEvaluateRegion = false;
                StaticDraw();
                ClearDrawLayer(this.pBDrawROI);
                return;
            }
        }

        /// <summary>
        /// Resets zoom and pan to the fitted view.
        /// </summary>
        private void MouseDoubleClickOnPictureBoxDrawEvent(object sender, System.EventArgs e)
        {
            SetPictureBoxInitPos();
        }

        void checkMouseType()
        {
            // Detection-region editing takes precedence over circle editing. Outside both, the
            // cursor returns to default unless locate mode keeps its cross.
            if (this._isModifyDetectRegion)
            {
                setModifyPaintDetectRegionType();
                return;
            }

            if (this._isModifyROI)
            {
                setModifyPaintROIType();
                return;
            }

            if (!this._isMouseLocate)
            {
                this.pBShowImage.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// 修改ROI截取
        /// </summary>
        private void ModifyPaintROIOnDrawLayer(Point mousePos)
        {
            // The cursor chosen by setModifyPaintROIType decides the edit: Hand keeps the centre
            // and sets the radius to the pointer's distance from that centre.
            if (this.pBShowImage.Cursor == Cursors.Hand)
            {
                PointF centerPos = new PointF(_circleROI.X + _circleROI.Width / 2, _circleROI.Y + _circleROI.Height / 2);
                float r = PointDistance(mousePos, centerPos);
                _circleROI = new RectangleF(centerPos.X - r, centerPos.Y - r, r * 2, r * 2);
                _isPaintROI = true;
            }
            else if (this.pBShowImage.Cursor == Cursors.SizeAll)
            {
                // SizeAll moves the circle by the pointer's change since the previous move event,
                // because _mousePosInPictureBox is updated only after this call.
                _circleROI.X = mousePos.X - _mousePosInPictureBox.X + _circleROI.X;
                _circleROI.Y = mousePos.Y - _mousePosInPictureBox.Y + _circleROI.Y;
                _isPaintROI = true;
            }
            // Only the arc is shown, and only once an edit has set _isPaintROI.
            this.roiRectangle.LineVisible = false;
            this.roiArc.LineVisible = _isPaintROI;
        }
        /// <summary>
        /// 修改ROi类型
        /// </summary>
        private void setModifyPaintROIType()
        {
            // Takes the radius as (width + height) / 4 and uses a 10-pixel band around it.
            // Example: a 100x100 circle at (50,50) has centre (100,100) and radius 50. A pointer
            // at (145,100) is 45 away, inside (40,60), and gets Hand for resizing; a pointer at
            // (120,100) is 20 away, under 40, and gets SizeAll for moving.
            Point centerPos = new Point((int)(_circleROI.X + _circleROI.Width / 2), (int)(_circleROI.Y + _circleROI.Height / 2));
            float r = PointDistance(_mousePosInPictureBox, centerPos);
            float arcWidth = 10;
            if (r < (_circleROI.Width + _circleROI.Height) / 4 + arcWidth && r > (_circleROI.Width + _circleROI.Height) / 4 - arcWidth)
            {
                this.pBShowImage.Cursor = Cursors.Hand;
            }
            else if (r < (_circleROI.Width + _circleROI.Height) / 4 - arcWidth)
            {
                this.pBShowImage.Cursor = Cursors.SizeAll;
            }
            else
            {
                this.pBShowImage.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// 修改检测Region
        /// </summary>
        private void ModifyPaintDetectRegionOnDrawLayer(Point mousePos)
        {
            // The cursor set by setModifyPaintDetectRegionType picks the edit. For each resize
            // cursor, the handle nearer the pointer moves while the opposite edge or corner stays
            // put, and Math.Min and Math.Abs keep the size positive if the pointer crosses the
            // fixed side. Example: region (100,100,200,100) dragged with SizeNWSE to (90,90),
            // which is nearer the top-left, keeps (300,200) fixed and becomes (90,90,210,110). Any
            // other cursor leaves the rectangle unchanged.
            if (this.pBShowImage.Cursor == Cursors.SizeNWSE)
            {
                PointF fixedPoint, modifyFrom;
                if (PointDistance(mousePos, new PointF(_detectRegion.X, _detectRegion.Y)) < PointDistance(mousePos, new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y + _detectRegion.Height)))
                {
                    modifyFrom = mousePos;
                    fixedPoint = new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y + _detectRegion.Height);
                    _detectRegion = new RectangleF(Math.Min(modifyFrom.X, fixedPoint.X), Math.Min(modifyFrom.Y, fixedPoint.Y), Math.Abs(modifyFrom.X - fixedPoint.X), Math.Abs(modifyFrom.Y - fixedPoint.Y));
                }
                else
                {
                    fixedPoint = new PointF(_detectRegion.X, _detectRegion.Y);
                    modifyFrom = mousePos;
                    _detectRegion = new RectangleF(Math.Min(fixedPoint.X, modifyFrom.X), Math.Min(fixedPoint.Y, modifyFrom.Y), Math.Abs(fixedPoint.X - modifyFrom.X), Math.Abs(fixedPoint.Y - modifyFrom.Y));
                }
                return;
            }
            // SizeNS moves the top edge to the pointer's y when the pointer is nearer the top
            // midpoint, and otherwise moves the bottom edge.
            if (this.pBShowImage.Cursor == Cursors.SizeNS)
            {
                PointF fixedPoint, modifyFrom;
                if (PointDistance(mousePos, new PointF((_detectRegion.X + _detectRegion.Width / 2), _detectRegion.Y)) < PointDistance(mousePos, new PointF((_detectRegion.X + _detectRegion.Width / 2), _detectRegion.Y + _detectRegion.Height)))
                {
                    modifyFrom = new PointF(_detectRegion.X, mousePos.Y);
                    fixedPoint = new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y + _detectRegion.Height);
                    _detectRegion = new RectangleF(Math.Min(modifyFrom.X, fixedPoint.X), Math.Min(modifyFrom.Y, fixedPoint.Y), Math.Abs(modifyFrom.X - fixedPoint.X), Math.Abs(modifyFrom.Y - fixedPoint.Y));
                }
                else
                {
                    fixedPoint = new PointF(_detectRegion.X, _detectRegion.Y);
                    modifyFrom = new PointF(_detectRegion.X + _detectRegion.Width, mousePos.Y);
                    _detectRegion = new RectangleF(Math.Min(fixedPoint.X, modifyFrom.X), Math.Min(fixedPoint.Y, modifyFrom.Y), Math.Abs(fixedPoint.X - modifyFrom.X), Math.Abs(fixedPoint.Y - modifyFrom.Y));
                }
                return;
            }
            // SizeNESW moves the top-right corner when the pointer is nearer to it, and otherwise
            // moves the bottom-left corner.
            if (this.pBShowImage.Cursor == Cursors.SizeNESW)
            {
                PointF fixedPoint, modifyFrom;
                if (PointDistance(mousePos, new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y)) < PointDistance(mousePos, new PointF(_detectRegion.X, _detectRegion.Y + _detectRegion.Height)))
                {
                    // 修改x1,x2--从右上画矩形
                    fixedPoint = new PointF(_detectRegion.X, mousePos.Y);
                    modifyFrom = new PointF(mousePos.X, _detectRegion.Y + _detectRegion.Height);
                    _detectRegion = new RectangleF(Math.Min(fixedPoint.X, modifyFrom.X), Math.Min(fixedPoint.Y, modifyFrom.Y), Math.Abs(fixedPoint.X - modifyFrom.X), Math.Abs(fixedPoint.Y - modifyFrom.Y));
                }
                else
                {
                    // 修改x2,x1
                    modifyFrom = new PointF(mousePos.X, _detectRegion.Y);
                    fixedPoint = new PointF(_detectRegion.X + _detectRegion.Width, mousePos.Y);
                    _detectRegion = new RectangleF(Math.Min(fixedPoint.X, modifyFrom.X), Math.Min(fixedPoint.Y, modifyFrom.Y), Math.Abs(fixedPoint.X - modifyFrom.X), Math.Abs(fixedPoint.Y - modifyFrom.Y));
                }
                return;
            }
            // SizeWE moves the left edge to the pointer's x when the pointer is nearer the left
            // midpoint, and otherwise moves the right edge.
            if (this.pBShowImage.Cursor == Cursors.SizeWE)
            {
                PointF fixedPoint, modifyFrom;
                if (PointDistance(mousePos, new PointF(_detectRegion.X, (_detectRegion.Y + _detectRegion.Height / 2))) < PointDistance(mousePos, new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y + _detectRegion.Height / 2)))
                {
                    modifyFrom = new PointF(mousePos.X, _detectRegion.Y);
                    fixedPoint = new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y + _detectRegion.Height);
                    _detectRegion = new RectangleF(Math.Min(modifyFrom.X, fixedPoint.X), Math.Min(modifyFrom.Y, fixedPoint.Y), Math.Abs(modifyFrom.X - fixedPoint.X), Math.Abs(modifyFrom.Y - fixedPoint.Y));
                }
                else
                {
                    fixedPoint = new PointF(_detectRegion.X, _detectRegion.Y);
                    modifyFrom = new PointF(mousePos.X, _detectRegion.Y + _detectRegion.Height);
                    _detectRegion = new RectangleF(Math.Min(fixedPoint.X, modifyFrom.X), Math.Min(fixedPoint.Y, modifyFrom.Y), Math.Abs(fixedPoint.X - modifyFrom.X), Math.Abs(fixedPoint.Y - modifyFrom.Y));
                }
            }
        }
        /// <summary>
        /// 修改检测Region类型
        /// </summary>
        private void setModifyPaintDetectRegionType()
        {

            // Tests eight handles, the corners and the edge midpoints, in a fixed order; the first
            // handle within err of the previous pointer position picks the cursor. err is one
            // tenth of the longer side, so a 200x100 region has handles with a 20-pixel reach.
            PointF detectLT = new PointF(_detectRegion.X, _detectRegion.Y);
            PointF detectUT = new PointF(_detectRegion.X + _detectRegion.Width / 2, _detectRegion.Y);
            PointF detectRT = new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y);
            PointF detectLM = new PointF(_detectRegion.X, _detectRegion.Y + _detectRegion.Height / 2);
            PointF detectMR = new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y + _detectRegion.Height / 2);
            PointF detectDL = new PointF(_detectRegion.X, _detectRegion.Y + _detectRegion.Height);
            PointF detectDM = new PointF(_detectRegion.X + _detectRegion.Width / 2, _detectRegion.Y + _detectRegion.Height);
            PointF detectDR = new PointF(_detectRegion.X + _detectRegion.Width, _detectRegion.Y + _detectRegion.Height);
            double err = ((_detectRegion.Width > _detectRegion.Height) ? _detectRegion.Width : _detectRegion.Height) / 10;
            // When no handle matches, a pointer inside this rectangle, shifted up and left by err,
            // gets SizeAll; any other position gets Default.
            RectangleF roiRectF = new RectangleF(_detectRegion.X - (int)err, _detectRegion.Y - (int)err, _detectRegion.Width - (int)err, _detectRegion.Height - (int)err);
            if (this.PointDistance(detectLT, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeNWSE;
            }
            else if (this.PointDistance(detectUT, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeNS;
            }
            else if (this.PointDistance(detectRT, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeNESW;
            }
            else if (this.PointDistance(detectLM, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeWE;
            }
            else if (this.PointDistance(detectMR, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeWE;
            }
            else if (this.PointDistance(detectDL, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeNESW;
            }
            else if (this.PointDistance(detectDM, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeNS;
            }
            else if (this.PointDistance(detectDR, this._mousePosInPictureBox) < err)
            {
                this.pBShowImage.Cursor = Cursors.SizeNWSE;
            }
            else if (roiRectF.Contains(this._mousePosInPictureBox))
            {
                this.pBShowImage.Cursor = Cursors.SizeAll;
            }
            else
            {
                this.pBShowImage.Cursor = Cursors.Default;
            }
        }

        // 清除绘制层的内容
        private void ClearDrawLayer(PictureBox aPBDraw)
        {
            // Hides the outline that belongs to the given layer, then clears that layer's bitmap
            // to transparent. For the ROI layer in circle mode, the arc stays visible and the
            // bitmap is left as it is.
            if (aPBDraw == pBDrawDetRegion)
            {
                detRegionRectangle.LineVisible = false;
            }
            else if (aPBDraw == pBDrawEvaRegion)
            {
                evaRegionRectangle.LineVisible = false;
            }
            else if (aPBDraw == pBDrawROI)
            {
                if (_paintShape == TPaintShape.rectangle)
                {
                    roiRectangle.LineVisible = false;
                }
            }
            if (aPBDraw == pBDrawROI && _paintShape == TPaintShape.circle)
                return;
            if (aPBDraw.Image != null)
            {
                using (Graphics aGraphics = Graphics.FromImage(aPBDraw.Image))
                    aGraphics.Clear(Color.Transparent);
            }
        }
        /// <summary>
        /// 绘制模板
        /// </summary>
        private void PaintROIOnDrawLayer(RectangleF detectRoi, bool isStaticDraw)
        {
            // Does nothing while the ROI is closed. With isStaticDraw true, as from StaticDraw,
            // the current bitmap is kept; with false it is replaced by a blank one of the layer's
            // size. The outline moves only when the rectangle has a positive width or height.
            if (!this._isOpenROI)
                return;
            // For a circle, the scene copy is also refreshed, and circle editing then works from
            // that copy.
            if (this._paintShape == TPaintShape.circle)
                _circleROI = detectRoi;
            if (this.pBDrawROI.Width <= 0 || this.pBDrawROI.Height <= 0)
                return;

            if (!isStaticDraw)
            {
                Bitmap aBmpDraw = new Bitmap(this.pBDrawROI.Width, this.pBDrawROI.Height);
                this.pBDrawROI.Image = aBmpDraw;
            }
            this.roiRectangle.LineColor = Color.Red;
            this.roiRectangle.LineWidth = 3;
            this.roiArc.ArcColor = Color.Red;
            this.roiArc.LineWidth = 3;
            if (detectRoi.Width > 0 || detectRoi.Height > 0)
            {
                if (this._paintShape == TPaintShape.rectangle)
                {
                    this.roiRectangle.LineVisible = this._isOpenROI;
                    this.roiArc.LineVisible = false;
                    this.roiRectangle.Size = new Size(Rectangle.Truncate(detectRoi).Width, Rectangle.Truncate(detectRoi).Height);
                    this.roiRectangle.Location = Rectangle.Truncate(detectRoi).Location;
                }
                else if (this._paintShape == TPaintShape.circle)
                {
                    this.roiArc.LineVisible = this._isOpenROI;
                    this.roiRectangle.LineVisible = false;
                    this.roiArc.Size = new Size(Rectangle.Truncate(detectRoi).Width, Rectangle.Truncate(detectRoi).Height);
                    this.roiArc.Location = Rectangle.Truncate(detectRoi).Location;
                }
            }
        }
        /// <summary>
        /// 绘制检测窗口
        /// </summary>
        private void PaintDetectRegionOnDrawLayer(RectangleF detectRoi, bool isStaticDraw = false)
        {
            if (!_isOpenDetRegion)
                return;
            // Refreshes _detectRegion, the scene copy used by the handle tests and edits, before
            // the layer size check.
            this._detectRegion = detectRoi;
            if (pBDrawDetRegion.Width <= 0 || pBDrawDetRegion.Height <= 0)
                return;

            if (!isStaticDraw)
            {
                Bitmap aBmpDraw = new Bitmap(pBDrawDetRegion.Width, pBDrawDetRegion.Height);
                pBDrawDetRegion.Image = aBmpDraw;
            }
            this.detRegionRectangle.LineColor = Color.LimeGreen;
            this.detRegionRectangle.LineWidth = 3;
            if (detectRoi.Width > 0 || detectRoi.Height > 0)
            {
                detRegionRectangle.Size = new Size(Rectangle.Truncate(detectRoi).Width, Rectangle.Truncate(detectRoi).Height);
                detRegionRectangle.Location = Rectangle.Truncate(detectRoi).Location;
            }

        }
        /// <summary>
        /// 绘制评估区域窗口
        /// </summary>
        private void PaintEvaluateRegionOnDrawLayer(RectangleF detectRoi, bool isStaticDraw = false)
        {
            if (!this._isOpenEvaRegion)
                return;
            // Refreshes the scene copy of the evaluation region before the layer size check.
            this._evaluateRegion = detectRoi;
            if (pBDrawEvaRegion.Width <= 0 || pBDrawEvaRegion.Height <= 0)
                return;

            if (!isStaticDraw)
            {
                Bitmap aBmpDraw = new Bitmap(pBDrawEvaRegion.Width, pBDrawEvaRegion.Height);
                pBDrawEvaRegion.Image = aBmpDraw;
            }
            this.evaRegionRectangle.LineColor = Color.Blue;
            this.evaRegionRectangle.LineWidth = 3;
            if (detectRoi.Width > 0 || detectRoi.Height > 0)
            {
                evaRegionRectangle.Size = new Size(Rectangle.Truncate(detectRoi).Width, Rectangle.Truncate(detectRoi).Height);
                evaRegionRectangle.Location = Rectangle.Truncate(detectRoi).Location;
            }
        }
        /// <summary>
        /// 绘制直线
        /// </summary>
        private void drawALine(TLine aLine, Pen aPen, PaintEventArgs e)
        {
            // Lines are stored in image pixels and converted here, so they follow zoom and pan.
            PointF startScenePos = img2ScenePose(aLine.startPt);
            PointF endScenePos = img2ScenePose(aLine.endPt);
            e.Graphics.DrawLine(aPen, startScenePos.X, startScenePos.Y, endScenePos.X, endScenePos.Y);

            // The label gives the length in image pixels and the angle in degrees, each to two
            // decimals.
            string textStr = aLine.distance.ToString("f2") + "像素 " + aLine.angle.ToString("f2") + "度";
            SizeF textSize = e.Graphics.MeasureString(textStr, this.Font);
            // The label sits by the end point and is kept inside the box. Horizontally, it aligns
            // to the right edge when it would pass it, starts at 0 when it would reach the left
            // edge, and otherwise ends at the end point. Vertically, it goes below the end point
            // when the line runs downward and above it otherwise, clamped at the top and bottom.
            e.Graphics.DrawString(textStr, this.Font, Brushes.Red, new PointF((endScenePos.X - (int)textSize.Width / 2) >= pBShowImage.Width ? pBShowImage.Width - (int)textSize.Width : (endScenePos.X - (int)textSize.Width / 2 <= 0 ? 0 : endScenePos.X - (int)textSize.Width), endScenePos.Y >= pBShowImage.Height ? pBShowImage.Height - (int)textSize.Height : (endScenePos.Y <= 0 ? 0 : endScenePos.Y > startScenePos.Y ? endScenePos.Y + (int)textSize.Height / 2 : endScenePos.Y - (int)textSize.Height)));
        }

        /// <summary>
        /// 创建检测区域
        /// </summary>
        private void drawDetRect(object sender, PaintEventArgs e)
        {
            // Runs from MouseMove as well as from the layer's Paint. It does nothing outside
            // detection-region mode, or after a wheel zoom until a left press clears _isInScale.
            if (!_isPaintDetectRegion)
                return;

            if (_isInScale)
                return;

            if (pBDrawDetRegion.Image == null)
                pBDrawDetRegion.Image = new Bitmap(pBDrawDetRegion.Width, pBDrawDetRegion.Height);
            using (Graphics aGraphics = Graphics.FromImage(pBDrawDetRegion.Image))
                aGraphics.Clear(Color.Transparent);
            this.detRegionRectangle.LineColor = Color.LimeGreen;
            this.detRegionRectangle.LineWidth = 3;
            // In editing mode, the rectangle already changed by ModifyPaintDetectRegionOnDrawLayer
            // is only clamped. Otherwise a new rectangle is built from the drag ends, normalised
            // so a drag in any direction gives a positive size.
            if (_isModifyDetectRegion)
            {
                _detectRegion = CheckRect(this._detectRegion);
                detRegionRectangle.Size = new Size(Rectangle.Truncate(_detectRegion).Width, Rectangle.Truncate(_detectRegion).Height);
                detRegionRectangle.Location = Rectangle.Truncate(_detectRegion).Location;
            }

            else
            {
                _detectRegion = new RectangleF(Math.Min(_start.X, _end.X), Math.Min(_start.Y, _end.Y), Math.Abs(_start.X - _end.X), Math.Abs(_start.Y - _end.Y));
                _detectRegion = CheckRect(this._detectRegion);
                detRegionRectangle.Size = new Size(Rectangle.Truncate(_detectRegion).Width, Rectangle.Truncate(_detectRegion).Height);
                detRegionRectangle.Location = Rectangle.Truncate(_detectRegion).Location;
            }


            // This image-space copy is what getDetRegionSignal receives on release.
            _detectRegionOnPic = scene2ImgPose(this._detectRegion);
        }

        /// <summary>
        /// 创建评价区域
        /// </summary>
        private void drawEvaRect(object sender, PaintEventArgs e)
        {
            // Same flow as drawDetRect for the evaluation region, without an editing mode.
            if (!_isPaintEvaluateRegion)
                return;

            if (_isInScale)
                return;
            if (pBDrawEvaRegion.Image == null)
                pBDrawEvaRegion.Image = new Bitmap(this.Width, this.Height);
            Graphics.FromImage(pBDrawEvaRegion.Image).Clear(Color.Transparent);
            this.evaRegionRectangle.LineColor = Color.Blue;
            this.evaRegionRectangle.LineWidth = 3;
            _evaluateRegion = new RectangleF(Math.Min(_start.X, _end.X), Math.Min(_start.Y, _end.Y), Math.Abs(_start.X - _end.X), Math.Abs(_start.Y - _end.Y));
            _evaluateRegion = CheckRect(this._evaluateRegion);
            evaRegionRectangle.Size = new Size(Rectangle.Truncate(_evaluateRegion).Width, Rectangle.Truncate(_evaluateRegion).Height);
            evaRegionRectangle.Location = Rectangle.Truncate(_evaluateRegion).Location;
            _evaluateRegionOnPic = scene2ImgPose(this._evaluateRegion);
        }
        /// <summary>
        /// 创建截图区的矩形窗口
        /// </summary>
        /// 
        private void drawRoiRect(object sender, PaintEventArgs e)
        {
            // Same guards as drawDetRect, using the ROI drawing flag.
            if (!_isPaintROI)
                return;

            if (_isInScale)
                return;

            if (pBDrawROI.Image == null)
                pBDrawROI.Image = new Bitmap(this.Width, this.Height);
            using (Graphics aGraphics = Graphics.FromImage(pBDrawROI.Image))
                aGraphics.Clear(Color.Transparent);
            this.roiRectangle.LineColor = Color.Red;
            this.roiRectangle.LineWidth = 3;
            this.roiArc.ArcColor = Color.Red;
            this.roiArc.LineWidth = 3;
            // 矩形ROI
            if (_paintShape == TPaintShape.rectangle)
            {
                _rectROI = new RectangleF(Math.Min(_start.X, _end.X), Math.Min(_start.Y, _end.Y), Math.Abs(_start.X - _end.X), Math.Abs(_start.Y - _end.Y));
                _rectROI = CheckRect(this._rectROI);
                this.roiRectangle.Size = new Size(Rectangle.Truncate(_rectROI).Width, Rectangle.Truncate(_rectROI).Height);
                this.roiRectangle.Location = Rectangle.Truncate(_rectROI).Location;
                _rectROIOnPic = scene2ImgPose(this._rectROI);
            }
            else if (_paintShape == TPaintShape.circle)
            {
                // While editing, the circle changed by ModifyPaintROIOnDrawLayer is only clamped
                // to the image area.
                if (this._isModifyROI)
                {
                    _circleROI = CheckRect(this._circleROI);
                }
                else
                {
                    // The drag length is the radius. A drag from (100,100) to (130,140) gives r =
                    // 50 and the box (50,50,100,100), centred on the start point.
                    int r = (int)Math.Pow(Math.Pow(Math.Abs(this._start.X - this._end.X), 2) + Math.Pow(Math.Abs(this._start.Y - this._end.Y), 2), 0.5);
                    _circleROI = new RectangleF(Math.Min(_start.X - r, _end.X), Math.Min(_start.Y - r, _end.Y), r * 2, r * 2);
                    _circleROI = CheckRect(this._circleROI);
                }
                // 圆形ROI
                this.roiArc.Size = new Size(Rectangle.Truncate(_circleROI).Width, Rectangle.Truncate(_circleROI).Height);
                this.roiArc.Location = Rectangle.Truncate(_circleROI).Location;
                _circleROIOnPic = scene2ImgPose(this._circleROI);
            }
        }

        /// <summary>
        /// 直线绘制回调函数
        /// </summary>
        private void drawLines(object sender, PaintEventArgs e)
        {
            // Draws the measurement in progress while Ctrl is held and the drag has length, then
            // every stored line, all with one red one-pixel pen.
            Pen aPen = new Pen(Color.Red, 1);
            aPen.DashStyle = DashStyle.Solid;
            if (_isCrtlDown == true && _start != _end)
            {
                TLine currentLine = twoPts2Line(_start, _end);
                drawALine(currentLine, aPen, e);
            }

            for (int i = 0; i < drawLinesList.Count; i++)
            {
                drawALine(drawLinesList[i], aPen, e);
            }
            aPen.Dispose();

        }

        /// <summary>
        /// 文字绘制回调函数
        /// </summary>
        private void drawText(object sender, PaintEventArgs e)
        {
            // When drawTextSignal is set, the delegate draws instead and DrawTextList is not used.
            if (pBShowImage == null)
            {
                return;
            }
            if (drawTextSignal == null)
            {
                // 对齐方式
                StringFormat stringFormatNear = new StringFormat();
                StringFormat stringFormatFar = new StringFormat();
                stringFormatNear.Alignment = StringAlignment.Near;
                stringFormatFar.Alignment = StringAlignment.Far;

                int posLeft = 0;
                int posRight = 0;
                // pos selects the anchor: 0 stacks lines down the right edge, 1 down the left
                // edge, 2 from the centre downward, and 3 upward from the bottom-left. Positions
                // 1, 2 and 3 share one line counter, and any other value draws nothing.
                for (int i = 0; i < drawTextList.Count; i++)
                {
                    float size = drawTextList[i].textSize;
                    // A size of 0 means one fortieth of the box width, so an 800-pixel-wide box
                    // gives 20 points.
                    if (size == 0)
                    {
                        size = pBShowImage.Width / 40f;
                    }
                    Font drawFont = new Font(this.Font.Name, size);

                    if (drawTextList[i].pos == 0)
                    {

                        SizeF textSize = e.Graphics.MeasureString(drawTextList[i].textStr, drawFont);
                        // Right-aligned with a 10-pixel gap from the right edge; each right-column
                        // line sits one text height plus 5 pixels below the previous one.
                        float x = pBShowImage.Width - textSize.Width - 10;
                        float y = (textSize.Height + 5) * posRight;
                        posRight++;

                        RectangleF drawRectF = new RectangleF(x, y, textSize.Width, textSize.Height);
                        e.Graphics.DrawString(drawTextList[i].textStr, drawFont, drawTextList[i].textColor, drawRectF, stringFormatFar);
                    }
                    else if (drawTextList[i].pos == 1)
                    {
                        SizeF textSize = e.Graphics.MeasureString(drawTextList[i].textStr, drawFont);
                        float x = 10;
                        float y = (textSize.Height + 5) * posLeft;
                        posLeft++;

                        RectangleF drawRectF = new RectangleF(x, y, textSize.Width, textSize.Height);
                        e.Graphics.DrawString(drawTextList[i].textStr, drawFont, drawTextList[i].textColor, drawRectF, stringFormatNear);
                    }
                    else if (drawTextList[i].pos == 2)
                    {
                        SizeF textSize = e.Graphics.MeasureString(drawTextList[i].textStr, drawFont);
                        float x = pBShowImage.Width / 2 - textSize.Width / 2;
                        float y = pBShowImage.Height / 2 + (textSize.Height + 5) * posLeft;
                        posLeft++;

                        RectangleF drawRectF = new RectangleF(x, y, textSize.Width, textSize.Height);
                        e.Graphics.DrawString(drawTextList[i].textStr, drawFont, drawTextList[i].textColor, drawRectF, stringFormatNear);
                    }
                    else if (drawTextList[i].pos == 3)
                    {
                        SizeF textSize = e.Graphics.MeasureString(drawTextList[i].textStr, drawFont);
                        float x = 10;
                        float y = pBShowImage.Height - (textSize.Height + 5) * posLeft;
                        posLeft++;

                        RectangleF drawRectF = new RectangleF(x, y, textSize.Width, textSize.Height);
                        e.Graphics.DrawString(drawTextList[i].textStr, drawFont, drawTextList[i].textColor, drawRectF, stringFormatNear);
                    }
                    drawFont.Dispose();
                }
                return;
            }
            drawTextSignal(e);
        }
        /// <summary>
        /// 检测结果
        /// </summary>
        private void drawDetectRes(object sender, PaintEventArgs e)
        {
            if (pBShowImage == null)
            {
                return;
            }
            // drawType chooses the shape, and any value outside 0 to 4 draws nothing. x, y, r and
            // pointsList are image pixels converted with img2ScenePose, while drawSize gives the
            // cross arms in scene pixels.
            if (drawDetResSignal == null)
            {
                for (int i = 0; i < drawDetResList.Count; i++)
                {
                    // 绘制4点坐标系  
                    if (drawDetResList[i].drawType == 0)
                    {
                        // Type 0 draws two lines of length drawSize through the point: one at
                        // angle, in radians as Math.Cos expects, and one at angle + 1.57075. size
                        // / 2 is integer division, so 15 gives arms of 7. With size 20, angle 0
                        // and scene point (100,100), the first line runs from (110,100) to
                        // (90,100).
                        int size = drawDetResList[i].drawSize;
                        PointF pointF = img2ScenePose(new PointF(drawDetResList[i].x, drawDetResList[i].y));

                        TLine line1 = new TLine();
                        TLine line2 = new TLine();
                        line1.startPt.X = (float)(pointF.X + size / 2 * Math.Cos(drawDetResList[i].angle));
                        line1.startPt.Y = (float)(pointF.Y + size / 2 * Math.Sin(drawDetResList[i].angle));
                        line1.endPt.X = (float)(pointF.X - size / 2 * Math.Cos(drawDetResList[i].angle));
                        line1.endPt.Y = (float)(pointF.Y - size / 2 * Math.Sin(drawDetResList[i].angle));
                        line2.startPt.X = (float)(pointF.X + size / 2 * Math.Cos(drawDetResList[i].angle + 1.57075));
                        line2.startPt.Y = (float)(pointF.Y + size / 2 * Math.Sin(drawDetResList[i].angle + 1.57075));
                        line2.endPt.X = (float)(pointF.X - size / 2 * Math.Cos(drawDetResList[i].angle + 1.57075));
                        line2.endPt.Y = (float)(pointF.Y - size / 2 * Math.Sin(drawDetResList[i].angle + 1.57075));

                        e.Graphics.DrawLine(drawDetResList[i].textColor, line1.startPt.X, line1.startPt.Y, line1.endPt.X, line1.endPt.Y);
                        e.Graphics.DrawLine(drawDetResList[i].textColor, line2.startPt.X, line2.startPt.Y, line2.endPt.X, line2.endPt.Y);
                    }
                    if (drawDetResList[i].drawType == 1)
                    {
                        // Type 1 is a circle of radius r around (x, y), filled with brush when one
                        // is set and otherwise outlined with textColor.
                        float r = drawDetResList[i].r;
                        RectangleF ellipse = new RectangleF(drawDetResList[i].x - r, drawDetResList[i].y - r, r * 2, r * 2);
                        if (drawDetResList[i].brush != null)
                        {
                            e.Graphics.FillEllipse(drawDetResList[i].brush, img2ScenePose(ellipse));
                        }
                        else
                        {
                            e.Graphics.DrawEllipse(drawDetResList[i].textColor, img2ScenePose(ellipse));
                        }

                    }
                    if (drawDetResList[i].drawType == 2)
                    {
                        // Type 2 is a cross with arms of drawSize scene pixels plus a circle of
                        // radius drawSize in image pixels, so the circle grows with zoom while the
                        // cross does not.
                        PointF centerF = img2ScenePose(new PointF(drawDetResList[i].x, drawDetResList[i].y));
                        int size = drawDetResList[i].drawSize;
                        e.Graphics.DrawLine(drawDetResList[i].textColor, centerF.X - size, centerF.Y, centerF.X + size, centerF.Y);
                        e.Graphics.DrawLine(drawDetResList[i].textColor, centerF.X, centerF.Y - size, centerF.X, centerF.Y + size);

                        RectangleF rec = new RectangleF(drawDetResList[i].x - size, drawDetResList[i].y - size, size * 2, size * 2);
                        e.Graphics.DrawEllipse(drawDetResList[i].textColor, img2ScenePose(rec));
                    }
                    if (drawDetResList[i].drawType == 3)
                    {
                        // Type 3 draws a segment only when pointsList holds exactly two points.
                        if (drawDetResList[i].pointsList.Count == 2)
                        {
                            PointF StartPt = img2ScenePose(new PointF(drawDetResList[i].pointsList[0].X, drawDetResList[i].pointsList[0].Y));
                            PointF EndPt = img2ScenePose(new PointF(drawDetResList[i].pointsList[1].X, drawDetResList[i].pointsList[1].Y));
                            e.Graphics.DrawLine(drawDetResList[i].textColor, StartPt.X, StartPt.Y, EndPt.X, EndPt.Y);
                        }
                    }
                    if (drawDetResList[i].drawType == 4)
                    {
                        // Type 4 draws a cross at every other point, at indices 0, 2, 4 and so on.
                        for (int pointIndex = 0; pointIndex < drawDetResList[i].pointsList.Count; pointIndex += 2)
                        {
                            int size = drawDetResList[i].drawSize;
                            PointF centerF = img2ScenePose(drawDetResList[i].pointsList[pointIndex]);
                            e.Graphics.DrawLine(drawDetResList[i].textColor, centerF.X - size, centerF.Y, centerF.X + size, centerF.Y);
                            e.Graphics.DrawLine(drawDetResList[i].textColor, centerF.X, centerF.Y - size, centerF.X, centerF.Y + size);
                        }
                    }
                }
                return;
            }
            drawDetResSignal(e);
        }
        /// <summary>
        /// 定时器刷新回调函数
        /// </summary>
        private void timerUpdate(object sender, EventArgs e)
        {
            // Every 10 ms this forces a full garbage collection and waits for pending finalizers.
            // It then copies the shown image's size into ShowImgWidth and ShowImgHeight.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (pBShowImage.Image != null)
            {
                ShowImgWidth = pBShowImage.Image.Width;
                ShowImgHeight = pBShowImage.Image.Height;
            }
        }

        private void SaveShowPicture(object sender, EventArgs e)
        {
            if (pBShowImage.Image == null)
                return;
            SaveFileDialog fileDialog = new SaveFileDialog();
            string desktopDir = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            fileDialog.InitialDirectory = desktopDir;
            fileDialog.Title = "保存图片";
            fileDialog.Filter = "Images (*.bmp)|*.bmp|" +
                     "Images (*.png)|*.png|" +
                     "Images (*.jpeg)|*.jpeg|" +
                     "All Files (*.*)|*.*";
            // The default name is built from DateTime.Now, with colons, spaces and slashes
            // replaced by dashes.
            fileDialog.FileName = DateTime.Now.ToString().Replace(":", "-").Replace(" ", "-").Replace("/", "-");

            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The format follows the filter chosen; All Files keeps the image's own.
                ImageFormat[] formats = { ImageFormat.Bmp, ImageFormat.Png, ImageFormat.Jpeg, pBShowImage.Image.RawFormat };
                // FilterIndex counts from 1, so one is subtracted to index the four-entry array.
                pBShowImage.Image.Save(fileDialog.FileName, formats[fileDialog.FilterIndex - 1]);
            }
        }
        private void pBShowImage_Paint(object sender, PaintEventArgs e)
        {
            // Draws the image itself into the letterbox rectangle from calcActualArea, which also
            // refreshes scaleX, scaleY and the offsets on every repaint. Nearest-neighbour
            // sampling keeps pixels sharp when zoomed. Without an image, nothing is drawn, not
            // even the clear.
            if (pBShowImage.Image == null)
                return;
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            e.Graphics.Clear(this.BackColor);
            e.Graphics.DrawImage(pBShowImage.Image, this.calcActualArea(), 0, 0, pBShowImage.Image.Width, pBShowImage.Image.Height, GraphicsUnit.Pixel);
            // The cross runs through the box centre and stops at the letterbox margins.
            if(_isPaintCrossLine)
            {
                Pen aPenCross = new Pen(Color.Blue);
                e.Graphics.DrawLine(aPenCross, pBShowImage.Width / 2, offsetY, pBShowImage.Width / 2, pBShowImage.Height - offsetY);
                e.Graphics.DrawLine(aPenCross, offsetX, pBShowImage.Height / 2, pBShowImage.Width - offsetX, pBShowImage.Height / 2);
                aPenCross.Dispose();
            }

        }
        private void pBDrawDetRegion_Paint(object sender, PaintEventArgs e)
        {
            // Draws the layer bitmap stretched over the layer's own bounds; the evaluation and ROI
            // layers below do the same.
            if (pBDrawDetRegion.Image == null)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            e.Graphics.DrawImage(pBDrawDetRegion.Image, new Rectangle(pBDrawDetRegion.Location.X, pBDrawDetRegion.Location.Y, pBDrawDetRegion.Width, pBDrawDetRegion.Height), 0, 0, pBDrawDetRegion.Image.Width, pBDrawDetRegion.Image.Height, GraphicsUnit.Pixel);
        }
        private void pBDrawEvaRegion_Paint(object sender, PaintEventArgs e)
        {
            if (pBDrawEvaRegion.Image == null)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            e.Graphics.DrawImage(pBDrawEvaRegion.Image, new Rectangle(pBDrawEvaRegion.Location.X, pBDrawEvaRegion.Location.Y, pBDrawEvaRegion.Width, pBDrawEvaRegion.Height), 0, 0, pBDrawEvaRegion.Image.Width, pBDrawEvaRegion.Image.Height, GraphicsUnit.Pixel);
        }

        private void pBDrawROI_Paint(object sender, PaintEventArgs e)
        {
            if (pBDrawROI.Image == null)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            e.Graphics.DrawImage(pBDrawROI.Image, new Rectangle(pBDrawROI.Location.X, pBDrawROI.Location.Y, pBDrawROI.Width, pBDrawROI.Height), 0, 0, pBDrawROI.Image.Width, pBDrawROI.Image.Height, GraphicsUnit.Pixel);
        }
        /// <summary>
        /// 检查矩形Float是否在图像平面之内，若超出，则返回边界矩形
        /// </summary>
        private RectangleF CheckRect(RectangleF aRect)
        {
            // Intersects the rectangle with the on-screen image area, whose origin is the
            // letterbox offset and whose size is the image size divided by the scale. Example: a
            // 1000x500 image in a 400x400 box gives the area (0,100,400,200), so (350,50,100,100)
            // becomes (350,100,50,50).
            PointF lt = new PointF();
            PointF rb = new PointF();
            RectangleF aInnerRect = new RectangleF(offsetX, offsetY, (int)(ShowImgWidth / scaleX), (int)(ShowImgHeight / scaleY));
            lt.X = Math.Max(aInnerRect.X, aRect.X);
            lt.Y = Math.Max(aInnerRect.Y, aRect.Y);
            rb.X = Math.Min(aInnerRect.X + aInnerRect.Width, aRect.X + aRect.Width);
            rb.Y = Math.Min(aInnerRect.Y + aInnerRect.Height, aRect.Y + aRect.Height);

            return new RectangleF(lt, new SizeF(rb.X - lt.X, rb.Y - lt.Y));
        }
        /// <summary>
        /// 检查矩形是否在图像平面之内，若超出，则返回边界矩形
        /// </summary>
        private Rectangle CheckRect(Rectangle aRect)
        {
            // Integer version of the same clip.
            Point lt = new Point();
            Point rb = new Point();
            Rectangle aInnerRect = new Rectangle(offsetX, offsetY, (int)(ShowImgWidth / scaleX), (int)(ShowImgHeight / scaleY));
            lt.X = Math.Max(aInnerRect.X, aRect.X);
            lt.Y = Math.Max(aInnerRect.Y, aRect.Y);
            rb.X = Math.Min(aInnerRect.X + aInnerRect.Width, aRect.X + aRect.Width);
            rb.Y = Math.Min(aInnerRect.Y + aInnerRect.Height, aRect.Y + aRect.Height);

            return new Rectangle(lt, new Size(rb.X - lt.X, rb.Y - lt.Y));
        }
        /// <summary>
        /// 计算实际图像显示区域
        /// </summary>
        private Rectangle calcActualArea()
        {
            // 计算实际图像显示区域，真正的居中显示
            int aimWidth = ShowImgWidth;
            // Fits the image into the box with its aspect ratio kept, and centres it. Example: a
            // 1000x500 image (ratio 2) in a 400x400 box (ratio 1) takes the else branch, giving
            // 400x200 shown, offsetY = 100 and scaleX = scaleY = 2.5, and returns (0,100,400,200).
            int aimHeight = ShowImgHeight;
            float aimRatio = (float)aimWidth / (float)aimHeight;

            float curRatio = (float)pBShowImage.Width / (float)pBShowImage.Height;
            int actualWidth = pBShowImage.Width;
            int actualHeight = pBShowImage.Height;
            offsetX = 0;
            offsetY = 0;

            if (curRatio > aimRatio)
            {
                // 绘图框比图像栏位宽，图像显示有大黑边出现
                actualWidth = (int)(pBShowImage.Height * aimRatio);
                actualHeight = pBShowImage.Height;
                offsetX = (pBShowImage.Width - actualWidth) / 2;
            }
            else
            {
                // 绘图框比图像栏位窄，图像显示有大黑边出现
                actualWidth = pBShowImage.Width;
                actualHeight = (int)(pBShowImage.Width / aimRatio);
                offsetY = (pBShowImage.Height - actualHeight) / 2;
            }
            // 计算关键参数
            scaleX = (float)aimWidth / (float)actualWidth;
            scaleY = (float)aimHeight / (float)actualHeight;
            return new Rectangle(offsetX, offsetY, actualWidth, actualHeight);
        }
        private TLine twoPts2Line(Point aScenStartPos, Point aScenEndPos)
        {
            // Both ends are converted to image pixels and clamped to the image, so the distance is
            // in image pixels; ends (0,0) and (3,4) give 5.
            TLine aLine = new TLine();
            aLine.startPt = this.scene2ImgPose(aScenStartPos);
            aLine.endPt = this.scene2ImgPose(aScenEndPos);

            double distanceScreen = Math.Pow((aLine.startPt.X - aLine.endPt.X), 2) + Math.Pow((aLine.startPt.Y - aLine.endPt.Y), 2);
            aLine.distance = (float)Math.Sqrt(distanceScreen);

            // 求直线与x轴夹角
            aLine.angle = CalculateLineAngle(aLine.startPt, aLine.endPt);



            return aLine;
        }

        private float PointDistance(Point a, Point b)
        {
            return (float)Math.Pow(Math.Pow((a.X - b.X), 2) + Math.Pow((a.Y - b.Y), 2), 0.5);
        }

        private float PointDistance(PointF a, PointF b)
        {
            return (float)Math.Pow(Math.Pow((a.X - b.X), 2) + Math.Pow((a.Y - b.Y), 2), 0.5);
        }

        /// <summary>
        /// 计算直线与x轴零向量夹角
        /// </summary>
        private float CalculateLineAngle(PointF start, PointF end)
        {
            //上图中鼠标拉取的直线起始终止坐标，计算直线角度以界面中心为轴心位置
            if (start.X - end.X == 0 && end.Y - start.Y > 0)
                return -90;
            else if (start.X - end.X == 0 && end.Y - start.Y < 0)
                return 90;

            start.X += pBShowImage.Width / 2;
            start.Y += pBShowImage.Height / 2;
            end.X += pBShowImage.Width / 2;
            end.Y += pBShowImage.Height / 2;

            // Vertical lines are handled above: -90 when the end is lower on screen, 90 when it is
            // higher. For the rest, x is the rise with screen y flipped and y is the run, and the
            // quadrant branches turn atan(x / y) into degrees measured counter-clockwise from the
            // positive x axis. Example: (0,0) to (10,-10) gives x=10, y=10 and 45; (0,0) to
            // (-10,-10) gives x=10, y=-10, atan(-1) = -45, plus 180 = 135.
            float x = start.Y - end.Y;
            float y = end.X - start.X;
            float k = x / y;
            if (x > 0 && y > 0)
            {
                return (float)(Math.Atan(k) / Math.PI * 180);
            }
            else if (x > 0 && y < 0)
            {
                return (float)(Math.Atan(k) / Math.PI * 180 + 180);
            }
            else if (x < 0 && y > 0)
            {
                return (float)(Math.Atan(k) / Math.PI * 180);
            }
            else if (x < 0 && y < 0)
            {
                return (float)(Math.Atan(k) / Math.PI * 180 - 180);
            }

            return 0;
        }

        #endregion

        private void CameraView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only file drops are accepted, and they are shown with the link effect.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Link;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void CameraView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only the first path of a multi-file drop is used; a directory is rejected with a
            // message.
            Array file = ((Array)e.Data.GetData(DataFormats.FileDrop));
            string fname = file.GetValue(0).ToString();
            FileInfo info = new FileInfo(fname);
            if ((info.Attributes & FileAttributes.Directory) != 0)
            {
                bcs.appShowMessage("拖拽图片不存在", 1);
                return;
            }
            if (this.dragDropSignal!=null)
            {
                this.dragDropSignal(fname);
            }
            else
            {
                bcs.appShowMessage("拖拽事件未委托", 1);
            }

        }
        #region 操作功能状态定义
        private void FuncStatusSwitch(TFuncStatusCommand aCommand)
        {
            // Each case clears the other drawing flags and sets its own. cmd_ModifyDetRegion sets
            // both detection flags, because editing runs through the detection drawing path.
            switch (aCommand)
            {
                case TFuncStatusCommand.cmd_GetROI:
                    _isMouseLocate = false;
                    _isPaintDetectRegion = false;
                    _isPaintEvaluateRegion = false;
                    _isModifyDetectRegion = false;
                    _isModifyROI = false;
                    _isPaintROI = true;
                    break;
                case TFuncStatusCommand.cmd_ModifyROI:
                    _isMouseLocate = false;
                    _isPaintDetectRegion = false;
                    _isPaintEvaluateRegion = false;
                    _isModifyDetectRegion = false;
                    _isPaintROI = false;
                    _isModifyROI = true;
                    break;
                case TFuncStatusCommand.cmd_GetDetRegion:
                    _isMouseLocate = false;
                    _isPaintEvaluateRegion = false;
                    _isModifyDetectRegion = false;
                    _isPaintROI = false;
                    _isModifyROI = false;
                    _isPaintDetectRegion = true;
                    // Starting to draw a region collapses its outline and hides its labels; the
                    // left release in MouseUpOnPictureBoxDrawEvent shows the labels again when the
                    // region is open.
                    detRegionRectangle.Size = new Size(0, 0);
                    detRegionRectangle.labelName.Visible = false;
                    detRegionRectangle.LabelDefinition.Visible = false;
                    break;
                case TFuncStatusCommand.cmd_ModifyDetRegion:
                    _isMouseLocate = false;
                    _isPaintEvaluateRegion = false;
                    _isPaintROI = false;
                    _isModifyROI = false;
                    _isModifyDetectRegion = true;
                    _isPaintDetectRegion = true;
                    break;
                case TFuncStatusCommand.cmd_GetEvaRegion:
                    _isMouseLocate = false;
                    _isPaintDetectRegion = false;
                    _isModifyDetectRegion = false;
                    _isPaintROI = false;
                    _isModifyROI = false;
                    _isPaintEvaluateRegion = true;
                    evaRegionRectangle.Size = new Size(0, 0);
                    evaRegionRectangle.labelName.Visible = false;
                    evaRegionRectangle.LabelDefinition.Visible= false ;
                    break;
                case TFuncStatusCommand.cmd_MouseLocate:
                    _isPaintDetectRegion = false;
                    _isModifyDetectRegion = false;
                    _isPaintEvaluateRegion = false;
                    _isPaintROI = false;
                    _isModifyROI = false;
                    _isMouseLocate = true;
                    break;
                case TFuncStatusCommand.cmd_None:
                    _isMouseLocate = false;
                    _isPaintDetectRegion = false;
                    _isModifyDetectRegion = false;
                    _isPaintEvaluateRegion = false;
                    _isPaintROI = false;
                    _isModifyROI = false;
                    break;
            }
            // The delegate fires only on an actual change, after the flags are already set.
            if (this._curCommand != aCommand)
            {
                this._curCommand = aCommand;
                if (statusCmdChangedSignal != null)
                    statusCmdChangedSignal(this._curCommand);
            }
        }
        #endregion

        #region 控件布局
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components and, along with them, the refresh timer.
            if (disposing && (components != null))
            {
                components.Dispose();
                tmrUpdate.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the image box and the three layer boxes all start docked to fill, and
        /// pBDrawROI is the only box with mouse button and move handlers. The wheel reaches this
        /// control and pBDrawDetRegion, and the context menu holds the save item.
        /// CameraViewLoadEvent later re-parents the layers onto the image box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pBShowImage = new System.Windows.Forms.PictureBox();
            this.pBDrawDetRegion = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pBDrawROI = new System.Windows.Forms.PictureBox();
            this.pBDrawEvaRegion = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pBShowImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBDrawDetRegion)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBDrawROI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBDrawEvaRegion)).BeginInit();
            this.SuspendLayout();
            // 
            // pBShowImage
            // 
            this.pBShowImage.BackColor = System.Drawing.Color.White;
            this.pBShowImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBShowImage.Location = new System.Drawing.Point(0, 0);
            this.pBShowImage.Margin = new System.Windows.Forms.Padding(0);
            this.pBShowImage.Name = "pBShowImage";
            this.pBShowImage.Size = new System.Drawing.Size(300, 300);
            this.pBShowImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBShowImage.TabIndex = 0;
            this.pBShowImage.TabStop = false;
            this.pBShowImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pBShowImage_Paint);
            // 
            // pBDrawDetRegion
            // 
            this.pBDrawDetRegion.BackColor = System.Drawing.SystemColors.Control;
            this.pBDrawDetRegion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBDrawDetRegion.Location = new System.Drawing.Point(0, 0);
            this.pBDrawDetRegion.Margin = new System.Windows.Forms.Padding(0);
            this.pBDrawDetRegion.Name = "pBDrawDetRegion";
            this.pBDrawDetRegion.Size = new System.Drawing.Size(300, 300);
            this.pBDrawDetRegion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBDrawDetRegion.TabIndex = 1;
            this.pBDrawDetRegion.TabStop = false;
            this.pBDrawDetRegion.Paint += new System.Windows.Forms.PaintEventHandler(this.pBDrawDetRegion_Paint);
            this.pBDrawDetRegion.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MouseWheelOnAllViewEvent);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveImageToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(125, 26);
            // 
            // saveImageToolStripMenuItem
            // 
            this.saveImageToolStripMenuItem.Name = "saveImageToolStripMenuItem";
            this.saveImageToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.saveImageToolStripMenuItem.Text = "保存图片";
            this.saveImageToolStripMenuItem.Click += new System.EventHandler(this.SaveShowPicture);
            // 
            // pBDrawROI
            // 
            this.pBDrawROI.BackColor = System.Drawing.SystemColors.Control;
            this.pBDrawROI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBDrawROI.Location = new System.Drawing.Point(0, 0);
            this.pBDrawROI.Margin = new System.Windows.Forms.Padding(0);
            this.pBDrawROI.Name = "pBDrawROI";
            this.pBDrawROI.Size = new System.Drawing.Size(300, 300);
            this.pBDrawROI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBDrawROI.TabIndex = 2;
            this.pBDrawROI.TabStop = false;
            this.pBDrawROI.Paint += new System.Windows.Forms.PaintEventHandler(this.pBDrawROI_Paint);
            this.pBDrawROI.DoubleClick += new System.EventHandler(this.MouseDoubleClickOnPictureBoxDrawEvent);
            this.pBDrawROI.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownOnPictureBoxDrawEvent);
            this.pBDrawROI.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMoveOnPictureBoxDrawEvent);
            this.pBDrawROI.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpOnPictureBoxDrawEvent);
            // 
            // pBDrawEvaRegion
            // 
            this.pBDrawEvaRegion.BackColor = System.Drawing.SystemColors.Control;
            this.pBDrawEvaRegion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBDrawEvaRegion.Location = new System.Drawing.Point(0, 0);
            this.pBDrawEvaRegion.Margin = new System.Windows.Forms.Padding(0);
            this.pBDrawEvaRegion.Name = "pBDrawEvaRegion";
            this.pBDrawEvaRegion.Size = new System.Drawing.Size(300, 300);
            this.pBDrawEvaRegion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBDrawEvaRegion.TabIndex = 3;
            this.pBDrawEvaRegion.TabStop = false;
            this.pBDrawEvaRegion.Paint += new System.Windows.Forms.PaintEventHandler(this.pBDrawEvaRegion_Paint);
            // 
            // CameraView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(70)))));
            this.Controls.Add(this.pBDrawROI);
            this.Controls.Add(this.pBDrawEvaRegion);
            this.Controls.Add(this.pBShowImage);
            this.Controls.Add(this.pBDrawDetRegion);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CameraView";
            this.Size = new System.Drawing.Size(300, 300);
            this.Load += new System.EventHandler(this.CameraViewLoadEvent);
            this.SizeChanged += new System.EventHandler(this.CameraViewSizeChangeEvent);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CameraView_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CameraView_DragEnter);
            this.DoubleClick += new System.EventHandler(this.MouseDoubleClickOnPictureBoxDrawEvent);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MouseWheelOnAllViewEvent);
            ((System.ComponentModel.ISupportInitialize)(this.pBShowImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBDrawDetRegion)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBDrawROI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBDrawEvaRegion)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
