// Stand-in for the game's server, the ad server and Migme's sign-in and API, on loopback:
//   dotnet run --project stubs/server -- --urls http://127.0.0.1:8080
// It logs each request it takes to standard output, with its answer's status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class StandInServer
{
    static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");

    public static void Main(string[] args) { Build(args).Run(); }

    public static WebApplication Build(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();
        HashSet<string> codes = new HashSet<string>();
        HashSet<string> tokens = new HashSet<string>();

        app.Use(async (context, next) =>
        {
            HttpRequest r = context.Request;
            r.EnableBuffering();
            string body = await new StreamReader(r.Body).ReadToEndAsync();
            r.Body.Position = 0;
            await next(context);
            if (r.HasFormContentType) body = WebUtility.UrlDecode(body);
            Console.WriteLine((r.Method + " " + r.Path + WebUtility.UrlDecode(r.QueryString.Value) + " " + body).Replace("\n", "\\n") + " -> " + context.Response.StatusCode);
        });

        app.MapGet("/area51/traffic/banner.php", (HttpRequest r) =>
        {
            string list = "";
            foreach (string iklan in new[] { "kuis", "hadiah" })
            {
                list += "<list><url>https://ads.example/" + iklan + "</url><gambar>http://" + r.Host + "/area51/traffic/" + iklan + ".png</gambar></list>";
            }
            return Results.Content("<iklan>" + list + "</iklan>", "text/xml");
        });
        app.MapGet("/area51/traffic/{gambar}.png", () => Results.Bytes(blankPng, "image/png"));
        app.MapPost("/area51/KuisGalau/submitSoal.php", () => "terkirim");
        app.MapGet("/area51/hadiah/{page}", (HttpRequest r) => string.IsNullOrEmpty(r.Query["n"]) || string.IsNullOrEmpty(r.Query["e"]) ? "gagal" : "berhasil");
        app.MapGet("/area51/Galau/sseeee.php", () => "terkirim");

        // Redirects at once with a fresh code, with no sign-in step and no state parameter
        // returned, where an OAuth 2.0 authorization server authenticates the user and echoes
        // state.
        app.MapGet("/oauth/auth", (HttpRequest r) =>
        {
            string code = Guid.NewGuid().ToString("N");
            lock (codes) codes.Add(code);
            return Results.Redirect(r.Query["redirect_uri"] + "?code=" + code);
        });
        // Each code is accepted once; the answer carries only access_token, without the token_type
        // that OAuth 2.0 requires.
        app.MapPost("/oauth/token", (HttpRequest r) =>
        {
            string token = Guid.NewGuid().ToString("N");
            lock (codes) { if (!codes.Remove(r.Form["code"])) return Results.BadRequest(); }
            lock (tokens) tokens.Add(token);
            return Results.Json(new { access_token = token });
        });
        Func<HttpRequest, bool> bearer = r => { lock (tokens) return tokens.Contains(r.Headers.Authorization.ToString().Replace("Bearer ", "")); };
        app.MapGet("/datasvc/API/user/profile", (HttpRequest r) => bearer(r) ? Results.Json(new { data = new { id = "1001", username = "budi", externalEmail = "budi@example.com" } }) : Results.Unauthorized());
        app.MapPost("/datasvc/API/post/create", (HttpRequest r) => bearer(r) ? Results.Ok() : Results.Unauthorized());
        return app;
    }
}
