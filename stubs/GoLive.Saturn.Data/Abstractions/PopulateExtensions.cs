// Stand-in for GoLive.Saturn.Data (not served by NuGet here): fills references with the loaded records that have their ids.
using GoLive.Saturn.Data.Entities;

namespace GoLive.Saturn.Data.Abstractions;

public static class PopulateExtensions
{
    public static void Populate<T>(this Ref<T> reference, IList<T> items) where T : Entity
    {
        var match = items.FirstOrDefault(e => e.Id == reference.Id);
        if (match is not null)
        {
            reference.Item = match;
        }
    }

    public static Task Populate<T>(this IList<Ref<T>> references, IList<T> items) where T : Entity
    {
        foreach (var reference in references)
        {
            reference.Populate(items);
        }
        return Task.CompletedTask;
    }
}
