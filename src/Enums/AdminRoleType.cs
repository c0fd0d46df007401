using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Role of Admin that the player has
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum AdminRoleType
    {
        /// <summary>
        /// StringEnumConverter writes these EnumMember values, so SUPER_ADMIN serializes as
        /// "super_admin".
        /// </summary>
        [EnumMember(Value = "undefined")]
        UNDEFINED,
        [EnumMember(Value = "admin")]
        ADMIN,
        [EnumMember(Value = "super_admin")]
        SUPER_ADMIN
    }
}
