/*
 * Builds several GT1P command byte arrays and prints each one on the console as spaced hex after a
 * label. Each builder returns an array and passes its byte count through the out parameter, and
 * Print uses that count.
 */
using System;
using JaltaNex;

namespace GT1PExample
{
    /// <summary>Builds a few GT1P commands and prints each as hex.</summary>
    static class Program
    {
        static void Main()
        {
            GT1P gt = new GT1P();
            int count;
            Print("Threshold query", gt.productStatusSend(GT1P.ProductStatusItem.TouchThreshold_current, out count), count);
            Print("Set threshold 60", gt.TouchParameterSet(GT1P.TouchParameterSetItem.Threshold, 60, out count), count);
            Print("MEMSW 59 = 60", gt.memorySwitchWrite(GT1P.MemSwitch.TouchThreshold, 60, out count), count);
            Print("Brightness 300", gt.BacklightBrightnessSetting(300, out count), count);
            Print("Multi-touch 5", gt.Single_MultiTOuchMode(GT1P.Single_MultiTouchModeSelection.Multi5, out count), count);
            Print("Initialize", gt.Initialize(out count), count);
        }

        static void Print(string name, byte[] command, int count)
        {
            // The label is left-aligned in 18 characters. Only the first count bytes are printed,
            // and the dashes from BitConverter become spaces, so "Brightness 300" shows the
            // clamped command "1F 58 FF".
            Console.WriteLine("{0,-18}{1}", name, BitConverter.ToString(command, 0, count).Replace('-', ' '));
        }
    }
}
