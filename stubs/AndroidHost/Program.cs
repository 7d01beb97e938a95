// Stand-in for the phone (Android's host), for running the app here: starts the app on this (the UI) thread, prints the screen, then one command a line from stdin.
using System;

namespace AndroidHost
{
    static class Program
    {
        static void Main()
        {
            var phone = new Phone();
            Console.Write(phone.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                if (line.Trim().Length > 0) Console.Write(phone.Command(line));
            System.Environment.Exit(0);
        }
    }
}
