// Stand-in for the app's server, which can't be had here: POST /api/TournamentAPI takes the app's
// encrypted requests (the app's own EncDnsStrings and key) and answers them from a JSON file in
// TELNENO_DATA (default ~/.telneno-server), made from seed.json at the first start. GET /images/...
// serves the photos and logos the app uploaded. Address from --urls (default http://127.0.0.1:8077).
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TelneNo.DataHandlers;
using TelneNo.Models;

namespace TournamentApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("TELNENO_DATA")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".telneno-server");
            var store = new Store(data, Path.Combine(AppContext.BaseDirectory, "seed.json"));

            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (!args.Any(a => a.StartsWith("--urls")))
                builder.WebHost.UseUrls("http://127.0.0.1:8077");
            var app = builder.Build();

            app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(store.ImagesFolder),
                RequestPath = "/images",
                ServeUnknownFileTypes = true
            });

            app.MapPost("/api/TournamentAPI", async (HttpRequest request) =>
            {
                string body = await new StreamReader(request.Body).ReadToEndAsync();
                var envelope = JsonConvert.DeserializeObject<EncryptValue>(body);
                var reply = store.Handle(envelope.APIName, JObject.Parse(EncDnsStrings.DecryptString(envelope.EncryptedValues, Constants.encDecKey)));
                return Results.Content(JsonConvert.SerializeObject(new EncryptValue
                {
                    EncryptedValues = EncDnsStrings.EncryptString(reply, Constants.encDecKey),
                    APIName = envelope.APIName
                }), "application/json");
            });

            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("TournamentApi listening on " + string.Join(", ", app.Urls)));
            app.Run();
        }
    }
}
