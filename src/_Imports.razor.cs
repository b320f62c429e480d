using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client;

/// <summary>
/// Holds no members of its own.
/// </summary>
public class _Imports : ComponentBase
{
}
