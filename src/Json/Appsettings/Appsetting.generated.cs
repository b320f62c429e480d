/*
 * Configuration models for the logging settings. Appsetting holds a Logging object and an integer
 * minimum level, Logging holds a LogLevel, and LogLevel holds three level strings. Each class
 * carries DataContract metadata for serialization and a static FromConfig that binds an
 * IConfiguration onto a new instance with the configuration binder. Because of this, the nesting
 * of the classes mirrors the nesting of the configuration keys.
 */
#pragma warning disable IDE0060, IDE1006, CS1591, RS0016

namespace FENRADEX.MainWebsite.Web.Client.Json.Appsettings
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.Runtime.Serialization.DataContract(Name = (string)("LogLevel"), Namespace = (string)("FENRADEX.MainWebsite.Web.Client.Json.Appsettings"))]
    public partial class LogLevel
    {
        /// <summary>
        /// With EmitDefaultValue false, a null value is left out when a DataContract serializer
        /// writes the object, and Order fixes the order in which members are written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = (string)("Default"), EmitDefaultValue = (bool)(false), Order = (int)(0))]
        public string? Default { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("Microsoft"), EmitDefaultValue = (bool)(false), Order = (int)(1))]
        public string? Microsoft { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = (string)("CorrelationId"), EmitDefaultValue = (bool)(false), Order = (int)(2))]
        public string? CorrelationId { get; set; }

        /// <summary>
        /// The binder matches configuration keys to property names, not to the DataMember names;
        /// here the two happen to agree.
        /// </summary>
        public static global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.LogLevel FromConfig([global::System.Diagnostics.CodeAnalysis.NotNull] global::Microsoft.Extensions.Configuration.IConfiguration config)
        {
            // Get returns null when the configuration has no value and no children, so callers can
            // receive null despite the non-nullable return type.
            return config.Get<global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.LogLevel>();
        }
    }
}

namespace FENRADEX.MainWebsite.Web.Client.Json.Appsettings
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.Runtime.Serialization.DataContract(Name = (string)("Logging"), Namespace = (string)("FENRADEX.MainWebsite.Web.Client.Json.Appsettings"))]
    public partial class Logging
    {
        /// <summary>
        /// Binds from the LogLevel child section, so a key such as Logging:LogLevel:Default ends up
        /// in LogLevel.Default.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = (string)("LogLevel"), EmitDefaultValue = (bool)(false), Order = (int)(0))]
        public global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.LogLevel? LogLevel { get; set; }

        public static global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.Logging FromConfig([global::System.Diagnostics.CodeAnalysis.NotNull] global::Microsoft.Extensions.Configuration.IConfiguration config)
        {
            return config.Get<global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.Logging>();
        }
    }
}

namespace FENRADEX.MainWebsite.Web.Client.Json.Appsettings
{
    [global::System.CodeDom.Compiler.GeneratedCode("JsonByExampleGenerator.Generator", "0.10.0.0")]
    [global::System.Runtime.Serialization.DataContract(Name = (string)("Appsetting"), Namespace = (string)("FENRADEX.MainWebsite.Web.Client.Json.Appsettings"))]
    public partial class Appsetting
    {
        [global::System.Runtime.Serialization.DataMember(Name = (string)("Logging"), EmitDefaultValue = (bool)(false), Order = (int)(0))]
        public global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.Logging? Logging { get; set; }

        /// <summary>
        /// This is an int, not a nullable, so a missing key binds to 0 and a 0 value is omitted on
        /// DataContract serialization.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = (string)("MinimumLoggingLevel"), EmitDefaultValue = (bool)(false), Order = (int)(1))]
        public int MinimumLoggingLevel { get; set; }

        /// <summary>
        /// Pass the configuration whose direct children are Logging and MinimumLoggingLevel.
        /// </summary>
        public static global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.Appsetting FromConfig([global::System.Diagnostics.CodeAnalysis.NotNull] global::Microsoft.Extensions.Configuration.IConfiguration config)
        {
            return config.Get<global::FENRADEX.MainWebsite.Web.Client.Json.Appsettings.Appsetting>();
        }
    }
}

#pragma warning restore IDE0060, IDE1006, CS1591, RS0016
