/*
 * Shows a rectangle outline on a PictureBox as four LineControl strips, with a name label just
 * below it and a definition label inside its top-left corner. The constructor creates all six
 * controls and adds them to the PictureBox. After that, setting Location or Size stores the value
 * and lays out all six again through UpdateLinePositions. The property setters in the region
 * forward color, width and visibility to the child controls, and the getters read them back from
 * the top line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyvoZo
{
    public class ResizableRectangle
    {
        private Point location;
        private Size size;

        private PictureBox parentForm;
        /// <summary>
        /// InitializeLines replaces these instances in the constructor, and they are never added to
        /// the parent.
        /// </summary>
        private LineControl topLine = new LineControl();
        private LineControl bottomLine = new LineControl();
        private LineControl leftLine = new LineControl();
        private LineControl rightLine = new LineControl();
        public Label labelName;
        public Label LabelDefinition;

        /// <summary>
        /// parent must not be null, because InitializeLines adds every control to its Controls
        /// collection. Until Location or Size is first set, the lines keep the bounds a new control
        /// starts with.
        /// </summary>
        public ResizableRectangle(PictureBox parent, string labelNameString, string labelDefinitionString)
        {
            parentForm = parent;
            InitializeLines(labelNameString, labelDefinitionString);
        }

        private void InitializeLines(string labelNameString, string labelDefinitionString)
        {
            // 创建四条线
            topLine = new LineControl
            {
                Orientation = LineControl.LineOrientation.Horizontal,
                LineColor = Color.Black,
                LineWidth = 3
            };
            parentForm.Controls.Add(topLine);

            bottomLine = new LineControl
            {
                Orientation = LineControl.LineOrientation.Horizontal,
                LineColor = Color.Black,
                LineWidth = 3
            };
            parentForm.Controls.Add(bottomLine);

            leftLine = new LineControl
            {
                Orientation = LineControl.LineOrientation.Vertical,
                LineColor = Color.Black,
                LineWidth = 3
            };
            parentForm.Controls.Add(leftLine);

            rightLine = new LineControl
            {
                Orientation = LineControl.LineOrientation.Vertical,
                LineColor = Color.Black,
                LineWidth = 3
            };
            parentForm.Controls.Add(rightLine);

            labelName = new Label
            {
                Text = labelNameString,
                AutoSize = true,
                BackColor = Color.Transparent,
                ForeColor = System.Drawing.Color.Red
            };
            parentForm.Controls.Add(labelName);

            LabelDefinition = new Label
            {
                Text = labelDefinitionString,
                AutoSize = true,
                BackColor = Color.Transparent,
                ForeColor = System.Drawing.Color.Red
            };
            parentForm.Controls.Add(LabelDefinition);
        }

        /// <summary>
        /// Each side is a strip LineWidth thick along one edge, inside the box. With Location (10,
        /// 20), Size 100 by 50 and LineWidth 3: top is (10, 20, 100, 3), bottom y = 20 + 50 - 3 =
        /// 67, left is (10, 20, 3, 50), right x = 10 + 100 - 3 = 107. The name label goes to (13,
        /// 73) and the definition label to (13, 23).
        /// </summary>
        private void UpdateLinePositions()
        {

            topLine.SetBounds(location.X, location.Y, size.Width, this.LineWidth);
            bottomLine.SetBounds(location.X, location.Y + size.Height - this.LineWidth, size.Width, this.LineWidth);
            leftLine.SetBounds(location.X, location.Y, this.LineWidth, size.Height);
            rightLine.SetBounds(location.X + size.Width - this.LineWidth, location.Y, this.LineWidth, size.Height);

            labelName.Location = new System.Drawing.Point(location.X + this.LineWidth, location.Y + size.Height + this.LineWidth);
            LabelDefinition.Location = new System.Drawing.Point(location.X + this.LineWidth, location.Y + this.LineWidth);
        }

        /// <summary>
        /// Raises only the four lines; the two labels keep their z-order.
        /// </summary>
        public void bringToFront()
        {
            topLine.BringToFront();
            bottomLine.BringToFront();
            leftLine.BringToFront();
            rightLine.BringToFront();
        }

        #region 属性
        public bool LineVisible
        {
            set
            {
                topLine.Visible = value;
                bottomLine.Visible = value;
                leftLine.Visible = value;
                rightLine.Visible = value;

                labelName.Visible = value;
                LabelDefinition.Visible = value;
            }
            // Reads only the top line, so it reflects all six controls only while they are set
            // together through this setter.
            get
            {
                return topLine.Visible;
            }
        }

        public Color LineColor
        {
            set
            {
                topLine.LineColor = value;
                bottomLine.LineColor = value;
                leftLine.LineColor = value;
                rightLine.LineColor = value;

                labelName.ForeColor = value;
                LabelDefinition.ForeColor = value;
            }
            get { return topLine.LineColor; }
        }

        /// <summary>
        /// Setting this does not move the strips; the new thickness is used for layout the next
        /// time Location or Size changes.
        /// </summary>
        public int LineWidth
        {
            set
            {
                topLine.LineWidth = value;
                bottomLine.LineWidth = value;
                leftLine.LineWidth = value;
                rightLine.LineWidth = value;

                labelName.Width = value;
                LabelDefinition.Width = value;
            }
            get { return topLine.LineWidth; }
        }

        public Point Location
        {
            get { return location; }
            set
            {
                // Returning on an equal value avoids laying out six controls again when nothing
                // moved.
                if (location.Equals(value))
                {
                    return;
                }
                location = value;
                UpdateLinePositions();
            }
        }

        public Size Size
        {
            get { return size; }
            set
            {
                if (size.Equals(value))
                {
                    return;
                }
                size = value;
                UpdateLinePositions();
            }
        }
        #endregion
    }

}
