/*
 * Repeatable, inheritable class attribute pairing an optional SourcePropertyName with an optional
 * Name.
 */
namespace Kros.Generators.Flattening
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class FlattenPropertyNameAttribute : Attribute
    {
        public string? SourcePropertyName { get; init; }
        public string? Name { get; init; }
    }
}
