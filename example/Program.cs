// A caller of Mythic.Repo.Api.Common: it sets up what the library needs, registers it, stores a few
// documents of its own and prints what some of the services return.
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Bson;
using Mythic.Core.Interfaces.Log;
using Mythic.Core.Log.Logger;
using Mythic.Core.Log.Utils;
using Mythic.Core.MongoDB;
using Mythic.Repo.Api.Common;
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Interfaces.Article;
using Mythic.Repo.Api.Common.Interfaces.BaseMythic;
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Interfaces.MythicRecord;
using Mythic.Repo.Api.Common.Interfaces.Player;
using Mythic.Repo.Api.Common.Models.Article;
using Mythic.Repo.Api.Common.Models.BaseMythic;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Models.MythicRecord;
using Mythic.Repo.Api.Common.Models.Player;
using Mythic.Repo.Api.Common.Models.ProgressTracker;
using Mythic.Repo.Api.Common.Services;
using Serilog;

// Registers what AddMythicRepoApiCommon expects the caller to supply: the connector, a Serilog
// logger, CoreLogger and ErrorFactory, and a distributed cache.
var services = new ServiceCollection();
services.AddSingleton(new MongoDbConnector());
services.AddSingleton<Serilog.ILogger>(new LoggerConfiguration().CreateLogger());
services.AddSingleton<CoreLogger>();
// The interface is forwarded to the concrete registration, so ICoreLogger and CoreLogger resolve
// to one shared instance rather than two singletons.
services.AddSingleton<ICoreLogger>(provider => provider.GetRequiredService<CoreLogger>());
services.AddSingleton<ErrorFactory>();
services.AddSingleton<IErrorFactory>(provider => provider.GetRequiredService<ErrorFactory>());
// This in-memory cache is the IDistributedCache that CachingService reads and writes.
services.AddDistributedMemoryCache();
services.AddMythicRepoApiCommon();
// The library registers its services as scoped, so they are resolved from this scope; disposing
// the scope at the end of the program disposes them.
using var scope = services.BuildServiceProvider().CreateScope();
// Every Get call resolves from the same scope, so each scoped service type is one instance for the
// whole program.
T Get<T>() where T : notnull => scope.ServiceProvider.GetRequiredService<T>();

// Documents of the caller's own.
var article = new ArticleModel { Title = "The Lantern Eel", Folder = 1 };
await Get<IArticleRepository>().Create(article);
foreach (var (code, title) in new[] { ("MR-001", "Bog Wisp"), ("MR-002", "Salt Giant") })
{
    var record = new MythicRecordModel { Title = title };
    await Get<IMythicRecordRepository>().Create(record);
    // The base entry ties its code to the record through ArticleId and ArticleType;
    // GetWithPagination below prints the code from this entry and the title from the record.
    await Get<IBaseMythicRepository>().Create(new BaseMythicModel { ArticleId = record.Id, ArticleType = ArticleTypeEnum.MythicRecord, Code = code });
}
await Get<ICcqRepository>().Create(new CcqModel { QuestionIdLabel = "Q1", Question = "Do you trust the dark?" });
await Get<ICcqRepository>().Create(new CcqModel { QuestionIdLabel = "B1", Question = "Still sure?", IsBouncer = true });
var player = new PlayerModel { Nickname = "Ayu", Tracker = new PlayerTracker() };
await Get<IPlayerRepository>().Create(player);
// The CAB tracker is stored as its own TrackerInPlayer document keyed by PlayerId, while the
// player was created with an empty PlayerTracker.
await Get<ICabTrackerRepository>().Create(new TrackerInPlayer<CabTrackerContent> { PlayerId = player.Id, Data = new() { TotalScore = 40 } });

// What the library's services return.
Console.WriteLine($"Article {article.Id}: {(await Get<IArticleService>().Get(article.Id)).Title}");
// A page size of 10 holds both stored records, so one ascending page lists them all.
foreach (var entry in await Get<IMythicRecordService>().GetWithPagination(pageSize: 10, isAscending: true))
    Console.WriteLine($"Mythic record {entry.BaseMythic.Code}: {entry.MyhticArticle.Title}");
var question = await Get<ICcqService>().GetRandomForFirstQuestion();
Console.WriteLine($"CCQ first question {question.QuestionIdLabel}: {question.Question}");
// Only the Id is passed in, so any tracker that comes back was loaded for that id and not copied
// from the player object created above.
var trackers = (await Get<IPlayerBuilder>().PopulateWithTrackers(new PlayerModel { Id = player.Id })).Tracker;
// CabTracker is dereferenced because a CAB tracker document was stored above; no casefile or CCQ
// tracker was stored, so those can print missing.
Console.WriteLine($"Player {player.Nickname}: CAB score {trackers.CabTracker!.Data.TotalScore}, casefile tracker {(trackers.CasefileTracker == null ? "missing" : "present")}, CCQ tracker {(trackers.CcqTracker == null ? "missing" : "present")}");
Console.WriteLine($"Health check: {await Get<IMongoHealthService>().CheckMongoDB()}");
