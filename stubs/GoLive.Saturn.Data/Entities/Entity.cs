// Stand-in for GoLive.Saturn.Data (not served by NuGet here): base of every stored record.
namespace GoLive.Saturn.Data.Entities;

public abstract class Entity
{
    public string? Id { get; set; }
}
