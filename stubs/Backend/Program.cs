// Stand-in for the WelveRel server (accounts, tokens, tickets, media, feeds): ASP.NET Core minimal API, in memory, seeded from seed.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

public static class BackendServer
{
    const int TokenSeconds = 3600;
    static readonly string[] Languages = { "de", "fr", "it", "en" };

    class Account { public string EMail, Password, FirstName, LastName, Language; }
    class Ticket { public string Code, Owner, DateAdded; }
    class Media
    {
        public string Id, Owner, TicketCode, Title, ContentType, ThumbType = "image/png", DateAdded;
        public bool IsClip, Published;
        public byte[] Data, Thumb;
    }
    class Body { public string FirstName { get; set; } public string LastName { get; set; } public string EMail { get; set; } public string Password { get; set; } public string Language { get; set; } public string TicketCode { get; set; } public string OldPassword { get; set; } public string NewPassword { get; set; } public string Code { get; set; } }

    class Store
    {
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, (string EMail, DateTime Expires)> Tokens = new Dictionary<string, (string, DateTime)>();
        public readonly Dictionary<string, Ticket> Tickets = new Dictionary<string, Ticket>();
        public readonly List<Media> Media = new List<Media>();
        public JsonElement Events, PartnerVideos;
        public int NextId = 1;
    }

    public static WebApplication Create(string url, string seedPath = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
        builder.WebHost.UseUrls(url);
        builder.WebHost.ConfigureKestrel(k => k.Limits.MaxRequestBodySize = 256L << 20);
        builder.Services.Configure<FormOptions>(o => o.MultipartBodyLengthLimit = 256L << 20);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        var s = Seed(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));

        IResult Error(int code, string message) => Results.Json(new { ErrorCode = code, ErrorMessage = message }, statusCode: 400);
        IResult Ok(object o = null) => Results.Json(o ?? new { });
        string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        string Base(HttpContext c) => c.Request.Scheme + "://" + c.Request.Host + "/";
        async Task<Body> Read(HttpContext c) { try { return await c.Request.ReadFromJsonAsync<Body>() ?? new Body(); } catch (Exception) { return new Body(); } }
        string Token(HttpContext c)
        {
            string h = c.Request.Headers.Authorization.ToString();
            return h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? h.Substring(7).Trim() : "";
        }
        Account User(HttpContext c)
        {
            lock (s) return s.Tokens.TryGetValue(Token(c), out var t) && t.Expires > DateTime.UtcNow ? s.Accounts[t.EMail] : null;
        }
        IResult NamesAndLanguage(Body b)
        {
            if (string.IsNullOrWhiteSpace(b.FirstName)) return Error(1003, "First name missing");
            if (string.IsNullOrWhiteSpace(b.LastName)) return Error(1004, "Last name missing");
            return Languages.Contains(b.Language) ? null : Error(1005, "Language not supported");
        }
        IResult Authorized(HttpContext c, Func<Account, IResult> f) { var a = User(c); if (a == null) return Results.Unauthorized(); lock (s) return f(a); }
        object TicketsOf(Account a) => s.Tickets.Values.Where(t => t.Owner == a.EMail).Select(t => new { t.Code, t.DateAdded }).ToList();
        object Data(HttpContext c, Media m)
        {
            string u = Base(c) + "media/" + m.Id + "/";
            return new
            {
                m.Id, m.Title, FileURI = u + "file", ThumbURI = u + "thumb",
                StreamURI = m.ContentType.StartsWith("video/") ? u + "stream" : null,
                m.DateAdded, m.Published, m.ContentType, Source = m.IsClip ? "Clip" : "Footage",
                WebViewURI = m.Published ? Base(c) + "share/" + m.Id : null
            };
        }
        bool Mine(Account a, Media m) => m.IsClip ? s.Tickets[m.TicketCode].Owner == a.EMail : m.Owner == a.EMail;
        IResult ClaimTicket(string code, string email)
        {
            if (string.IsNullOrEmpty(code) || !s.Tickets.TryGetValue(code, out var t)) return Error(3000, "Ticket code unknown");
            if (t.Owner != null) return Error(3001, "Ticket code already taken");
            t.Owner = email; t.DateAdded = Now();
            foreach (var m in s.Media.Where(m => m.TicketCode == code)) m.DateAdded = t.DateAdded;
            return null;
        }

