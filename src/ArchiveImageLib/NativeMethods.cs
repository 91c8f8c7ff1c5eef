using System;
using System.Runtime.InteropServices;

namespace ArchiveImageLib
{
    internal static class NativeMethods
    {
        [DllImport("kernel32")]
        internal static extern IntPtr LoadLibrary(string dllToLoad);
    }
}
