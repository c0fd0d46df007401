using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.ProgressTracker
{
    /// <summary>
    /// Standard tracker representation for <see cref="PlayerModel"/> tracker<para></para>
    /// Data generic <seealso cref="Question"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Tracker<T>
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set tracker data
        /// </summary>
        [BsonElement("data")]
        public T Data { get; set; }
    }
}
