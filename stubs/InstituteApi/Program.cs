// Stands in for the institute's web API (App._strUrl): login, classes, recordings, live room, files and approvals.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Server.Kestrel.Core;

Program.Create(args).Run();

public partial class Program
{
	public static WebApplication Create(string[] args)
	{
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
		if (string.IsNullOrEmpty(builder.Configuration["urls"]))
			builder.WebHost.UseUrls("http://127.0.0.1:5080");
		builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
		// HTTP/1.1 only, the version of the app's requests.
		builder.WebHost.ConfigureKestrel(k => k.ConfigureEndpointDefaults(o => o.Protocols = HttpProtocols.Http1));
		builder.Services.ConfigureHttpJsonOptions(o =>
		{
			o.SerializerOptions.PropertyNameCaseInsensitive = true;
			o.SerializerOptions.PropertyNamingPolicy = null;
		});
		var app = builder.Build();
		var s = new State(Path.Combine(AppContext.BaseDirectory, "seed.json"));
		var api = app.MapGroup("/api/website");

		api.MapPost("/UserLogin", (Req? r, HttpRequest h) => s.Login(r ?? new Req(), Base(h)));
		api.MapPost("/LoginFastValidateUserCode", (Req? r) => s.LoginFast(r ?? new Req()));
		api.MapPost("/StudentClasses", (Req? r) => s.Classes(r ?? new Req()));
		api.MapPost("/ListOfRecordings", (Req? r) => s.Recordings(r ?? new Req()));
		api.MapPost("/LoginInAdobeMeetingRecording", (Req? r, HttpRequest h) => s.PlayRecording(r ?? new Req(), Base(h)));
		api.MapPost("/LoginInAdobeMeetingURL", (Req? r, HttpRequest h) => s.JoinLive(r ?? new Req(), Base(h)));
		api.MapPost("/StudentClassVideos", (Req? r, HttpRequest h) => s.Files(r ?? new Req(), Base(h)));
		api.MapPost("/UserChangePassword", (Req? r) => s.ChangePassword(r ?? new Req()));
		api.MapPost("/UserEmailRequired", (Req? r) => s.SendCode(r ?? new Req(), true));
		api.MapPost("/UserMobileRequired", (Req? r) => s.SendCode(r ?? new Req(), false));
		api.MapPost("/UserApprovalCodeCheck", (Req? r) => s.CheckCode(r ?? new Req()));
		api.MapPost("/ApplicationError", (Req? r) => s.Error(r ?? new Req()));

		app.MapGet("/play/{classId:int}/{crPath}", (int classId, string crPath, string? session) =>
			s.Page(session, classId, crPath) is string html ? Results.Content(html, "text/html; charset=utf-8") : Results.StatusCode(403));
		app.MapGet("/live/{classId:int}", (int classId, string? session) =>
			s.Page(session, classId, null) is string html ? Results.Content(html, "text/html; charset=utf-8") : Results.StatusCode(403));
		app.MapGet("/files/{classId:int}/{fileName}", (int classId, string fileName) =>
			s.FileBytes(classId, fileName) is byte[] b ? Results.Bytes(b, "application/octet-stream") : Results.NotFound());
		return app;
	}

	static string Base(HttpRequest h) => $"{h.Scheme}://{h.Host}{h.PathBase}";
}

// One request shape for every endpoint; each DTO of the client fills the fields it has.
public sealed class Req
{
	public string? Username { get; set; }
	public string? Password { get; set; }
	public string? DeviceInfo { get; set; }
	public int CompanyID { get; set; }
	public int PlatFormID { get; set; }
	public string? VersionString { get; set; }
	public string? UserCode { get; set; }
	public int ClassID { get; set; }
	public int ClassFolder { get; set; }
	public string? crPath { get; set; }
	public string? NewPassword { get; set; }
	public string? Email { get; set; }
	public string? Mobile { get; set; }
	public string? Code { get; set; }
	public bool EmailCheck { get; set; }
	public bool MobileCheck { get; set; }
	public string? Descr { get; set; }
	public string? Title { get; set; }
}

sealed class Seed
{
	public string MinVersion { get; set; } = "1.0";
	public List<SeedUser> Users { get; set; } = new();
	public List<SeedClass> Classes { get; set; } = new();
	public List<Enrollment> Enrollments { get; set; } = new();
}

sealed class SeedUser
{
	public string Username { get; set; } = "";
	public string? Password { get; set; }
	public string PasswordHash { get; set; } = "";
	public int CompanyID { get; set; }
	public string Family { get; set; } = "";
	public string? Mobile { get; set; } = "";
	public string Email { get; set; } = "";
	public bool EmailApprove { get; set; }
	public bool MobileApprove { get; set; }
	public string? UserCode { get; set; }
}

sealed class SeedClass
{
	public int ClassID { get; set; }
	public string ClassTitle { get; set; } = "";
	public string ClassTeacher { get; set; } = "";
	public string DarsTitle { get; set; } = "";
	public string GroupTitle { get; set; } = "";
	public string CourseTitle { get; set; } = "";
	public string AdobeClassCode { get; set; } = "0";
	public bool LiveNow { get; set; }
	public List<Recording> Recordings { get; set; } = new();
	public List<SeedFile> Files { get; set; } = new();
}

