/*
 * Records the start and close times of a tab as nullable DateTimes.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.CCQ
{
    public sealed class CcqTabTrackerData
    {
        [BsonElement("start_tab")]
        public Nullable<DateTime> StartTab { get; set; } = null!;

        [BsonElement("close_tab")]
        public Nullable<DateTime> CloseTab { get; set; } = null!;

        /// <summary>
        /// This constructor sets both times to DateTime.MinValue, overriding the null that the
        /// property initialisers assign first.
        /// </summary>
        public CcqTabTrackerData()
        {
            StartTab = DateTime.MinValue;
            CloseTab = DateTime.MinValue;
        }

        /// <summary>
        /// No check ties endTime to startTime, so both values are stored as given.
        /// </summary>
        public CcqTabTrackerData(DateTime startTime, DateTime endTime)
        {
            StartTab = startTime;
            CloseTab = endTime;
        }
    }
}
