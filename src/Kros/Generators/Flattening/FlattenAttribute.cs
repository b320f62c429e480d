/*
 * Single-use, inheritable class attribute holding an optional source type and two optional lists
 * of names.
 */
namespace Kros.Generators.Flattening
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class FlattenAttribute : Attribute
    {
        public Type? SourceType { get; init; }
        public string[]? Skip { get; init; }
        public string[]? DoNotFlatten { get; init; }
    }
}
