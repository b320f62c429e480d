// Part of the stand-in server: what a hop's close-out leaves for the dossier, one per member and hop.
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.MainWebsite.Web;

public class HopResult : Entity
{
    public string HopId { get; set; } = "";
    public string UserId { get; set; } = "";
    public int Points { get; set; }
    public string? AwardId { get; set; }
    public DateTime On { get; set; }
}
