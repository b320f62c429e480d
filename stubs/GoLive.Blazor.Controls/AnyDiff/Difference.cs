// Stand-in for GoLive.AnyDiff (not served by NuGet here): one value that differs between two objects.
namespace GoLive.AnyDiff;

public class Difference(string path, int? arrayIndex, object? leftValue, object? rightValue)
{
    // Property names from the root, joined with dots.
    public string Path { get; } = path;

    // The index within the innermost collection on the path, if any.
    public int? ArrayIndex { get; } = arrayIndex;

    public object? LeftValue { get; } = leftValue;

    public object? RightValue { get; } = rightValue;
}
