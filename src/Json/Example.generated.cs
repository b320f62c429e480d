/*
 * Declares an internal attribute, allowed once per field, whose constructor stores one name
 * string; Name can only be set there.
 */
#pragma warning disable IDE0060, IDE1006, CS1591, RS0016

namespace FENRADEX.MainWebsite.Web.Client.Json
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.AttributeUsage(global::System.AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class JsonExampleAttribute
        : global::System.Attribute
    {
        internal string Name { get; private set; }

        internal JsonExampleAttribute(
            string name)
        {
            Name = name;
        }
    }
}

#pragma warning restore IDE0060, IDE1006, CS1591, RS0016
