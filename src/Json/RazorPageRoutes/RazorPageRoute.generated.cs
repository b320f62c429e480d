/*
 * Model for route-generation settings: a namespace, a class name, an output file and a flag for
 * extension methods. FromConfig binds an IConfiguration onto a new instance with the configuration
 * binder, matching keys to property names and returning null when the configuration is empty.
 */
#pragma warning disable IDE0060, IDE1006, CS1591, RS0016

namespace FENRADEX.MainWebsite.Web.Client.Json.RazorPageRoutes
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.Runtime.Serialization.DataContract(Name = (string)("RazorPageRoute"), Namespace = (string)("FENRADEX.MainWebsite.Web.Client.Json.RazorPageRoutes"))]
    public partial class RazorPageRoute
    {
        [global::System.Runtime.Serialization.DataMember(Name = (string)("Namespace"), EmitDefaultValue = (bool)(false), Order = (int)(0))]
        public string? Namespace { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("ClassName"), EmitDefaultValue = (bool)(false), Order = (int)(1))]
        public string? ClassName { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("OutputToFile"), EmitDefaultValue = (bool)(false), Order = (int)(2))]
        public string? OutputToFile { get; set; }

        /// <summary>
        /// A missing key binds to false, and with EmitDefaultValue false a false value is left out
        /// when a DataContract serializer writes the object.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = (string)("OutputExtensionMethod"), EmitDefaultValue = (bool)(false), Order = (int)(3))]
        public bool OutputExtensionMethod { get; set; }

        public static global::FENRADEX.MainWebsite.Web.Client.Json.RazorPageRoutes.RazorPageRoute FromConfig([global::System.Diagnostics.CodeAnalysis.NotNull] global::Microsoft.Extensions.Configuration.IConfiguration config)
        {
            return config.Get<global::FENRADEX.MainWebsite.Web.Client.Json.RazorPageRoutes.RazorPageRoute>();
        }
    }
}

#pragma warning restore IDE0060, IDE1006, CS1591, RS0016
