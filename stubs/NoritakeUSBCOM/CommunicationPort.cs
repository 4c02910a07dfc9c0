// Stand-in for CommunicationPort of the module vendor's NoritakeUSBCOM library, which cannot be had
// here. It has only the members the Touch Level Tool calls, and its far end is the TouchModule
// stand-in of this folder instead of a USB COM port.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text.RegularExpressions;

namespace NoritakeUSBCOM
{
    public class CommunicationPort : IDisposable
    {
        private readonly string portName;
        private readonly Queue<byte> reply = new Queue<byte>();

        public CommunicationPort(string portName, int baudRate, Parity parity)
        {
            if (portName == null || !Regex.IsMatch(portName, "^COM[0-9]+$", RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("Not a COM port name: " + portName, "portName");
            }
            this.portName = portName;
        }

        public bool IsOpen { get; private set; }

        public int ReadTimeout { get; set; }

        /// <summary>Opens the port; it stays closed when no module answers on that name.</summary>
        public void Open()
        {
            IsOpen = string.Equals(portName, TouchModule.PortName, StringComparison.OrdinalIgnoreCase);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            byte[] command = new byte[count];
            Array.Copy(buffer, offset, command, 0, count);
            foreach (byte b in TouchModule.Receive(command)) reply.Enqueue(b);
        }

        public int ReadByte()
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            if (reply.Count == 0) throw new TimeoutException("The module sent nothing more.");
            return reply.Dequeue();
        }

        public void Close()
        {
            IsOpen = false;
            reply.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>Names of the ports a module is attached to.</summary>
        public string[] GetDeviceNames()
        {
            return new string[] { TouchModule.PortName };
        }
    }
}
