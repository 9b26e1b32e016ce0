// Stand-in for the Hammock REST library: only the upload progress arguments that WAMedia raises.
using System;

namespace Hammock
{
    public class FileProgressEventArgs : EventArgs
    {
        public long BytesWritten { get; set; }
        public long TotalBytes { get; set; }
    }
}
