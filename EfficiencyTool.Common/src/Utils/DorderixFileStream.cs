using System;
using System.IO;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// A file being written that reports each block written.
    /// </summary>
    public class DorderixFileStream : FileStream
    {
        public DorderixFileStream(string path) : base(path, FileMode.Create, FileAccess.Write)
        {
        }

        /// <summary>
        /// Bytes written so far.
        /// </summary>
        public long CurrentSize { get; private set; }

        public event EventHandler Progress;

        public override void Write(byte[] array, int offset, int count)
        {
            base.Write(array, offset, count);
            CurrentSize += count;
            Progress?.Invoke(this, EventArgs.Empty);
        }
    }
}
