// Stand-in for the GT touch display module (a device that cannot be had here). It answers the
// commands the Touch Level Tool sends, writes each command it receives to standard error as one
// line of hex, and takes its touch levels from a text file that is read again for every frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace NoritakeUSBCOM
{
    public static class TouchModule
    {
        /// <summary>The one port the module answers on.</summary>
        public const string PortName = "COM1";

        private const string ProductType = "GT800X480A-C903";
        private static readonly byte[] StatusHeader = { 0x28, 0x65, 0x40 };

        private static int threshold = 40;
        private static readonly Dictionary<int, int> memorySwitches = new Dictionary<int, int>();

        public static bool HidRunning { get; private set; } = true;

        /// <summary>The panel's width and height as the module spells them in its status replies.</summary>
        public static string Width { get; set; } = "800";
        public static string Height { get; set; } = "480";

        /// <summary>
        /// The touch levels file: GT_TOUCH_LEVELS, else touch-levels.txt beside this library.
        /// One line per sensor row, the first line being the highest row, levels separated by spaces.
        /// </summary>
        private static string LevelsPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GT_TOUCH_LEVELS");
                if (!string.IsNullOrEmpty(path)) return path;
                return Path.Combine(Path.GetDirectoryName(typeof(TouchModule).Assembly.Location), "touch-levels.txt");
            }
        }

        /// <summary>Takes one command and returns the module's reply bytes (none for a setting).</summary>
        public static byte[] Receive(byte[] command)
        {
            Console.Error.WriteLine(BitConverter.ToString(command).Replace('-', ' '));
            if (StartsWith(command, 0x1F, 0x28, 0x65, 0x40) && command.Length >= 5) return Status(command[4]);
            if (StartsWith(command, 0x1F, 0x4B, 0x70, 0x00) && command.Length >= 5) threshold = command[4];
            else if (StartsWith(command, 0x1F, 0x28, 0x65, 0x03) && command.Length >= 6) memorySwitches[command[4]] = command[5];
            else if (StartsWith(command, 0x1F, 0x50, 0x22, 0x00)) HidRunning = false;
            else if (StartsWith(command, 0x1F, 0x50, 0x22, 0x03)) HidRunning = true;
            else if (StartsWith(command, 0x1F, 0x4B, 0x70, 0xDB)) return Frame();
            return new byte[0];
        }

        private static bool StartsWith(byte[] command, params byte[] prefix)
        {
            return command.Length >= prefix.Length && command.Take(prefix.Length).SequenceEqual(prefix);
        }

        private static byte[] Status(byte item)
        {
            byte[] payload;
            switch (item)
            {
                case 0x01: payload = Ascii("0100"); break;
                case 0x02: payload = Ascii("0210"); break;
                case 0x30: payload = Ascii(ProductType); break;
                case 0x40: payload = Ascii(Width); break;
                case 0x41: payload = Ascii(Height); break;
                case 0x70: payload = Ascii("TOUCH PACKAGE 1"); break;
                case 0x71: payload = Ascii("0001"); break;
                case 0x72: payload = new byte[] { 8 }; break;
                case 0x73: payload = new byte[] { (byte)threshold }; break;
                case 0x74:
                    int[,] levels = ReadLevels();
                    byte columns = (byte)levels.GetLength(0), rows = (byte)levels.GetLength(1);
                    payload = new byte[] { 0, 0, columns, rows, columns, rows };
                    break;
                default: return new byte[0];
            }
            return StatusHeader.Concat(payload).ToArray();
        }

        private static byte[] Frame()
        {
            int[,] levels = ReadLevels();
            List<byte> frame = new List<byte> { (byte)'D', 0, 0, 0, 0, 0, 0, 0 };
            for (int column = 0; column < levels.GetLength(0); column++)
            {
                for (int row = 0; row < levels.GetLength(1); row++)
                {
                    frame.Add((byte)(levels[column, row] & 0xFF));
                    frame.Add((byte)((levels[column, row] >> 8) & 0xFF));
                }
            }
            return frame.ToArray();
        }

        /// <summary>Levels indexed [column, row], row 0 being the file's last line.</summary>
        private static int[,] ReadLevels()
        {
            string[][] lines = File.ReadAllLines(LevelsPath)
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(cells => cells.Length > 0).Take(26).ToArray();
            int rows = lines.Length, columns = Math.Min(41, lines.Max(cells => cells.Length));
            int[,] levels = new int[columns, rows];
            for (int row = 0; row < rows; row++)
            {
                string[] cells = lines[rows - 1 - row];
                for (int column = 0; column < columns && column < cells.Length; column++)
                {
                    levels[column, row] = int.Parse(cells[column]);
                }
            }
            return levels;
        }

        private static byte[] Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }
    }
}