public sealed record Recording(string crName, string crTimeStart, string crTimeEnd, string crDateCreated, string crPath);

sealed class SeedFile
{
	public string Title { get; set; } = "";
	public string Descr { get; set; } = "";
	public string FileName { get; set; } = "";
	public int Size { get; set; }
	public string EncryptPassword { get; set; } = "";
	public byte[] Encrypted { get; set; } = Array.Empty<byte>();
}

sealed record Enrollment(string Username, int ClassID);

sealed class State
{
	readonly Seed seed;
	readonly Dictionary<string, SeedUser> users;
	readonly Dictionary<int, SeedClass> classes;
	readonly Dictionary<string, string> codes = new();
	readonly Dictionary<string, (string User, int ClassID, string? CrPath)> sessions = new();
	readonly List<(DateTime At, Req Error)> errors = new();

	public State(string seedPath)
	{
		seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
		foreach (var u in seed.Users) { u.PasswordHash = Hash(u.Password ?? ""); u.Password = null; }
		users = seed.Users.ToDictionary(u => u.Username, StringComparer.OrdinalIgnoreCase);
		classes = seed.Classes.ToDictionary(c => c.ClassID);
		foreach (var c in seed.Classes)
			foreach (var f in c.Files)
				f.Encrypted = MakeFile(c.ClassID, f);
	}

