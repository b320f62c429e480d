// Part of the stand-in server: the in-memory store of every entity the API serves.
using System.Collections;
using System.Security.Claims;
using System.Text.Json;
using GoLive.Blazor.Controls;
using GoLive.Saturn.Data.Entities;
using FENRADEX.Rhodius.Domain.Discord;

namespace FENRADEX.MainWebsite.Web;

public class Store
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    private readonly Dictionary<Type, List<Entity>> items = new();

    public object Sync { get; } = new();

    public static string NewId() => Convert.ToHexString(Guid.NewGuid().ToByteArray())[..24].ToLowerInvariant();

    public List<T> All<T>() where T : Entity
    {
        lock (Sync) return List(typeof(T)).Cast<T>().ToList();
    }

    public T? Get<T>(string? id) where T : Entity => (T?)Get(typeof(T), id);

    private Entity? Get(Type type, string? id)
    {
        lock (Sync) return List(type).FirstOrDefault(e => e.Id == id);
    }

    /// <summary>Adds the item when its id is new, else replaces the stored one; server-owned properties named in <paramref name="keep"/> keep their stored values.</summary>
    public T Save<T>(T item, params string[] keep) where T : Entity
    {
        lock (Sync)
        {
            var list = List(typeof(T));
            var index = string.IsNullOrEmpty(item.Id) ? -1 : list.FindIndex(e => e.Id == item.Id);
            if (index < 0)
            {
                if (string.IsNullOrEmpty(item.Id)) item.Id = NewId();
                list.Add(item);
                return item;
            }
            foreach (var name in keep)
            {
                var property = typeof(T).GetProperty(name)!;
                property.SetValue(item, property.GetValue(list[index]));
            }
            list[index] = item;
            return item;
        }
    }

    public void Delete<T>(string id) where T : Entity
    {
        lock (Sync) List(typeof(T)).RemoveAll(e => e.Id == id);
    }

    private List<Entity> List(Type type)
    {
        if (!items.TryGetValue(type, out var list)) items[type] = list = new List<Entity>();
        return list;
    }

    public DiscordUser? Caller(ClaimsPrincipal user) => Get<DiscordUser>(user.FindFirstValue("sub"));

    /// <summary>One page of the items, filtered on their name-like text; Page and PageSize default to 1 and 20.</summary>
    public static PagedResponse<T> Page<T>(IEnumerable<T> source, int? page, int? pageSize, string? filter = null)
    {
        var size = pageSize is > 0 ? pageSize.Value : 20;
        var number = page is > 0 ? page.Value : 1;
        var list = source.Where(i => string.IsNullOrWhiteSpace(filter) || Names(i!).Any(n => n.Contains(filter, StringComparison.OrdinalIgnoreCase))).ToList();
        return new PagedResponse<T>
        {
            Page = number, PageSize = size, Total = list.Count,
            PageCount = Math.Max(1, (list.Count + size - 1) / size),
            Data = list.Skip((number - 1) * size).Take(size).ToList()
        };
    }

    private static readonly string[] NameProperties = ["Name", "Title", "DisplayName", "GlobalName", "Username", "Nickname", "ShipName"];

    private static IEnumerable<string> Names(object item) =>
        NameProperties.Select(n => item.GetType().GetProperty(n)?.GetValue(item) as string).OfType<string>();

    /// <summary>A copy of the reply in which every <c>Ref&lt;T&gt;</c> carries its item from the store.</summary>
    public IResult Out<T>(T value)
    {
        if (value is null) return Results.Json<T?>(default, Json);
        var copy = JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, Json), Json)!;
        lock (Sync) Fill(copy, 3);
        return Results.Json(copy, Json);
    }

    private void Fill(object? value, int depth)
    {
        if (value is null || depth < 0 || value is string || value.GetType().IsPrimitive) return;
        if (value is IEnumerable list)
        {
            foreach (var element in list) Fill(element, depth);
            return;
        }
        var type = value.GetType();
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Ref<>))
        {
            var id = (string?)type.GetProperty("Id")!.GetValue(value);
            var stored = Get(type.GetGenericArguments()[0], id);
            if (stored is null) return;
            var item = JsonSerializer.Deserialize(JsonSerializer.Serialize<object>(stored, Json), stored.GetType(), Json);
            type.GetProperty("Item")!.SetValue(value, item);
            Fill(item, depth - 1);
            return;
        }
        if (type.Namespace?.StartsWith("FENRADEX") != true && type.Namespace?.StartsWith("GoLive") != true) return;
        foreach (var property in type.GetProperties().Where(p => p.GetIndexParameters().Length == 0 && !p.PropertyType.IsValueType))
            Fill(property.GetValue(value), depth);
    }
}
