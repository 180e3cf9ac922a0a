/*
 * Plain holder of public fields with no behavior. The constructor assigns each field the same
 * value its initializer already gives, so a new instance has zeros and false everywhere except
 * showFrameRate and lowPixelScale, which are 1, and isNeedGetImg, which is true.
 */
using BCClrLib;
using System.Windows.Forms;

namespace CyvoZo
{
    public class TCameraPara
    {
        public int exploreTime;
        public int gain;
        public int gamma;
        public int brightness;
        public int showFrameRate = 1;
        public int rotation;
        public bool needReverseX;
        public bool needShowLowPixel;
        public int lowPixelScale = 1;
        public bool isAutoExposureModel;
        public bool isNeedGetImg = true;
        public double pixelLength;

        public TCameraPara()
        {
            exploreTime = 0;
            gain = 0;
            gamma = 0;
            brightness = 0;
            showFrameRate = 1;
            rotation = 0;
            needReverseX = false;
            needShowLowPixel = false;
            lowPixelScale = 1;
            isAutoExposureModel = false;
            isNeedGetImg = true;
            pixelLength = 0;
        }
    }
}
