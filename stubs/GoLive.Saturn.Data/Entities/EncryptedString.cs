// Stand-in for GoLive.Saturn.Data (not served by NuGet here): a secret held as its decoded text.
namespace GoLive.Saturn.Data.Entities;

public class EncryptedString
{
    public string? Decoded { get; set; }

    public bool Populated { get; set; }
}
