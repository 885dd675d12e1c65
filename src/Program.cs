/*
 * Writes 1000 blocks of 160 identical bytes to a serial port after a five-second pause, waiting
 * before each block until CTS is asserted and logging the running total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;

namespace ConsoleApplication2
{
    class Program
    {
        static SerialPort port = new SerialPort() { PortName = "COM2", Handshake = Handshake.RequestToSend, BaudRate = 230400, DataBits = 8, Parity = Parity.None, StopBits = StopBits.One };
        static void Main(string[] args)
        {
            port.Open();
            var buffer = new List<byte>();

            Thread.Sleep(5000);

            long numBytes = 0;
            for (int i = 0; i < 1000; i++)
            {
                // Checked once per second; without CTS the loop never ends.
                while (!port.CtsHolding)
                {
                    Thread.Sleep(1000);
                    Console.WriteLine("Cts OFF, sleeping {0}ms", 1000);
                }
                Console.WriteLine("Cts ON");

                buffer.Clear();
                // Fill value cycles through 165 to 174; for i = 12 it is 165 + 2 = 167.
                buffer.AddRange(Enumerable.Repeat((byte)(165 + i % 10), 160));
                port.Write(buffer.ToArray(), 0, buffer.Count);

                // Reaches 160000 after the last block.
                numBytes += 160;
                Console.WriteLine("Bytes sent: {0}", numBytes);
                Thread.Sleep(50);
            }
            Thread.Sleep(1000);
            port.Close();


        }
    }
}
