/*
 * An award a user received, with its date and the name of the hop.
 */
namespace FENRADEX.MainWebsite.Web.Shared.DTO;

public class AwardedAwardLimitedDto
{
    public string? Name { get; set; }

    public DateTime AwardedOn { get; set; }

    public string? HopName { get; set; }
}
