using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TelneNo.DataHandlers;
using TelneNo.Models;
using Xamarin.Cognitive.Face;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelneNo.Tests
{
    /// <summary>
    /// The server stand-in on a free loopback port with a fresh data folder, and a fresh phone
    /// home; the phone runs as a process fed with commands, as a user runs it.
    /// </summary>
    public sealed class Session : IDisposable
    {
        static readonly string root = FindRoot();
        static readonly string config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        readonly string folder = Directory.CreateTempSubdirectory("telneno-test").FullName;
        readonly Process server;
        readonly string url;

        /// <summary>The phone's home folder: another name is another phone.</summary>
        public string PhoneHome { get; set; } = "phone";

        public Session()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            url = $"http://127.0.0.1:{port}/";
            server = Start("TournamentApi", "--urls " + url.TrimEnd('/'));
            server.StandardInput.Close();
            string ready = server.StandardOutput.ReadLine();
            Assert.Contains("listening", ready ?? server.StandardError.ReadToEnd());
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "TelneNo.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        Process Start(string project, string args)
        {
            var start = new ProcessStartInfo("dotnet", $"{Path.Combine(root, "stubs", project, "bin", config, "net10.0", project + ".dll")} {args}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = folder
            };
            start.Environment["TELNENO_DATA"] = Path.Combine(folder, "server");
            start.Environment["TELNENO_HOME"] = Path.Combine(folder, PhoneHome);
            start.Environment["TELNENO_SERVER"] = url;
            start.Environment["TELNENO_POSITION"] = "51.5,-0.12";
            return Process.Start(start);
        }

        /// <summary>The lines that log in from the login page, allowing the location.</summary>
        public static string[] Login(string user, string password) => new[] { "type Username " + user, "type Password " + password, "tap Login", "yes" };

        /// <summary>An input line that the phone only echoes; the server stops once it has.</summary>
        public const string StopServer = "stop-server";

        /// <summary>
        /// Runs the phone with these input lines; what it printed at the start, then for each
        /// command a chunk that begins with the command.
        /// </summary>
        public List<string> Phone(params string[] input)
        {
            var phone = Start("Phone", "");
            var output = new StringBuilder();
            foreach (string line in input)
            {
                phone.StandardInput.Write(line + "\n");
                if (line == StopServer)
                {
                    // The phone echoes a line as it takes it, when every earlier command has run.
                    phone.StandardInput.Flush();
                    string printed;
                    while ((printed = phone.StandardOutput.ReadLine()) != null && printed != "> " + StopServer)
                        output.Append(printed + "\n");
                    output.Append("> " + StopServer + "\n");
                    server.Kill(true);
                    server.WaitForExit();
                }
            }
            phone.StandardInput.Close();
            var rest = phone.StandardOutput.ReadToEndAsync();
            Assert.True(phone.WaitForExit(180_000), "the phone did not stop");
            output.Append(rest.Result);
            var screens = new List<string> { "" };
            foreach (string line in output.ToString().Split('\n'))
            {
                if (line.StartsWith("> "))
                    screens.Add("");
                screens[screens.Count - 1] += line.TrimEnd('\r') + "\n";
            }
            return screens;
        }

        /// <summary>A photo file for the camera and gallery questions.</summary>
        public string Photo(string name, string content)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>Calls the server as the app does, for what a test sets up first.</summary>
        public JToken Api(string apiName, object request)
        {
            string json = JsonConvert.SerializeObject(new EncryptValue { EncryptedValues = EncDnsStrings.EncryptString(JsonConvert.SerializeObject(request), Constants.encDecKey), APIName = apiName });
            using (var client = new HttpClient())
            {
                var response = client.PostAsync(url + "api/TournamentAPI", new StringContent(json, Encoding.UTF8, "application/json")).Result;
                var reply = JObject.Parse(EncDnsStrings.DecryptString(JsonConvert.DeserializeObject<EncryptValue>(response.Content.ReadAsStringAsync().Result).EncryptedValues, Constants.encDecKey));
                Assert.True((bool)reply["Header"]["Status"], (string)reply["Header"]["Msg"]);
                return reply["Body"];
            }
        }

        /// <summary>A member signed up with the face of <paramref name="photo"/>; their user id.</summary>
        public int Member(string name, string photo = null)
        {
            string faceID = photo == null ? null : FaceClient.Shared.DetectFacesInPhoto(File.OpenRead(photo)).Result[0].Id;
            return (int)Api("SignUp", new { FirstName = name, LastName = "Test", UserName = name, GameID = "G-" + name, Password = "pw" + name, Email = name + "@example.com", MobileNo = "0700", FaceID = faceID })["UserInfo"][0]["UserID"];
        }

        /// <summary>A league with these members; its id.</summary>
        public int League(string name, params int[] members)
        {
            int id = (int)Api("CreateTournament", new { TournamentID = 0, UserID = 1, TournamentName = name, TournamentDesc = name + " desc", TournamentRules = name + " rules", TournamentImageBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(name)) })["TournamentID"];
            Api("SaveUserInTournament", new { TournamentID = id, PerUserCredit = 50, GetUserID = string.Join(",", members), AdminID = 1 });
            return id;
        }

        /// <summary>A result: the winner made winRuns in winOvers, the loser loseRuns in loseOvers.</summary>
        public void Result(int league, int winner, int loser, string summary, int winRuns, double winOvers, int loseRuns, double loseOvers, int winWkts = 5, int loseWkts = 5)
        {
            var rows = new List<MatchResultDetailItem>
            {
                new MatchResultDetailItem { UserID = winner, IsWin = true, RunsScored = winRuns, OversPlayed = winOvers, RunsGiven = loseRuns, OversBowled = loseOvers, WktsTaken = winWkts, MatchSummary = summary },
                new MatchResultDetailItem { UserID = loser, IsWin = false, RunsScored = loseRuns, OversPlayed = loseOvers, RunsGiven = winRuns, OversBowled = winOvers, WktsTaken = loseWkts, MatchSummary = summary }
            };
            Api("MatchResultEditSave", new { MatchResult = rows, WinningUserID = winner, LosingUserID = loser, TournamentID = league, MatchNo = 0, UserID = 1 });
        }

        public void Dispose()
        {
            server.Kill(true);
            server.WaitForExit();
            Directory.Delete(folder, true);
        }
    }
}
