using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("ValreDex.Tests.ByNameOrderer", "ValreDex.Tests")]

namespace ValreDex.Tests
{
    /// <summary>
    /// Runs the test classes in the order of their names, so those that read the message queue
    /// come before those that start a TLogView, which takes every message from then on.
    /// </summary>
    public class ByNameOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(x => x.DisplayName, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Keeps the program's settings, pictures, shared memory and uploads in a temporary folder,
    /// and puts the stand-ins of stubs/ on the PATH.
    /// </summary>
    internal static class TestEnv
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "ValreDex.Tests." + Process.GetCurrentProcess().Id);
        private static int mFolderNo;

        static TestEnv()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("VALREDEX_SHAREMEM", Path.Combine(Root, "sharemem"));
            Environment.SetEnvironmentVariable("VALREDEX_OSS", Path.Combine(Root, "oss"));
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public static void Init()
        {
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Root, "f" + Interlocked.Increment(ref mFolderNo));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A folder of 320x240 grey frames, one a list of red boxes; a box of width 0 is drawn as
        /// a hollow 60x60 square.
        /// </summary>
        public static string Frames(params Rectangle[][] frames)
        {
            string folder = NewFolder();
            for (int i = 0; i < frames.Length; i++)
            {
                using (Bitmap frame = new Bitmap(320, 240))
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(Color.Gray);
                    foreach (Rectangle box in frames[i])
                    {
                        if (box.Width == 0)
                        {
                            g.DrawRectangle(new Pen(Color.Red, 3), box.X, box.Y, 60, 60);
                        }
                        else
                        {
                            g.FillRectangle(Brushes.Red, box);
                        }
                    }
                    frame.Save(Path.Combine(folder, "frame" + i + ".png"));
                }
            }
            return folder;
        }

        /// <summary>
        /// Pumps the window messages until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs the action on a thread of its own, as the program's window runs: inside a test,
        /// Task.Factory.StartNew (TLogView) would take the test framework's scheduler.
        /// </summary>
        public static void OnOwnThread(Action action)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        public static byte[] ShareMem()
        {
            using (FileStream file = new FileStream(Environment.GetEnvironmentVariable("VALREDEX_SHAREMEM"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] bytes = new byte[72];
                file.Read(bytes, 0, bytes.Length);
                return bytes;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }
    }
}
