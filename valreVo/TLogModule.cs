/*
 * Enumerations used by the log view: display color themes, ordered log levels ending in eOff, and
 * numeric host and embedded software codes.
 */
namespace valreVo
{
    public enum TLogColorTheme
    {
        eBright,
        eDark,
        eCustom
    }

    /// <summary>
    /// TLogView casts TLogLevelRef values to this type by number, so member order matters.
    /// </summary>
    public enum TLogLevel
    {
        eTrace,
        eDebug,
        eInfo,
        eWarn,
        eError,
        eCritical,
        eOff
    }

    /// <summary>
    /// 宿主软件类型定义。
    /// </summary>
    public enum THostSoftware
    {
        eCypWeld = 0,
        eOther = 999
    }

    /// <summary>
    /// 嵌入软件类型定义。
    /// </summary>
    public enum TEmbeddedSoftware
    {
        eBCVWeldTrack = 0,
        eOther = 999
    }
}
