// Stand-in for Mythic.Core's MongoDB layer and for the MongoDB server itself (neither can be had
// here): MongoDbConnector keeps each database's collections in memory as BsonDocuments, written and
// read with MongoDB.Bson's serializer, so the models' [BsonElement] and [BsonRepresentation] rules
// apply. Predicates run on the deserialized documents; included or excluded fields follow the
// element names of the member paths they name.
using System.Linq.Expressions;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Core.Interfaces.Log;
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Core.MongoDB.Models;

namespace Mythic.Core.MongoDB.Models
{
    public abstract class BaseMongoModel
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; } = null!;

        [BsonElement("create_date")]
        public DateTime CreateDate { get; set; }
    }
}

namespace Mythic.Core.MongoDB.Utilities
{
    public static class DatabaseNameUtility
    {
        public const string MythicRepository = "MythicRepository";
    }
}

namespace Mythic.Core.MongoDB
{
    public class MongoDbConnector
    {
        private readonly Dictionary<string, List<BsonDocument>> _collections = new();

        /// <summary>
        /// The documents of one collection; callers lock the list while they use it.
        /// </summary>
        public virtual List<BsonDocument> GetCollection(string databaseName, string collectionName)
        {
            lock (_collections)
            {
                var key = databaseName + "." + collectionName;
                if (!_collections.TryGetValue(key, out var documents))
                    _collections[key] = documents = new List<BsonDocument>();
                return documents;
            }
        }
    }
}

namespace Mythic.Core.Interfaces.MongoDB
{
    public interface IBaseMongoRepository<T> where T : BaseMongoModel
    {
        Task<long> Count();
        Task<long> Count(Expression<Func<T, bool>> predicate);
        Task<bool> Create(T model);
        Task<bool> CreateMany(IEnumerable<T> models);
        Task<T> Get(string id);
        Task<T> Get(string id, Expression<Func<T, object>> excludeFields);
        Task<T> Get(Expression<Func<T, bool>> predicate);
        Task<T> Get(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> excludeFields);
        Task<T> GetInclusion(string id, Expression<Func<T, object>> includeFields);
        Task<T> GetInclusion(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> includeFields);
        Task<IEnumerable<T>> GetMany(Expression<Func<T, bool>> predicate);
        Task<IEnumerable<T>> GetMany(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> excludeFields);
        Task<T> GetSingleRandom();
        Task<T> GetSingleRandom(Expression<Func<T, bool>> predicate);
        Task<IEnumerable<T>> GetWithPagination(string? currentId, int pageSize, int currentPage, int targetPage, bool isAscending);
        Task<IEnumerable<T>> GetWithPagination(string? currentId, int pageSize, int currentPage, int targetPage, Expression<Func<T, bool>> predicate, bool isAscending);
        Task<bool> Update(T model);
        Task<T> UpdateWithReturn(T model);
        Task<bool> Delete(string id);
        Task<bool> DeleteMany(Expression<Func<T, bool>> predicate);
        Task<bool> DeleteAll();
    }
}

namespace Mythic.Core.MongoDB.Repositories.Base
{
    /// <summary>
    /// Create and read over one collection of a MongoDbConnector.
    /// </summary>
    public class BaseRepository<T> where T : BaseMongoModel
    {
        private readonly MongoDbConnector _connector;
        private readonly string _databaseName;
        private readonly string _collectionName;

        public BaseRepository(MongoDbConnector mongoDbConnector, string databaseName, string collectionName, Serilog.ILogger logger)
        {
            _connector = mongoDbConnector;
            _databaseName = databaseName;
            _collectionName = collectionName;
        }

        /// <summary>
        /// Runs an action on the collection's documents while holding its lock.
        /// </summary>
        protected TResult Use<TResult>(Func<List<BsonDocument>, TResult> action)
        {
            var documents = _connector.GetCollection(_databaseName, _collectionName);
            lock (documents) return action(documents);
        }

        /// <summary>
        /// The stored documents that match the predicate, in _id order, each with its model.
        /// </summary>
        protected List<(BsonDocument Document, T Model)> Find(Expression<Func<T, bool>> predicate, bool isAscending = true)
        {
            // The predicate is compiled and run in memory, so any C# expression works here; the
            // MongoDB .NET driver instead translates it into a query and throws on expressions it
            // cannot translate.
            var match = predicate.Compile();
            var found = Use(documents => documents.Select(d => d.DeepClone().AsBsonDocument).ToList())
                .Select(d => (Document: d, Model: BsonSerializer.Deserialize<T>(d)))
                .Where(p => match(p.Model));
            return (isAscending ? found.OrderBy(p => p.Document["_id"]) : found.OrderByDescending(p => p.Document["_id"])).ToList();
        }

        public Task<bool> Create(T model)
        {
            model.Id ??= ObjectId.GenerateNewId().ToString();
            var document = model.ToBsonDocument();
            Use(documents =>
            {
                // A second document with the same _id throws InvalidOperationException here,
                // whereas MongoDB rejects it with a duplicate key error that the .NET driver
                // raises as MongoWriteException.
                if (documents.Any(d => d["_id"] == document["_id"]))
                    throw new InvalidOperationException($"Duplicate key: a document with _id {model.Id} exists in {_collectionName}.");
                documents.Add(document);
                return true;
            });
            return Task.FromResult(true);
        }

        public Task<T> Get(Expression<Func<T, bool>> predicate) => Task.FromResult(Find(predicate).Select(p => p.Model).FirstOrDefault()!);
    }

