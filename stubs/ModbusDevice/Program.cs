// Stand-in, written for this project, for a Modbus I/O device: runs ModbusServer on the address
// given on the command line (default 127.0.0.2; optional second argument: port, default 502) and
// takes typed commands that set its inputs, coils and holding registers.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace ModbusDevice
{
    public static class Program
    {
        private const string Help =
            "commands: input N 0|1 | coil N 0|1 | holding ADDR VALUE | show | quit   (numbers decimal or 0x hex)";

        public static int Main(string[] args)
        {
            var server = new ModbusServer(args.Length > 0 ? args[0] : "127.0.0.2", args.Length > 1 ? int.Parse(args[1]) : 502);
            server.CoilWritten += (address, on) => Console.WriteLine("coil " + address + " written " + (on ? 1 : 0));
            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Cannot listen on " + server.Address + ":" + server.Port + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("Modbus device listening on " + server.Address + ":" + server.Port);
            Console.WriteLine(Help);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                try
                {
                    switch (words[0].ToLowerInvariant())
                    {
                        case "input": server.DiscreteInputs[Number(words[1])] = Number(words[2]) != 0; break;
                        case "coil": server.Coils[Number(words[1])] = Number(words[2]) != 0; break;
                        case "holding": server.HoldingRegisters[Number(words[1])] = checked((ushort)Number(words[2])); break;
                        case "show": Show(server); break;
                        case "quit": server.Stop(); return 0;
                        default: Console.WriteLine(Help); break;
                    }
                }
                catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
                {
                    Console.WriteLine(Help);
                }
            }
            // stdin closed (e.g. started in the background): keep serving until the process is stopped
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static int Number(string text) =>
            text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.Parse(text.Substring(2), NumberStyles.HexNumber)
                : int.Parse(text);

        private static void Show(ModbusServer server)
        {
            var all = Enumerable.Range(0, 0x10000);
            Console.WriteLine("inputs on: " + string.Join(" ", all.Where(i => server.DiscreteInputs[i])));
            Console.WriteLine("coils on: " + string.Join(" ", all.Where(i => server.Coils[i])));
            Console.WriteLine("holding registers not 0: " + string.Join(" ",
                all.Where(i => server.HoldingRegisters[i] != 0).Select(i => "0x" + i.ToString("X4") + "=0x" + server.HoldingRegisters[i].ToString("X4"))));
        }
    }
}
