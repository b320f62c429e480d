/*
 * Declares an internal assembly-level attribute that holds a pair of namespace names, a source and
 * a target. AllowMultiple lets one assembly carry several pairs, one per attribute, and both
 * values are set only by the constructor.
 */
#pragma warning disable IDE0060, IDE1006, CS1591, RS0016

namespace FENRADEX.MainWebsite.Web.Client.Json
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class JsonRenameNamespaceAttribute
        : global::System.Attribute
    {
        internal string SourceName { get; private set; }

        internal string TargetName { get; private set; }

        internal JsonRenameNamespaceAttribute(
            string sourceNamespaceName,
            string targetNamespaceName)
        {
            SourceName = sourceNamespaceName;
            TargetName = targetNamespaceName;
        }
    }
}

#pragma warning restore IDE0060, IDE1006, CS1591, RS0016
