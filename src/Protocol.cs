/*
 * Defines framing constants and a transport abstraction with a serial port implementation. Callers
 * must Connect before Send or Receive and may Disconnect afterwards. Send and Receive report
 * failure as false rather than throwing for the exceptions they catch. The serial version opens
 * the port at 8 data bits, one stop bit, no parity and no handshake. Reads and writes time out
 * after five seconds, and a timeout is also reported as false.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Ports;

namespace Oscilloscope
{
    class Constants
    {
        /// <summary>
        /// This constant is not read anywhere in the shown code.
        /// </summary>
        public const uint DATA_FRAME_LENGTH = 32768U;
        public const byte DATA_START_TOKEN = 0xAA;
        public const byte DATA_END_TOKEN = 0xBB;
        public const byte DATA_ESCAPE_TOKEN = 0x1B;
        /// <summary>
        /// The two CRC bytes that close every frame.
        /// </summary>
        public const uint DATA_CHECK_LENGTH = 2U;
    }

    abstract class ProtocolMedia
    {
        /// <summary>
        /// Each implementation decides how to read the parameters array, and false means the
        /// connection was not made.
        /// </summary>
        public abstract bool Connect(object[] parameters);
        public abstract void Disconnect();
        public abstract bool Send(byte[] command, uint cmdSize);
        /// <summary>
        /// On entry rspSize gives the number of bytes to read into response, and on success it is
        /// replaced with the number of bytes actually read.
        /// </summary>
        public abstract bool Receive(byte[] response, ref uint rspSize);
    }

    class ProtocolMediaSerial : ProtocolMedia
    {
        private System.IO.Ports.SerialPort SerialPort;

        public override bool Connect(object[] parameters)
        {
            // The serial version expects exactly two items, the port name followed by the baud
            // rate.
            if (parameters.Count() != 2) { return false; }
            if (parameters[0].GetType() != typeof(string)) { return false; }
            // The checks compare exact runtime types, so a boxed int such as 115200 is rejected
            // and only 115200U passes.
            if (parameters[1].GetType() != typeof(uint)) { return false; }
            string pName = (string)parameters[0];
            uint pBaud = (uint)parameters[1];
            try
            {
                SerialPort = new System.IO.Ports.SerialPort();
                // A baud rate above int.MaxValue becomes negative after the cast, and the setter
                // then throws ArgumentOutOfRangeException, which is caught below.
                SerialPort.BaudRate = (int)pBaud;
                SerialPort.PortName = pName;
                SerialPort.DataBits = 8;
                SerialPort.StopBits = System.IO.Ports.StopBits.One;
                SerialPort.Parity = System.IO.Ports.Parity.None;
                SerialPort.Handshake = System.IO.Ports.Handshake.None;
                SerialPort.DtrEnable = false;
                SerialPort.RtsEnable = false;
                SerialPort.ReadTimeout = 5000;
                SerialPort.WriteTimeout = 5000;
                // If Open throws, the field still holds the unopened port, and later Send or
                // Receive calls fail with InvalidOperationException, returning false.
                SerialPort.Open();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            return true;
        }

        public override void Disconnect()
        {
            if (SerialPort != null)
            {
                SerialPort.Close();
            }
            // With the field cleared, a later Send or Receive throws NullReferenceException, which
            // none of their catches handle.
            SerialPort = null;
        }

        public override bool Send(byte[] command, uint cmdSize)
        {
            try
            {
                // If cmdSize is larger than command.Length, Write throws ArgumentException and the
                // method returns false.
                SerialPort.Write(command, 0, (int)cmdSize);
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
            return true;
        }

        public override bool Receive(byte[] response, ref uint rspSize)
        {
            try
            {
                // Read returns as soon as any bytes are available, so rspSize can come back
                // smaller than requested. It throws TimeoutException only when no byte arrives
                // within five seconds.
                rspSize = (uint)SerialPort.Read(response, 0, (int)rspSize);
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
            return true;
        }
    }
}
