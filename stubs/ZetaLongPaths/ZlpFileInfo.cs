// Stand-in for the ZetaLongPaths package (not served by any registry here).
// Only what Moses calls: ZlpFileInfo(path).Length and .LastWriteTime, read through System.IO.FileInfo.
using System;
using System.IO;

namespace ZetaLongPaths
{
    public class ZlpFileInfo
    {
        private readonly FileInfo info;

        public ZlpFileInfo(string path)
        {
            info = new FileInfo(path);
        }

        public long Length
        {
            get { return info.Length; }
        }

        public DateTime LastWriteTime
        {
            get { return info.LastWriteTime; }
        }
    }
}
