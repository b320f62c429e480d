/*
 * Model for the interop settings: a script file name, a list of init entries, a namespace, a main
 * object name and two invoke strings, all optional. FromConfig binds an IConfiguration onto a new
 * instance through the configuration binder, which matches keys to property names rather than to
 * the DataMember names.
 */
#pragma warning disable IDE0060, IDE1006, CS1591, RS0016

namespace FENRADEX.MainWebsite.Web.Client.Json.BlazorInterop
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.Runtime.Serialization.DataContract(Name = (string)("BlazorInterop"), Namespace = (string)("FENRADEX.MainWebsite.Web.Client.Json.BlazorInterop"))]
    public partial class BlazorInterop
    {
        [global::System.Runtime.Serialization.DataMember(Name = (string)("JavascriptFile"), EmitDefaultValue = (bool)(false), Order = (int)(0))]
        public string? JavascriptFile { get; set; }

        /// <summary>
        /// The binder fills this list from indexed child keys, so JSInit:0 and JSInit:1 become its
        /// first two entries, in that order.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = (string)("JSInit"), EmitDefaultValue = (bool)(false), Order = (int)(1))]
        public global::System.Collections.Generic.IList<string>? JSInit { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("Namespace"), EmitDefaultValue = (bool)(false), Order = (int)(2))]
        public string? Namespace { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("MainJsObject"), EmitDefaultValue = (bool)(false), Order = (int)(3))]
        public string? MainJsObject { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("InvokeVoidString"), EmitDefaultValue = (bool)(false), Order = (int)(4))]
        public string? InvokeVoidString { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("InvokeString"), EmitDefaultValue = (bool)(false), Order = (int)(5))]
        public string? InvokeString { get; set; }

        /// <summary>
        /// Returns null when the given configuration has no value and no children; pass the section
        /// that directly holds these keys.
        /// </summary>
        public static global::FENRADEX.MainWebsite.Web.Client.Json.BlazorInterop.BlazorInterop FromConfig([global::System.Diagnostics.CodeAnalysis.NotNull] global::Microsoft.Extensions.Configuration.IConfiguration config)
        {
            return config.Get<global::FENRADEX.MainWebsite.Web.Client.Json.BlazorInterop.BlazorInterop>();
        }
    }
}

#pragma warning restore IDE0060, IDE1006, CS1591, RS0016
