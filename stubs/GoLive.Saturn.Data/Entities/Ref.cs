// Stand-in for GoLive.Saturn.Data (not served by NuGet here): a reference to another record by id, with the record itself once populated.
using System.Diagnostics.CodeAnalysis;

namespace GoLive.Saturn.Data.Entities;

public class Ref<T> where T : Entity
{
    public Ref()
    {
    }

    public Ref(string? id)
    {
        Id = id;
    }

    public Ref(T item)
    {
        Id = item.Id;
        Item = item;
    }

    public T? Item { get; set; }

    public string? Id { get; set; }

    public string Type => typeof(T).Name;

    /// <summary>Two references are equal when they point at the same record (the pickers rebuild them from the id).</summary>
    public override bool Equals(object? obj) => obj is Ref<T> other && other.Id == Id;

    public override int GetHashCode() => Id?.GetHashCode() ?? 0;

    [return: NotNullIfNotNull(nameof(item))]
    public static implicit operator Ref<T>?(T? item) => item is null ? null : new Ref<T>(item);
}
