using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The Windows clipboard. Each call runs on an STA thread and is retried (times, delay in ms)
    /// while another program holds the clipboard.
    /// </summary>
    public static class ClipboardUtil
    {
        public static string GetText()
        {
            return GetClipboardText(3, 50) ?? "";
        }

        public static void SetText(string text)
        {
            Run(() => Clipboard.SetText(text ?? ""), 3, 50);
        }

        public static Image GetImage()
        {
            return GetClipboardImage(3, 50);
        }

        public static void SetImage(this Image image, int times, int delay)
        {
            Run(() => Clipboard.SetImage(image), times, delay);
        }

        public static void SetDataObject(object data, bool copy, int times, int delay)
        {
            Run(() => Clipboard.SetDataObject(data, copy), times, delay);
        }

        public static StringCollection GetFileDropList()
        {
            return GetClipboardFileDropList(3, 50) ?? new StringCollection();
        }

        /// <summary>
        /// Puts the files on the clipboard; with isAddition they join the files already there.
        /// </summary>
        public static void SetFileDropList(List<string> files, bool isAddition)
        {
            var list = new StringCollection();
            if (isAddition)
            {
                list.AddRange(GetFileDropList().Cast<string>().ToArray());
            }
            list.AddRange(files.Where(x => !list.Contains(x)).ToArray());
            Run(() => Clipboard.SetFileDropList(list), 3, 50);
        }

        public static void Clear()
        {
            Run(Clipboard.Clear, 3, 50);
        }

        public static string GetClipboardText(int times, int delay)
        {
            return Run(() => Clipboard.ContainsText() ? Clipboard.GetText() : null, times, delay);
        }

        public static Image GetClipboardImage(int times, int delay)
        {
            return Run(() => Clipboard.ContainsImage() ? Clipboard.GetImage() : null, times, delay);
        }

        public static StringCollection GetClipboardFileDropList(int times, int delay)
        {
            return Run(() => Clipboard.ContainsFileDropList() ? Clipboard.GetFileDropList() : null, times, delay);
        }

        public static Stream GetClipboardAudioStream(int times, int delay)
        {
            return Run(() => Clipboard.ContainsAudio() ? Clipboard.GetAudioStream() : null, times, delay);
        }

        private static void Run(System.Action action, int times, int delay)
        {
            Run<object>(() =>
            {
                action();
                return null;
            }, times, delay);
        }

        private static T Run<T>(Func<T> func, int times, int delay)
        {
            for (var i = 1; ; i++)
            {
                try
                {
                    return OnSta(func);
                }
                catch (Exception) when (i < Math.Max(1, times))
                {
                    Thread.Sleep(delay);
                }
            }
        }

        private static T OnSta<T>(Func<T> func)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                return func();
            }
            T result = default;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    result = func();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw error;
            }
            return result;
        }
    }
}
