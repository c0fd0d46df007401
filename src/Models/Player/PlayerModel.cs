using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Core.MongoDB.Models;
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Models.Casefile;

namespace Mythic.Repo.Api.Common.Models.Player
{
    /// <summary>
    /// Player model representation for document schema
    /// </summary>
    public class PlayerModel : BaseMongoModel
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set account_id
        /// </summary>
        [BsonElement("account_id")]
        public string AccountId { get; set; }

        /// <summary>
        /// Get or set nickname
        /// </summary>
        [BsonElement("nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// Get or set email
        /// </summary>
        [BsonElement("email")]
        public string Email { get; set; }

        /// <summary>
        /// Get or set birth_date
        /// </summary>
        [BsonElement("birth_date")]
        public DateTime BirthDate { get; set; }

        /// <summary>
        /// Get or set country of origin
        /// </summary>
        [BsonElement("country")]
        public string Country { get; set; }

        /// <summary>
        /// Get or set archetype
        /// </summary>
        [BsonElement("archetype")]
        public Archetype? Archetype { get; set; }

        /// <summary>
        /// Get or set stage, as progress indicator
        /// </summary>
        [BsonElement("stage")]
        public int Stage { get; set; }

        /// <summary>
        /// Get or set platform id
        /// </summary>
        [BsonElement("discord_id")]
        public string DiscordId { get; set; }

        /// <summary>
        /// Get or set discord name
        /// </summary>
        [BsonElement("discord_name")]
        public string DiscordName { get; set; }

        /// <summary>
        /// Get or set score for each archetype, defaults to 0
        /// </summary>
        [BsonElement("archetype_score")]
        public int[] ArchetypeScore { get; set; } = Array.Empty<int>();

        /// <summary>
        /// Get or set tracker for CCQ, CAB, and Casefile
        /// </summary>
        [BsonElement("tracker")]
        public PlayerTracker Tracker { get; set; }

        /// <summary>
        /// Get or set whether player is eligible for archetype changing
        /// </summary>
        [BsonElement("is_archetype_changed")]
        public bool IsArchetypeChanged { get; set; } = false;

        /// <summary>
        /// Get or set whether player has completed the CCQ<para></para>
        /// Default to false
        /// </summary>
        [BsonElement("completed_ccq")]
        public bool CompletedCcq { get; set; } = false;

        /// <summary>
        /// Get or set list of finished CAB
        /// </summary>
        [BsonElement("completed_cab")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string[] CompletedCab { get; set; } = Array.Empty<string>();

        /// <summary>
        /// Get or set list of badges for each of the 10 archetypes<para></para>
        /// <see cref="Archetype"/>
        /// </summary>
        [BsonElement("has_badge")]
        public bool[] HasBadge { get; set; } = Array.Empty<bool>();

        /// <summary>
        /// Get or set list of finished CF
        /// </summary>
        [BsonElement("completed_casefile")]
        public string[] CompletedCasefile { get; set; } = Array.Empty<string>();

        /// <summary>
        /// Get or Set Wallet address
        /// </summary>
        [BsonElement("wallet")]
        public string? Wallet { get; set; }

        /// <summary>
        /// Get or set player flag status
        /// </summary>
        [BsonElement("flag_status")]
        public PlayerFlagStatus FlagStatus { get; set; }
        
        /// <summary>
        /// Get or set player flag notes
        /// </summary>
        [BsonElement("flag_notes")]
        public string? FlagNotes { get; set; }

        /// <summary>
        /// Get or set constituent identifier
        /// </summary>
        [BsonElement("constituent_id")]
        public string? ConstituentId { get; set; }

        // ---------- CTORS ----------
        /// <summary>
        /// Instantiate New Player Data to Collection
        /// </summary>
        /// <param name="accountId">platform id</param>
        /// <param name="nickname">in game nickname</param>
        /// <param name="email">Valid Email Address</param>
        /// <returns>Base model</returns>
        public PlayerModel(string accountId, string nickname, string email)
        {
            AccountId = accountId;
            Nickname = nickname;
            Email = email;
            // A new player starts at stage 0.
            Stage = 0;
            // CreateDate is set in UTC when the object is built, not when it is saved.
            CreateDate = DateTime.UtcNow;
            // This replaces the default PlayerTracker, which leaves the casefile and CAB trackers
            // null. A player built here gets all three trackers, each with an empty Data object.
            Tracker = new()
            {
                CabTracker = new()
                {
                    Data = new()
                },
                CcqTracker = new()
                {
                    Data = new()
                },
                CasefileTracker = new()
                {
                    Data = new()
                },
            };
        }

        /// <summary>
        /// Instantiate New Empty Player Model
        /// </summary>
        public PlayerModel()
        { }
    }

    /// <summary>
    /// Standard Cab, CCQ & Casefile tracker object for <see cref="PlayerModel"/> 
    /// </summary>
    public class PlayerTracker
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set tracker for tracking Casefile progress data
        /// </summary>
        [BsonElement("casefile_tracker")]
        public CasefileTracker? CasefileTracker { get; set; }

        /// <summary>
        /// Get or set tracker for tracking CAB progress data
        /// </summary>
        [BsonElement("cab_tracker")]
        public CabTracker? CabTracker { get; set; }

        /// <summary>
        /// Get or set tracker for tracking CCQ progress data
        /// </summary>
        [BsonElement("ccq_tracker")]
        public CcqTracker CcqTracker { get; set; }

        // ---------- CTORS ----------
        public PlayerTracker() 
        {
            // With the parameterless constructors of PlayerModel and PlayerTracker, only
            // CcqTracker is non-null. Code reading CasefileTracker or CabTracker must handle null.
            CasefileTracker = null;
            CabTracker = null;
            CcqTracker = new();
        }
    }
}
