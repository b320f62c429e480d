// Stand-in for GoLive.AnyDiff (not served by NuGet here): compares two objects property by property.
using System.Collections;
using System.Reflection;

namespace GoLive.AnyDiff;

public static class DiffEngine
{
    public static ICollection<Difference> Diff(object? left, object? right)
    {
        var differences = new List<Difference>();
        Compare(left, right, string.Empty, null, differences);
        return differences;
    }

    private static void Compare(object? left, object? right, string path, int? arrayIndex, List<Difference> differences)
    {
        // Strings and value types are compared whole, as are objects of different types or a missing object.
        if (left is null || right is null || left.GetType() != right.GetType() || left is string || left.GetType().IsValueType)
        {
            if (!Equals(left, right))
            {
                differences.Add(new Difference(path, arrayIndex, left, right));
            }
            return;
        }

        if (left is IEnumerable leftItems && right is IEnumerable rightItems)
        {
            var leftList = leftItems.Cast<object?>().ToList();
            var rightList = rightItems.Cast<object?>().ToList();
            for (var i = 0; i < Math.Max(leftList.Count, rightList.Count); i++)
            {
                Compare(i < leftList.Count ? leftList[i] : null, i < rightList.Count ? rightList[i] : null, path, i, differences);
            }
            return;
        }

        foreach (var property in left.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.CanRead && property.GetIndexParameters().Length == 0)
            {
                var propertyPath = path.Length == 0 ? property.Name : path + "." + property.Name;
                Compare(property.GetValue(left), property.GetValue(right), propertyPath, arrayIndex, differences);
            }
        }
    }
}
