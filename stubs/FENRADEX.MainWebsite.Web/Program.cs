// Stand-in for the site's web server, which is not part of this repository and cannot be had here:
// it renders the client's Host page, serves the WebAssembly client, and answers the client's /api
// calls from memory (nothing is kept between runs), with a Discord sign-in stand-in (SignIn.cs).
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.Tokens;

namespace FENRADEX.MainWebsite.Web;

public class StandInServer
{
    public const string Herald = "Herald", Recruitment = "Recruitment";

    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        // Serves the client's files from the build output, as `dotnet run` needs in any environment.
        builder.WebHost.UseStaticWebAssets();
        builder.Services.AddRazorComponents().AddInteractiveWebAssemblyComponents();
        builder.Services.AddSingleton<Store>();
        builder.Services.AddSingleton<Accounts>();
        builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer();
        builder.Services.AddOptions<JwtBearerOptions>(JwtBearerDefaults.AuthenticationScheme).Configure<Accounts>((options, accounts) =>
        {
            options.MapInboundClaims = false;
            options.TokenValidationParameters = new TokenValidationParameters
            {
                IssuerSigningKey = accounts.Key, ValidateIssuer = false, ValidateAudience = false,
                RoleClaimType = "role", NameClaimType = "unique_name"
            };
        });
        builder.Services.AddAuthorizationBuilder()
            .AddPolicy(Herald, p => p.RequireRole(Herald))
            .AddPolicy(Recruitment, p => p.RequireRole(Recruitment));

        var app = builder.Build();
        app.Services.GetRequiredService<Accounts>();
        // An unknown address outside the API gets the site, whose router says there is nothing there.
        app.UseWhen(c => !c.Request.Path.StartsWithSegments("/api"), a => a.UseStatusCodePagesWithReExecute("/"));
        app.UseRouting();
        app.UseAuthentication();
        app.UseAuthorization();
        app.UseAntiforgery();
        app.MapStaticAssets();
        app.MapRazorComponents<FENRADEX.MainWebsite.Web.Client.Host>().AddInteractiveWebAssemblyRenderMode();

        app.MapSignIn();
        app.MapCrud<FENRADEX.Dratalix.Domain.Location>("Location", Recruitment, Recruitment);
        app.MapApplications();
        app.MapExams();
        app.MapCourses();
        app.MapCatalogues();
        app.MapHops();
        app.MapDossier();
        app.MapHeralds();

        app.Run();
    }
}
