/*
 * Groups four enum properties, Dryness, Symmetricity, Form and Race, into one settable object with
 * no behavior.
 */
namespace Mythic.Repo.Api.Common.Models.MythicRecord
{
    public sealed class MythicCharacteristic
    {
        // ---------- MEMBERS ----------
        public DrynessEnum Dryness { get; set; }
        public SymmetricityEnum Symmetricity { get; set; }
        public FormEnum Form { get; set; }
        public RaceEnum Race { get; set; }
    }
}
