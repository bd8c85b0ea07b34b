using System;
using System.Runtime.InteropServices;

namespace EigerPcClient.Managers
{
    /// <summary>
    /// 最後のユーザー入力からの経過時間
    /// </summary>
    public static class LastUserInput
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// Milliseconds since the last keyboard or mouse input, on the Environment.TickCount clock.
        /// </summary>
        public static uint GetIdleTickCount()
        {
            var info = new LASTINPUTINFO { cbSize = (uint)Marshal.SizeOf(typeof(LASTINPUTINFO)) };
            if (!GetLastInputInfo(ref info)) { return 0; }
            return (uint)Environment.TickCount - info.dwTime;
        }
    }
}
