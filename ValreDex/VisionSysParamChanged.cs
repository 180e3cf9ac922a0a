/*
 * Bit values recording whether camera parameters, camera count, or both changed.
 */
using System.Windows.Forms;

namespace ValreDex
{
    internal enum VisionSysParamChanged
    {
        noChange = 0x00000000,
        cameraParamChange = 0x00000001,
        cameraNumChange = 0x00000002,
        /// <summary>
        /// Equals cameraParamChange and cameraNumChange combined: 1 | 2 = 3.
        /// </summary>
        cameraParamAndNumChange = 0x00000003
    };
};
