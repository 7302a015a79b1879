/*
 * Declares the exported functions of the native RSCOM library as static methods that managed code
 * can call directly, and holds four public static fields as state shared across the program. Each
 * import is bound by its exact entry-point name, marshals strings as ANSI, and keeps the Win32
 * last error so a caller can read it with Marshal.GetLastWin32Error straight after the call. The
 * StandardModule attribute lets Visual Basic code call these members without naming the class.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace WindowsApplication1
{
    [StandardModule]
    sealed internal class Module1
    {
        /// <summary>
        /// Static, so the whole program shares one value; it is null until some caller assigns it.
        /// </summary>
        public static string Pripojeno;
        /// <summary>
        /// These three flags are static and start false. Nothing in this module sets or reads them,
        /// so their values come only from other code.
        /// </summary>
        public static bool pTXD;
        public static bool pDTR;
        public static bool pRTS;

        /// <summary>
        /// VBByRefStr passes the string by reference as an ANSI buffer and copies back whatever the
        /// native side writes into it, so the caller's OpenString variable can differ after the
        /// call.
        /// </summary>
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int OPENCOM([MarshalAs(UnmanagedType.VBByRefStr)] ref string OpenString);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void TIMEOUTS(int ms);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void BUFFERSIZE(int size);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void CLOSECOM();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void SENDBYTE(int Dat);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int READBYTE();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void SENDSTRING([MarshalAs(UnmanagedType.VBByRefStr)] ref string Dat);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern string READSTRING();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void CLEARBUFFER();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int INBUFFER();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int OUTBUFFER();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void DTR(int on);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void RTS(int on);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void TXD(int on);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int CTS();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int DSR();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RI();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int DCD();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int INPUTS();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void TIMEINIT();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern double TIMEREAD();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void DELAY(double ms);
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void REALTIME();
        [DllImport("RSCOM", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void NORMALTIME();
    }
}
