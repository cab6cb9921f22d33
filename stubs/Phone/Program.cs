// Stand-in for the phone: reads taps from standard input, one button name per word, and prints
// the display after each line. At the end of input the phone puts the app to sleep, which saves.
using System;
using System.IO;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string store = Environment.GetEnvironmentVariable("CALCULATOR_STORE") ?? Path.Combine(Path.GetTempPath(), "calculator-store.txt");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--store") store = args[i + 1];
            }

            var phone = new PhoneHost(store);
            Console.Write(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                foreach (var word in words)
                {
                    Console.Write(phone.Input(word));
                }
                Console.Write(phone.Screen());
            }
            phone.Sleep();
            return 0;
        }
    }
}
