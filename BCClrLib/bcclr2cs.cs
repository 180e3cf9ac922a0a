using CyvoZo;

namespace BCClrLib
{
    /// <summary>
    /// The program's message queue, as bcs.appShowMessage, bcs.appGetMessage and LogServer reach
    /// it. csUse hands every call on to one shared TLogSharp.
    /// </summary>
    public class bcclr2cs
    {
        public static class csUse
        {
            private static readonly TLogSharp mLogSharp = new TLogSharp();

            public static void APPshowMessage(string msg, int type)
            {
                mLogSharp.addLog(msg, type);
            }

            /// <summary>
            /// Returns the oldest message and sets *type to its type; with none waiting, *type is
            /// -1.
            /// </summary>
            public static unsafe string APPgetMessage(int* type)
            {
                string msg;
                int aType;
                mLogSharp.getMsg(out msg, out aType);
                *type = aType;
                return msg;
            }
        }
    }
}
