/*
 * Defines a minimal MongoDB document with one string property, Test, which has no BsonElement
 * attribute.
 */
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;

namespace Mythic.Repo.Api.Common.Models.HealthModel
{
    public sealed class HealthModel : BaseMongoModel
    {
        public string Test { get; set; }
    }
}
