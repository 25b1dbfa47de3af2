// Stand-in for the phone: starts the app on the stand-in platform and runs the screen's commands
// from standard input. Settings: TELNENO_SERVER (the app's server), TELNENO_HOME (where the app's
// Properties are kept between runs), TELNENO_POSITION (lat,lon of the GPS fix).
using System;
using System.IO;
using TelneNo.Models;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = Environment.GetEnvironmentVariable("TELNENO_SERVER") ?? "http://127.0.0.1:8077/";
            if (!server.EndsWith("/"))
                server += "/";
            string home = Environment.GetEnvironmentVariable("TELNENO_HOME")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".telneno");

            var main = new MainThread();
            var progress = PhoneSetup.Start(main, home);
            // The address in Constants.cs is never called: the app talks to TELNENO_SERVER.
            Constants.baseUrl = server + "api/TournamentAPI";
            Constants.imgBaseUrl = server;

            var screen = new Screen(main, progress);
            main.Post(_ => new TelneNo.App(), null);
            screen.Settle();
            screen.Print();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                try
                {
                    if (!screen.Execute(line))
                        break;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.GetBaseException().Message);
                    screen.Settle();
                }
                screen.Print();
            }
            return 0;
        }
    }
}
