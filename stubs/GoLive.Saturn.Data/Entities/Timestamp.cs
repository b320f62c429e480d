// Stand-in for GoLive.Saturn.Data (not served by NuGet here): when a record was created and last changed.
namespace GoLive.Saturn.Data.Entities;

public class Timestamp
{
    public DateTime? CreatedDate { get; set; }

    public DateTime? LastModifiedDate { get; set; }
}
