/*
 * Carries protocol frames over a TCP socket. Connect opens the link from a host string and a
 * ushort port and sets five-second send and receive timeouts. Send and Receive then move raw byte
 * runs through the shared NetworkStream, and Disconnect closes both handles and clears them.
 * Socket and I/O errors, timeouts included, come back as a false return rather than an exception,
 * so callers see a failed call and decide on retries themselves.
 */
using System;
using System.Linq;
using System.Net.Sockets;

namespace Oscilloscope
{
    class ProtocolMediaTCP:ProtocolMedia
    {
        TcpClient Client;
        NetworkStream ClientStream;

        public override bool Connect(object[] parameters)
        {
            if (parameters.Count() != 2)
                return false;

            if (parameters[0].GetType() != typeof(string))
                return false;
            
            // GetType must match exactly, so a port passed as a plain int literal such as 5000 is
            // rejected here; callers must pass a ushort.
            if (parameters[1].GetType() != typeof(ushort))
                return false;

            string ipAddress = (string)parameters[0];
            ushort port = (ushort)parameters[1];
            try
            {
                Client = new TcpClient();
                Client.Connect(ipAddress, port);
                // Timeouts are in milliseconds: a Read that gets no bytes for five seconds throws
                // IOException, which Receive turns into false.
                Client.ReceiveTimeout = 5000;
                Client.SendTimeout = 5000;
                ClientStream = Client.GetStream();
                ClientStream.ReadTimeout = 5000;
                ClientStream.WriteTimeout = 5000;
            }
            catch (SocketException)
            {
                return false;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            return true;
        }

        public override void Disconnect()
        {
            // Both handles are cleared after closing, so a second Disconnect, or one before any
            // Connect, does nothing.
            if(ClientStream != null)
                ClientStream.Close();
            
            ClientStream = null;

            if (Client != null)
                Client.Close();

            Client = null;
        }

        public override bool Send(byte[] command, uint cmdSize)
        {
            try
            {
                // ClientStream is set only by a successful Connect, so Send and Receive need one
                // first.
                ClientStream.Write(command, 0, (int)cmdSize);
            }
            catch (SocketException)
            {
                return false;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            return true;
        }

        public override bool Receive(byte[] response, ref uint rspSize)
        {
            try
            {
                // Read may return fewer bytes than asked for; rspSize is overwritten with the count
                // actually read. 0 means the peer closed the link, which is a failed receive.
                rspSize = (uint)ClientStream.Read(response, 0, (int)rspSize);
                if (rspSize == 0)
                    return false;
            }
            catch (SocketException)
            {
                return false;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            return true;
        }
    }
}