        app.MapPost("api/account", async (HttpContext c) =>
        {
            var b = await Read(c);
            string email = (b.EMail ?? "").Trim();
            string[] parts = email.Split('@');
            lock (s)
            {
                if (parts.Length != 2 || parts[0] == "" || !parts[1].Contains('.') || parts[1].StartsWith('.') || parts[1].EndsWith('.')) return Error(1000, "E-mail address invalid");
                if ((b.Password ?? "").Length < 6) return Error(1001, "Password must have at least 6 characters");
                if (s.Accounts.ContainsKey(email)) return Error(1002, "E-mail address already taken");
                if (NamesAndLanguage(b) is IResult invalid) return invalid;
                if (!string.IsNullOrEmpty(b.TicketCode) && ClaimTicket(b.TicketCode, email) is IResult error) return error;
                s.Accounts[email] = new Account { EMail = email, Password = b.Password, FirstName = b.FirstName.Trim(), LastName = b.LastName.Trim(), Language = b.Language };
                return Results.Json(new { }, statusCode: 201);
            }
        });

        app.MapPost("api/login", async (HttpContext c) =>
        {
            var b = await Read(c);
            lock (s)
            {
                if (string.IsNullOrWhiteSpace(b.EMail) || string.IsNullOrEmpty(b.Password)) return Error(4001, "E-mail address or password missing");
                if (!s.Accounts.TryGetValue(b.EMail.Trim(), out var a)) return Error(4002, "User not found");
                if (a.Password != b.Password) return Error(4000, "Wrong password");
                string token = Guid.NewGuid().ToString("N");
                s.Tokens[token] = (a.EMail, DateTime.UtcNow.AddSeconds(TokenSeconds));
                return Ok(new { AuthUserInfo = new { a.Language, a.FirstName, a.LastName, a.EMail, Tickets = TicketsOf(a), access_token = token, expiresIn = TokenSeconds } });
            }
        });

        app.MapGet("api/account", (HttpContext c) => Authorized(c, a => Ok(new { UserInfoObject = new { a.Language, a.FirstName, a.LastName, a.EMail, Tickets = TicketsOf(a) } })));

        app.MapPut("api/account", async (HttpContext c) =>
        {
            var b = await Read(c);
            return Authorized(c, a =>
            {
                if (NamesAndLanguage(b) is IResult invalid) return invalid;
                a.FirstName = b.FirstName.Trim(); a.LastName = b.LastName.Trim(); a.Language = b.Language;
                return Ok();
            });
        });

        app.MapPost("api/account/password", async (HttpContext c) =>
        {
            var b = await Read(c);
            return Authorized(c, a =>
            {
                if (b.OldPassword != a.Password) return Error(2000, "Old password wrong");
                if (b.NewPassword == a.Password) return Error(2001, "New password is the old one");
                if ((b.NewPassword ?? "").Length < 6) return Error(1001, "Password must have at least 6 characters");
                a.Password = b.NewPassword;
                string current = Token(c);
                foreach (var t in s.Tokens.Where(t => t.Value.EMail == a.EMail && t.Key != current).ToList()) s.Tokens.Remove(t.Key);
                return Ok();
            });
        });

        app.MapPost("api/account/password-reset", async (HttpContext c) =>
        {
            var b = await Read(c);
            lock (s)
            {
                if (string.IsNullOrWhiteSpace(b.EMail)) return Error(4001, "E-mail address missing");
                if (!s.Accounts.TryGetValue(b.EMail.Trim(), out var a)) return Error(4002, "User not found");
                Console.WriteLine("MAIL to " + a.EMail + ": WelveRel password reset. Hello " + a.FirstName + ", open "
                    + Base(c) + "password-reset/" + Guid.NewGuid().ToString("N") + " to choose a new password.");
                return Ok();
            }
        });

        app.MapPost("api/tickets", async (HttpContext c) =>
        {
            var b = await Read(c);
            return Authorized(c, a => ClaimTicket(b.Code, a.EMail) ?? Ok(new { TicketOwnershipStatus = "personal" }));
        });

        app.MapGet("api/tickets/{code}", (string code) =>
        {
            lock (s) return s.Tickets.TryGetValue(code, out var t)
                ? Ok(new { TicketOwnershipStatus = t.Owner == null ? "none" : "personal" })
                : Error(3000, "Ticket code unknown");
        });

        app.MapGet("api/media", (HttpContext c) => Authorized(c, a =>
            Ok(new { MediaList = s.Media.Where(m => Mine(a, m)).OrderBy(m => m.IsClip ? 0 : 1).Select(m => Data(c, m)).ToList() })));