    /// <summary>
    /// The full repository over one collection, as IBaseMongoRepository describes it.
    /// </summary>
    public class BaseMongoRepository<T> : BaseRepository<T>, IBaseMongoRepository<T> where T : BaseMongoModel
    {
        public BaseMongoRepository(MongoDbConnector mongoDbConnector, string databaseName, string collectionName, ICoreLogger logger, IErrorFactory errorFactory)
            : base(mongoDbConnector, databaseName, collectionName, Serilog.Log.Logger)
        {
        }

        private static Expression<Func<T, bool>> HasId(string id) => model => model.Id == id;

        public Task<long> Count() => Count(_ => true);

        public Task<long> Count(Expression<Func<T, bool>> predicate) => Task.FromResult((long)Find(predicate).Count);

        public async Task<bool> CreateMany(IEnumerable<T> models)
        {
            foreach (var model in models) await Create(model);
            return true;
        }

        public Task<T> Get(string id) => Get(HasId(id));

        public Task<T> Get(string id, Expression<Func<T, object>> excludeFields) => Get(HasId(id), excludeFields);

        public Task<T> Get(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> excludeFields) =>
            Task.FromResult(Find(predicate).Select(p => Project(p.Document, excludeFields, false)).FirstOrDefault()!);

        public Task<T> GetInclusion(string id, Expression<Func<T, object>> includeFields) => GetInclusion(HasId(id), includeFields);

        public Task<T> GetInclusion(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> includeFields) =>
            Task.FromResult(Find(predicate).Select(p => Project(p.Document, includeFields, true)).FirstOrDefault()!);

        public Task<IEnumerable<T>> GetMany(Expression<Func<T, bool>> predicate) =>
            Task.FromResult<IEnumerable<T>>(Find(predicate).Select(p => p.Model).ToList());

        public Task<IEnumerable<T>> GetMany(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> excludeFields) =>
            Task.FromResult<IEnumerable<T>>(Find(predicate).Select(p => Project(p.Document, excludeFields, false)).ToList());

        public Task<T> GetSingleRandom() => GetSingleRandom(_ => true);

        public Task<T> GetSingleRandom(Expression<Func<T, bool>> predicate)
        {
            var found = Find(predicate);
            return Task.FromResult(found.Count == 0 ? null! : found[Random.Shared.Next(found.Count)].Model);
        }

        public Task<IEnumerable<T>> GetWithPagination(string? currentId, int pageSize, int currentPage, int targetPage, bool isAscending) =>
            GetWithPagination(currentId, pageSize, currentPage, targetPage, _ => true, isAscending);

        /// <summary>
        /// Pages count from 0 in _id order. currentId, when given, is the first document of
        /// currentPage, and the target page is found from it.
        /// </summary>
        public Task<IEnumerable<T>> GetWithPagination(string? currentId, int pageSize, int currentPage, int targetPage, Expression<Func<T, bool>> predicate, bool isAscending)
        {
            var found = Find(predicate, isAscending).Select(p => p.Model).ToList();
            var current = found.FindIndex(model => model.Id == currentId);
            var start = current < 0 ? targetPage * pageSize : current + (targetPage - currentPage) * pageSize;
            return Task.FromResult<IEnumerable<T>>(found.Skip(Math.Max(start, 0)).Take(pageSize).ToList());
        }

        public Task<bool> Update(T model)
        {
            var document = model.ToBsonDocument();
            return Task.FromResult(Use(documents =>
            {
                var index = documents.FindIndex(d => d["_id"] == document["_id"]);
                if (index >= 0) documents[index] = document;
                return index >= 0;
            }));
        }

        public async Task<T> UpdateWithReturn(T model) => await Update(model) ? await Get(model.Id) : null!;

        public Task<bool> Delete(string id) => DeleteMany(HasId(id));

        public Task<bool> DeleteMany(Expression<Func<T, bool>> predicate)
        {
            var ids = Find(predicate).Select(p => p.Document["_id"]).ToHashSet();
            return Task.FromResult(Use(documents => documents.RemoveAll(d => ids.Contains(d["_id"]))) > 0);
        }

        public Task<bool> DeleteAll() => Task.FromResult(Use(documents => { documents.Clear(); return true; }));

        /// <summary>
        /// The document with only the named fields (and _id), or without them, as a model.
        /// </summary>
        private static T Project(BsonDocument document, Expression<Func<T, object>> fields, bool include)
        {
            var body = fields.Body is UnaryExpression convert ? convert.Operand : fields.Body;
            IEnumerable<Expression> members = body is NewExpression anonymous ? anonymous.Arguments : new[] { body };
            var result = include ? new BsonDocument("_id", document["_id"]) : document;
            foreach (var path in members.Select(ElementPath))
            {
                BsonDocument? source = document;
                var target = result;
                for (var i = 0; source != null && i < path.Count - 1; i++)
                {
                    source = source.GetValue(path[i], BsonNull.Value) as BsonDocument;
                    if (include && source != null)
                        target = target.GetValue(path[i], BsonNull.Value) as BsonDocument ?? (BsonDocument)(target[path[i]] = new BsonDocument());
                }
                if (source == null) continue;
                if (!include) source.Remove(path[^1]);
                else if (source.TryGetValue(path[^1], out var value)) target[path[^1]] = value;
            }
            return BsonSerializer.Deserialize<T>(result);
        }

        /// <summary>
        /// The element names along a member path such as p => p.Tracker.CasefileTracker.
        /// </summary>
        private static List<string> ElementPath(Expression expression)
        {
            var path = new List<string>();
            for (var e = expression is UnaryExpression u ? u.Operand : expression; e is MemberExpression member; e = member.Expression!)
                path.Insert(0, BsonClassMap.LookupClassMap(member.Member.DeclaringType!).GetMemberMap(member.Member.Name).ElementName);
            return path;
        }
    }
}
