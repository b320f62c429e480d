/*
 * Declares an internal attribute for classes that stores one source name, set only by its
 * constructor; AllowMultiple keeps its default of false, so a class carries it at most once.
 */
#pragma warning disable IDE0060, IDE1006, CS1591, RS0016

namespace FENRADEX.MainWebsite.Web.Client.Json
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.AttributeUsage(global::System.AttributeTargets.Class)]
    internal sealed class JsonRenamedFromAttribute
        : global::System.Attribute
    {
        internal string SourceName { get; private set; }

        internal JsonRenamedFromAttribute(
            string sourceName)
        {
            SourceName = sourceName;
        }
    }
}

#pragma warning restore IDE0060, IDE1006, CS1591, RS0016
