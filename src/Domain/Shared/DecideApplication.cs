namespace FENRADEX.MainWebsite.Web.Shared;

/// <summary>Body of a decision on an application; the client sends it without setting anything.</summary>
public class DecideApplication
{
}
