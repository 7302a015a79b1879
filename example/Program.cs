/*
 * Opens a serial port from a mode string, drives each Module1 call once and prints the results.
 * Pripojeno, pDTR, pRTS and pTXD are each set right after the call they mirror. Main returns 1
 * when the open fails and 0 otherwise.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using static System.Console;
using static WindowsApplication1.Module1;

namespace WindowsApplication1
{
    /// <summary>
    /// The example caller: uses each call of Module1 once and keeps its fields in step.
    /// </summary>
    [StandardModule]
    sealed internal class Program
    {
        public static int Main(string[] args)
        {
            // Both arguments are optional, and any that is missing falls back to a default mode or
            // text.
            string mode = args.Length > 0 ? args[0] : "COM1:9600,N,8,1";
            string text = args.Length > 1 ? args[1] : "Hello";
            // OPENCOM takes mode by ref, so Pripojeno below holds whatever mode holds after the
            // call, and a result of 0 means failure.
            if (OPENCOM(ref mode) == 0)
            {
                WriteLine("OPENCOM " + mode + " failed: error " + Marshal.GetLastWin32Error());
                return 1;
            }
            Pripojeno = mode;
            BUFFERSIZE(4096);
            TIMEOUTS(100);
            WriteLine("Open: " + Pripojeno);
            REALTIME();
            // TIMEINIT starts the clock that TIMEREAD reports in milliseconds, so the printed time
            // covers both the send and the read.
            TIMEINIT();
            SENDSTRING(ref text);
            WriteLine("OUTBUFFER: " + OUTBUFFER());
            WriteLine("READSTRING: " + READSTRING() + " after " + TIMEREAD() + " ms");
            SENDBYTE(65);
            DELAY(10);
            WriteLine("INBUFFER: " + INBUFFER());
            WriteLine("READBYTE: " + READBYTE());
            CLEARBUFFER();
            WriteLine("CLEARBUFFER, INBUFFER: " + INBUFFER());
            NORMALTIME();
            DTR(1);
            pDTR = true;
            RTS(0);
            pRTS = false;
            TXD(1);
            pTXD = true;
            WriteLine("CTS " + CTS() + ", DSR " + DSR() + ", RI " + RI() + ", DCD " + DCD() + ", INPUTS " + INPUTS());
            CLOSECOM();
            Pripojeno = "";
            WriteLine("Closed");
            return 0;
        }
    }
}
