using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.Rhodius.Domain;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Herald;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/Herald/Edit/{Id}")]
[Route("/Admin/Herald/View/{Id}")]
public partial class Form
{
}
