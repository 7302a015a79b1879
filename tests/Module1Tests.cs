/*
 * Runs xUnit checks on Module1's port, line, timing and priority calls. Port tests open through
 * Open, which asserts that OPENCOM returns 1 and then sets a 50 ms timeout and a 4096-byte buffer.
 * Only OpensAndCloses calls CLOSECOM.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Xunit;
using static WindowsApplication1.Module1;

namespace WindowsApplication1
{
    // One class, as the port is shared by the whole process.
    public class Module1Tests
    {
        private static void Open(string mode = "COM1:9600,N,8,1")
        {
            Assert.Equal(1, OPENCOM(ref mode));
            TIMEOUTS(50);
            BUFFERSIZE(4096);
        }

        [Fact]
        public void OpensAndCloses()
        {
            string bad = "COM1:9600,X,8,1";
            // An unknown parity letter makes OPENCOM return 0 and leaves 22 as the last Win32
            // error.
            Assert.Equal(0, OPENCOM(ref bad));
            Assert.Equal(22, Marshal.GetLastWin32Error());
            Open();
            DTR(1);
            Assert.Equal(1, DSR());
            CLOSECOM();
            Assert.Equal(0, DSR());
        }

        [Fact]
        public void SendsAndReceives()
        {
            Open();
            SENDBYTE(200);
            string text = "AB";
            SENDSTRING(ref text);
            Assert.Equal(200, READBYTE());
            Assert.Equal("AB", READSTRING());
            // Once both queued values are read, an empty input gives -1 from READBYTE and an empty
            // string from READSTRING.
            Assert.Equal(-1, READBYTE());
            Assert.Equal("", READSTRING());
        }

        [Fact]
        public void WatchesAndClearsBuffers()
        {
            Open("COM2:1200,E,7,2");
            BUFFERSIZE(2);
            string text = "abc";
            SENDSTRING(ref text);
            Assert.True(OUTBUFFER() > 0);
            // The delay is three characters of 11 bits each (start, 7 data, parity and 2 stop) at
            // 1200 baud: 33 / 1200 s = 27.5 ms.
            DELAY(27.5);
            Assert.Equal(0, OUTBUFFER());
            Assert.Equal(2, INBUFFER());
            CLEARBUFFER();
            Assert.Equal(0, INBUFFER());
        }

        [Fact]
        public void DrivesOutputLines()
        {
            Open();
            DTR(1);
            TXD(-1);
            Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { CTS(), DSR(), RI(), DCD() });
            DTR(0);
            Assert.Equal(0, DCD());
        }

        [Fact]
        public void ReadsInputLines()
        {
            Open();
            RTS(1);
            TXD(1);
            Assert.Equal(5, INPUTS());
            DTR(1);
            Assert.Equal(15, INPUTS());
        }

        [Fact]
        public void TimesAndWaits()
        {
            TIMEINIT();
            DELAY(30);
            // TIMEREAD keeps counting from the same TIMEINIT, so after both delays it must reach
            // at least 30 + 20 = 50 ms.
            Assert.True(TIMEREAD() >= 30);
            DELAY(20);
            Assert.True(TIMEREAD() >= 50);
        }

        [Fact]
        public void RaisesAndRestoresPriority()
        {
            REALTIME();
            Assert.Equal(ProcessPriorityClass.RealTime, Process.GetCurrentProcess().PriorityClass);
            NORMALTIME();
            Assert.Equal(ProcessPriorityClass.Normal, Process.GetCurrentProcess().PriorityClass);
        }
    }
}
