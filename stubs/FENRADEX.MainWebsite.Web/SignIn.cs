// Part of the stand-in server: Discord sign-in cannot be had here, so the users come from appsettings.json
// ("StandIn:Users") and the stand-in signs their tokens itself.
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using FENRADEX.Rhodius.Domain.Discord;
using Microsoft.IdentityModel.Tokens;

namespace FENRADEX.MainWebsite.Web;

public class StandInUser
{
    public string Id { get; set; } = "";
    public string Code { get; set; } = "";
    public long DiscordId { get; set; }
    public string Username { get; set; } = "";
    public string DisplayName { get; set; } = "";
    public List<string> Roles { get; set; } = new();
}

/// <summary>The users of the settings file, their current roles, and the tokens the stand-in issues.</summary>
public class Accounts
{
    private readonly IConfiguration configuration;
    private readonly ConcurrentDictionary<string, string> authKeys = new();
    public SymmetricSecurityKey Key { get; }
    public ConcurrentDictionary<string, HashSet<string>> Roles { get; } = new();

    public Accounts(IConfiguration configuration, Store store)
    {
        this.configuration = configuration;
        Key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(configuration["StandIn:SigningKey"]!));
        foreach (var user in Users())
        {
            Roles[user.Id] = user.Roles.ToHashSet();
            store.Save(ToDiscordUser(user, null));
        }
    }

    public List<StandInUser> Users() => configuration.GetSection("StandIn:Users").Get<List<StandInUser>>() ?? new();

    /// <summary>The settings' view of a user, keeping the points and rank of the stored one.</summary>
    public static DiscordUser ToDiscordUser(StandInUser user, DiscordUser? stored) => new()
    {
        Id = user.Id, DiscordId = user.DiscordId, Username = user.Username, DisplayName = user.DisplayName,
        GlobalName = user.DisplayName, Nickname = user.DisplayName, JoinedAt = stored?.JoinedAt ?? DateTime.UtcNow,
        Points = stored?.Points ?? 0, Rank = stored?.Rank
    };

    public string Token(DiscordUser user)
    {
        var claims = new List<Claim> { new("sub", user.Id), new("discord.id", user.DiscordId.ToString()), new("unique_name", user.DisplayName ?? "") };
        claims.AddRange(Roles.GetValueOrDefault(user.Id, []).Select(r => new Claim("role", r)));
        var token = new JwtSecurityToken(claims: claims, expires: DateTime.UtcNow.AddDays(1), signingCredentials: new SigningCredentials(Key, SecurityAlgorithms.HmacSha256));
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    public string IssueAuthKey(string userId)
    {
        var key = Store.NewId();
        authKeys[key] = userId;
        return key;
    }

    public string? UserForAuthKey(string key) => authKeys.GetValueOrDefault(key);

    public string Signature(string ssoKey, string exp) =>
        Convert.ToHexString(HMACSHA256.HashData(Key.Key, Encoding.UTF8.GetBytes($"{ssoKey}:{exp}")));
}

public static class SignIn
{
    public static void MapSignIn(this WebApplication app)
    {
        app.MapGet("/api/signin-discord-url", (HttpRequest request) => Results.Json($"{request.Scheme}://{request.Host}/stand-in/sign-in"));

        app.MapGet("/stand-in/sign-in", (Accounts accounts) =>
        {
            var html = new StringBuilder("<!DOCTYPE html><html><head><title>Sign in (stand-in)</title></head><body><h1>Sign in as</h1><ul>");
            foreach (var user in accounts.Users())
            {
                var exp = DateTimeOffset.UtcNow.AddMinutes(10).ToUnixTimeSeconds().ToString();
                var ssoKey = accounts.IssueAuthKey(user.Id);
                html.Append($"<li><a href=\"/signin-discord?code={WebUtility.UrlEncode(user.Code)}\">{WebUtility.HtmlEncode(user.DisplayName)}</a>")
                    .Append($" (<a href=\"/?authKey={accounts.IssueAuthKey(user.Id)}\">auth key</a>,")
                    .Append($" <a href=\"/?ssoKey={ssoKey}&amp;exp={exp}&amp;sig={accounts.Signature(ssoKey, exp)}\">single sign-on</a>)</li>");
            }
            return Results.Content(html.Append("</ul></body></html>").ToString(), "text/html");
        });

        app.MapGet("/api/signin-discord", (string? code, Accounts accounts, Store store) =>
        {
            var user = accounts.Users().FirstOrDefault(u => u.Code == code);
            return user is null ? Results.BadRequest("Unknown code") : Results.Json(new { token = accounts.Token(store.Get<DiscordUser>(user.Id)!) });
        });

        app.MapGet("/api/renew-token", (ClaimsPrincipal principal, Accounts accounts, Store store) =>
            store.Caller(principal) is { } user ? Results.Json(new { token = accounts.Token(user) }) : Results.Unauthorized()).RequireAuthorization();

        app.MapGet("/Authentication/ValidateToken/{key}", (string key, Accounts accounts, Store store) =>
            store.Get<DiscordUser>(accounts.UserForAuthKey(key)) is { } user ? Results.Json(new { token = accounts.Token(user) }) : Results.BadRequest());

        app.MapGet("/Authentication/ValidateSSOToken/{ssoKey}", (string ssoKey, string? exp, string? sig, Accounts accounts, Store store) =>
        {
            var valid = long.TryParse(exp, out var seconds) && DateTimeOffset.FromUnixTimeSeconds(seconds) > DateTimeOffset.UtcNow
                && string.Equals(sig, accounts.Signature(ssoKey, exp!), StringComparison.OrdinalIgnoreCase);
            return valid && store.Get<DiscordUser>(accounts.UserForAuthKey(ssoKey)) is { } user ? Results.Json(new { token = accounts.Token(user) }) : Results.BadRequest();
        });
    }
}
