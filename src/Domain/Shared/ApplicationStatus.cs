/*
 * Wraps the application status so it travels as a JSON object.
 */
namespace FENRADEX.MainWebsite.Web.Shared;

public class ApplicationStatus
{
    public ApplicationStatusStatus Status { get; set; }
}
