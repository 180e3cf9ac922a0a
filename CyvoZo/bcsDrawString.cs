/*
 * Two value types describe things to draw on an image. TDrawString holds a text, a position value,
 * a size and a brush, and TDetectRes holds one shape whose kind is chosen by drawType. Each set
 * method of TDetectRes writes drawType and the fields that shape uses, and falls back to a 3-pixel
 * LimeGreen pen when no pen is given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CyvoZo
{
    public struct TDrawString
    {
        public String textStr;
        public int pos;
        public int textSize;
        public Brush textColor;

        public TDrawString(String aStr, int aPos, Brush aBrush, int aTextSize = 0)
        {
            textStr = aStr;
            pos = aPos;
            textSize = aTextSize;
            textColor = aBrush;
        }
    }
    public struct TDetectRes
    {
        /// <summary>
        /// TDetectRes is a struct, so these methods change only the copy they are called on;
        /// calling one on a value read from a list or returned by a property leaves the stored
        /// value unchanged.
        /// </summary>
        public void setCrossPara(float aX, float aY, float aAngle, int aDrawSize, Pen aBrush = null)
        {
            drawType = 0;
            x = aX;
            y = aY;
            angle = aAngle;
            drawSize = aDrawSize;

            if (aBrush == null)
            {
                textColor = new Pen(Color.LimeGreen, 3);
            }
            else
            {
                textColor = aBrush;
            }

        }

        public void setCirclePara(float aX, float aY, float aR, Pen aBrush = null, SolidBrush aSolid = null)
        {
            drawType = 1;
            x = aX;
            y = aY;
            r = aR;

            if (aBrush == null)
            {
                textColor = new Pen(Color.LimeGreen, 3);
            }
            else
            {
                textColor = aBrush;
            }


            // A null fill keeps whatever brush the value already had.
            if (aSolid != null)
            {
                brush = aSolid;
            }

        }

        public void setCircleCrossPara(float aX, float aY, float aR, float aAngle, int aDrawSize, Pen aBrush = null)
        {
            drawType = 2;
            x = aX;
            y = aY;
            r = aR;
            angle = aAngle;
            drawSize = aDrawSize;

            if (aBrush == null)
            {
                textColor = new Pen(Color.LimeGreen, 3);
            }
            else
            {
                textColor = aBrush;
            }



        }

        public void setLinePara(PointF startPt, PointF endPt, Pen aBrush = null)
        {
            drawType = 3;
            // A new two-point list is made, with the start point first and the end point second.
            pointsList = new List<PointF>();
            pointsList.Add(startPt);
            pointsList.Add(endPt);
            if (aBrush == null)
            {
                textColor = new Pen(Color.LimeGreen, 3);
            }
            else
            {
                textColor = aBrush;
            }

        }

        public void setPointsPara(List<PointF> aPointsList, int aDrawSize, Pen aBrush = null)
        {
            drawType = 4;
            // The caller's list is kept by reference, so later changes to it are seen here.
            pointsList = aPointsList;
          
            if (aBrush == null)
            {
                textColor = new Pen(Color.LimeGreen, 3);
            }
            else
            {
                textColor = aBrush;
            }

        }

        /// <summary>
        /// Fields that a set method does not touch keep their earlier values; after setCirclePara
        /// and then setCrossPara, r still holds the radius.
        /// </summary>
        public float x;
        public float y;
        public float r;
        public float angle;
        public int drawSize;
        public int drawType; // 五个选项-- 0 十字 1 圆 2 圆外切十字 3 线 4 点集
        public List<PointF> pointsList;
        public Pen textColor;
        public SolidBrush brush;
    }
}
