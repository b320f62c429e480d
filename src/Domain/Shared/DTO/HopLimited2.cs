namespace FENRADEX.MainWebsite.Web.Shared.DTO;

/// <summary>A hop a user attended, with the points they got for it.</summary>
public class HopLimited2
{
    public string? Id { get; set; }

    public string? Title { get; set; }

    public DateTime HopDateTime { get; set; }

    public int PointsAwarded { get; set; }
}