	static string Hash(string p) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(p)));
	static string Token() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

	// Pseudo-random content fixed by class and file name, encrypted as AES-256-CBC/PKCS7, key = SHA-256(UTF-8 password), IV first.
	static byte[] MakeFile(int classId, SeedFile f)
	{
		var plain = new byte[f.Size];
		new Random(BitConverter.ToInt32(SHA256.HashData(Encoding.UTF8.GetBytes($"{classId}/{f.FileName}")))).NextBytes(plain);
		using var aes = Aes.Create();
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(f.EncryptPassword));
		aes.GenerateIV();
		return [.. aes.IV, .. aes.EncryptCbc(plain, aes.IV, PaddingMode.PKCS7)];
	}

	static bool TooOld(string? v, string min) =>
		!Version.TryParse(v != null && v.Contains('.') ? v : v + ".0", out var x) || x < Version.Parse(min);

	SeedUser? Auth(Req r) =>
		r.Username != null && users.TryGetValue(r.Username, out var u) && u.UserCode != null && u.UserCode == r.UserCode ? u : null;

	SeedClass? Enrolled(SeedUser u, int classId) =>
		seed.Enrollments.Any(e => e.ClassID == classId && string.Equals(e.Username, u.Username, StringComparison.OrdinalIgnoreCase))
			&& classes.TryGetValue(classId, out var c) ? c : null;

	SeedUser? CheckPassword(Req r) =>
		r.Username != null && users.TryGetValue(r.Username, out var u) && u.CompanyID == r.CompanyID
			&& u.PasswordHash == Hash(r.Password ?? "") ? u : null;

	public object Login(Req r, string baseUrl)
	{
		lock (this)
		{
			if (TooOld(r.VersionString, seed.MinVersion))
				return Fail("نسخه برنامه قدیمی است. لطفا نسخه جدید را نصب کنید.", $"{baseUrl}/app/ClassApp.apk");
			if (CheckPassword(r) is not SeedUser u)
				return Fail("نام کاربری یا رمز عبور اشتباه است.", "");
			u.UserCode = Token();
			return new { intValue = 1, stringValue = u.UserCode, u.Family, u.Mobile, u.Email, EmailApprove = (bool?)u.EmailApprove, MobileApprove = (bool?)u.MobileApprove, LinkApplication = "" };
		}
	}

	static object Fail(string msg, string link) =>
		new { intValue = 0, stringValue = msg, Family = "", Mobile = "", Email = "", EmailApprove = (bool?)null, MobileApprove = (bool?)null, LinkApplication = link };

	public object LoginFast(Req r)
	{
		lock (this)
			return CheckPassword(r) is SeedUser u && !TooOld(r.VersionString, seed.MinVersion)
				? new { intValue = 1, stringValue = u.UserCode ?? "" }
				: new { intValue = 0, stringValue = "نام کاربری یا رمز عبور اشتباه است." };
	}

	public object Classes(Req r)
	{
		lock (this)
		{
			if (Auth(r) is not SeedUser u) return Array.Empty<object>();
			return seed.Classes.Where(c => Enrolled(u, c.ClassID) != null).Select(c => new
			{
				c.ClassID, c.ClassTitle, c.ClassTeacher, c.DarsTitle, c.GroupTitle, c.CourseTitle, c.AdobeClassCode,
				HasVideo = c.Files.Count > 0, HasOffline = c.Recordings.Count > 0, HasOnline = c.LiveNow
			}).ToList();
		}
	}

	public List<Recording> Recordings(Req r)
	{
		lock (this)
			return Auth(r) is SeedUser u && Enrolled(u, r.ClassID) is SeedClass c && c.AdobeClassCode == r.ClassFolder.ToString()
				? c.Recordings : new List<Recording>();
	}

	public object PlayRecording(Req r, string baseUrl)
	{
		lock (this)
		{
			if (Auth(r) is not SeedUser u || Enrolled(u, r.ClassID) is not SeedClass c)
				return new { intValue = 0, stringValue = "شما در این کلاس ثبت نام نکرده اید." };
			if (c.Recordings.All(x => x.crPath != r.crPath))
				return new { intValue = 0, stringValue = "جلسه ضبط شده یافت نشد." };
			var token = Token();
			sessions[token] = (u.Username, c.ClassID, r.crPath);
			return new { intValue = 1, stringValue = $"{baseUrl}/play/{c.ClassID}/{Uri.EscapeDataString(r.crPath!)}?session={token}" };
		}
	}

	public object JoinLive(Req r, string baseUrl)
	{
		lock (this)
		{
			if (Auth(r) is not SeedUser u || Enrolled(u, r.ClassID) is not SeedClass c)
				return new { intValue = 0, stringValue = "شما در این کلاس ثبت نام نکرده اید." };
			if (!c.LiveNow)
				return new { intValue = 0, stringValue = "کلاس در حال حاضر برگزار نمی شود." };
			var token = Token();
			sessions[token] = (u.Username, c.ClassID, null);
			return new { intValue = 1, stringValue = $"{baseUrl}/live/{c.ClassID}?session={token}" };
		}
	}

	public string? Page(string? session, int classId, string? crPath)
	{
		lock (this)
		{
			if (session == null || !sessions.TryGetValue(session, out var v) || v.ClassID != classId || v.CrPath != crPath) return null;
			var c = classes[classId];
			var what = crPath == null ? "کلاس آنلاین" : c.Recordings.First(x => x.crPath == crPath).crName;
			return $"<!DOCTYPE html><html dir=\"rtl\"><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(c.ClassTitle)}</title></head>"
				+ $"<body><h1>{WebUtility.HtmlEncode(c.ClassTitle)}</h1><p>{WebUtility.HtmlEncode(what)} - {WebUtility.HtmlEncode(c.ClassTeacher)}</p>"
				+ $"<p>{WebUtility.HtmlEncode(v.User)}</p></body></html>";
		}
	}

	public object Files(Req r, string baseUrl)
	{
		lock (this)
		{
			if (Auth(r) is not SeedUser u || Enrolled(u, r.ClassID) is not SeedClass c) return Array.Empty<object>();
			return c.Files.Select(f =>
			{
				var address = $"{baseUrl}/files/{c.ClassID}/{Uri.EscapeDataString(f.FileName)}";
				return new
				{
					c.ClassID, f.Title, f.Descr, FileAddress = address, FileName = address[(address.LastIndexOf('/') + 1)..],
					FileSize = $"{f.Encrypted.Length / 1048576}MB", f.EncryptPassword
				};
			}).ToList();
		}
	}

	public byte[]? FileBytes(int classId, string fileName) =>
		classes.TryGetValue(classId, out var c) ? c.Files.FirstOrDefault(f => f.FileName == fileName)?.Encrypted : null;

	public bool ChangePassword(Req r)
	{
		lock (this)
		{
			if (Auth(r) is not SeedUser u || r.NewPassword == null || r.NewPassword.Length < 6) return false;
			u.PasswordHash = Hash(r.NewPassword);
			return true;
		}
	}

	static string CodeKey(string user, bool email, string address) => $"{user.ToLowerInvariant()}|{(email ? "E" : "M")}|{address.Trim().ToLowerInvariant()}";

	// A real server e-mails or texts the code; here it goes to the console.
	public bool SendCode(Req r, bool email)
	{
		lock (this)
		{
			var address = email ? r.Email : r.Mobile;
			if (Auth(r) is not SeedUser u || string.IsNullOrWhiteSpace(address)) return false;
			if (email ? !address.Contains('@') : address.Length != 11 || !address.All(char.IsAsciiDigit)) return false;
			var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
			codes[CodeKey(u.Username, email, address)] = code;
			Console.WriteLine($"{(email ? "E-mail" : "SMS")} to {address.Trim()} for {u.Username}: code {code}");
			return true;
		}
	}

	public bool CheckCode(Req r)
	{
		lock (this)
		{
			var address = r.EmailCheck ? r.Email : r.MobileCheck ? r.Mobile : null;
			if (Auth(r) is not SeedUser u || string.IsNullOrWhiteSpace(address)) return false;
			var key = CodeKey(u.Username, r.EmailCheck, address);
			if (!codes.TryGetValue(key, out var code) || code != r.Code?.Trim()) return false;
			codes.Remove(key);
			if (r.EmailCheck) { u.Email = address.Trim(); u.EmailApprove = true; }
			else { u.Mobile = address.Trim(); u.MobileApprove = true; }
			return true;
		}
	}

	public bool Error(Req r)
	{
		lock (this)
		{
			errors.Add((DateTime.Now, r));
			Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} ApplicationError {r.Code} {r.Title} user={r.Username}: {r.Descr}");
			return true;
		}
	}
}