        app.MapPost("api/media", async (HttpContext c) =>
        {
            if (User(c) == null) return Results.Unauthorized();
            IFormCollection form = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : null;
            IFormFile file = form?.Files["file"], thumb = form?.Files["thumbnail"];
            string type = form?["ContentType"].ToString() ?? "";
            if (file == null || file.Length == 0) return Error(5000, "Upload failed: the file is empty");
            if (!type.StartsWith("image/") && !type.StartsWith("video/")) return Error(5001, "Content type not supported");
            if (thumb == null || thumb.Length == 0) return Error(5002, "Thumbnail missing");
            byte[] Bytes(IFormFile f) { var ms = new MemoryStream(); f.CopyTo(ms); return ms.ToArray(); }
            var data = Bytes(file);
            var thumbData = Bytes(thumb);
            return Authorized(c, a =>
            {
                string title = form["Title"].ToString();
                var m = new Media
                {
                    Id = (s.NextId++).ToString(), Owner = a.EMail, Title = title == "" ? file.FileName : title, ContentType = type,
                    DateAdded = Now(), Data = data, Thumb = thumbData,
                    ThumbType = thumb.ContentType != null && thumb.ContentType.StartsWith("image/") ? thumb.ContentType : "image/jpeg"
                };
                s.Media.Add(m);
                return Ok(new { MediaList = new[] { Data(c, m) } });
            });
        });

        app.MapDelete("api/media/{id}", (HttpContext c, string id) => Authorized(c, a =>
        {
            var m = s.Media.FirstOrDefault(x => x.Id == id);
            if (m != null && m.IsClip) return Error(6001, "Clips can not be deleted");
            if (m == null || m.Owner != a.EMail) return Error(6000, "Media not found in your footage");
            s.Media.Remove(m);
            return Ok();
        }));

        app.MapPost("api/media/{id}/publish", (HttpContext c, string id) => Authorized(c, a =>
        {
            var m = s.Media.FirstOrDefault(x => x.Id == id && Mine(a, x));
            if (m == null) return Error(-1, "Media not found");
            if (!m.IsClip) return Error(7000, "Footage can not be published");
            m.Published = true;
            return Ok();
        }));

        app.MapGet("api/events", (HttpContext c) =>
        {
            string lang = c.Request.Query["language"].ToString().ToLowerInvariant();
            if (!s.Events.TryGetProperty(lang, out _)) lang = "en";
            return Ok(new { Events = s.Events.GetProperty(lang) });
        });

        app.MapGet("api/bestof", (HttpContext c) =>
        {
            lock (s) return Ok(new { Videos = s.Media.Where(m => m.IsClip && m.Published).Select(m => Data(c, m)).ToList() });
        });

        app.MapGet("api/partner-videos", () => Ok(new { items = s.PartnerVideos.EnumerateArray().Select(v => new { clip = v }).ToList() }));

        IResult Serve(string id, Func<Media, IResult> f)
        {
            Media m;
            lock (s) m = s.Media.FirstOrDefault(x => x.Id == id);
            return m == null ? Results.NotFound() : f(m);
        }
        app.MapGet("media/{id}/file", (string id) => Serve(id, m => Results.File(m.Data, m.ContentType, m.Title)));
        app.MapGet("media/{id}/stream", (string id) => Serve(id, m => Results.File(m.Data, m.ContentType, enableRangeProcessing: true)));
        app.MapGet("media/{id}/thumb", (string id) => Serve(id, m => Results.File(m.Thumb, m.ThumbType)));
        app.MapGet("share/{id}", (HttpContext c, string id) => Serve(id, m => !m.Published ? Results.NotFound() : Results.Content(
            "<html><body><h1>" + System.Net.WebUtility.HtmlEncode(m.Title) + "</h1><video src=\"" + Base(c) + "media/" + m.Id + "/stream\" controls></video></body></html>", "text/html")));

        return app;
    }

    // seed.json: tickets [{code, clips: [{title, contentType, file}]}], clipThumb, events {language: [...]}, partnerVideos [...]
    static Store Seed(string path)
    {
        var s = new Store();
        string dir = Path.GetDirectoryName(Path.GetFullPath(path));
        var root = JsonDocument.Parse(File.ReadAllText(path)).RootElement.Clone();
        byte[] thumb = File.ReadAllBytes(Path.Combine(dir, root.GetProperty("clipThumb").GetString()));
        foreach (var t in root.GetProperty("tickets").EnumerateArray())
        {
            string code = t.GetProperty("code").GetString();
            s.Tickets[code] = new Ticket { Code = code };
            if (!t.TryGetProperty("clips", out var clips)) continue;
            foreach (var c in clips.EnumerateArray())
                s.Media.Add(new Media
                {
                    Id = (s.NextId++).ToString(), TicketCode = code, IsClip = true, Title = c.GetProperty("title").GetString(),
                    ContentType = c.GetProperty("contentType").GetString(), Thumb = thumb,
                    Data = File.ReadAllBytes(Path.Combine(dir, c.GetProperty("file").GetString()))
                });
        }
        s.Events = root.GetProperty("events");
        s.PartnerVideos = root.GetProperty("partnerVideos");
        return s;
    }
}

public static class Program
{
    public static void Main()
    {
        string url = Environment.GetEnvironmentVariable("WELVEREL_BACKEND_URL");
        BackendServer.Create(string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080" : url).Run();
    }
}
