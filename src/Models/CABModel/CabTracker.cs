/*
 * Specialises the generic progress tracker for the quiz, using CabTrackerContent entries and
 * storing a count of submissions.
 */
using Mythic.Repo.Api.Common.Models.ProgressTracker;
using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.CABModel
{
    public sealed class CabTracker : Tracker<CabTrackerContent>
    {
        [BsonElement("number_of_submissions")]
        public int NumberOfSubmissions { get; set; }
    }
}
