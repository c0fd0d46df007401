using Mythic.Core.Interfaces.Log;
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Data.MythicArticle;
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Interfaces.BaseMythic;
using Mythic.Repo.Api.Common.Interfaces.MythicRecord;
using Mythic.Repo.Api.Common.Models.BaseMythic;
using Mythic.Repo.Api.Common.Models.MythicRecord;
using Mythic.Repo.Api.Common.Services.Utils;
using Mythic.Repo.Api.Common.Utils;
using System.Linq.Expressions;

namespace Mythic.Repo.Api.Common.Services
{
    /// <summary>
    /// MythicRecordService
    /// </summary>
    public sealed class MythicRecordService : BaseService<MythicRecordModel>, IMythicRecordService
    {
        private readonly IMythicRecordRepository _mythicRecordRepository;
        private readonly IBaseMythicRepository _baseMythicRepository;
        private readonly ICoreLogger _logger;
        private readonly ICachingService _cachingService;
        /// <summary>
        /// Holds the same cache name that the constructor passes to the base class. Both must stay
        /// identical.
        /// </summary>
        private readonly string _cacheNameArticleId = "cacheArticleId";

        /// <summary>
        ///  MythicRecordService
        /// </summary>
        /// <param name="mythicRecordRepository"></param>
        /// <param name="cachingService"></param>
        /// <param name="baseMythicRepository"></param>
        /// <param name="logger"></param>
        /// <param name="errorFactory"></param>
        public MythicRecordService(IMythicRecordRepository mythicRecordRepository,
                               ICachingService cachingService,
                               IBaseMythicRepository baseMythicRepository,
                               ICoreLogger logger,
                               IErrorFactory errorFactory) :
                               base(mythicRecordRepository, cachingService, "cacheArticleId", logger, errorFactory)
        {
            // The record repository is also given to the base class. This field keeps a typed
            // reference for the record-specific calls below.
            _mythicRecordRepository = mythicRecordRepository;
            // Metadata (type, progress, deletion flag, ArticleId) lives in this separate
            // repository. Counts, filters and paging all run against it, not against records.
            _baseMythicRepository = baseMythicRepository;
            _logger = logger;
            _cachingService = cachingService;
        }

        /// <summary>
        /// GetTotalPagesCount
        /// </summary>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public async Task<long> GetTotalPagesCount(int pageSize)
        {
            //using BaseMythicRepository to get the count
            long itemsCount = await _baseMythicRepository.Count();
            // Ceiling division without floating point. For example, 25 items with pageSize 10
            // gives 2 + 1 = 3 pages, and 20 items gives exactly 2. A pageSize of 0 throws
            // DivideByZeroException.
            return itemsCount / pageSize + (itemsCount % pageSize > 0 ? 1 : 0);
        }

        /// <summary>
        /// GetTotalPagesCount
        /// </summary>
        /// <param name="predicate"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public async Task<long> GetTotalPagesCount(Expression<Func<BaseMythicModel, bool>> predicate, int pageSize)
        {
            //using BaseMythicRepository to get the count
            long itemsCount = await _baseMythicRepository.Count(predicate);
            // Same ceiling division as the unfiltered overload, but the count only covers metadata
            // matching the predicate.
            return itemsCount / pageSize + (itemsCount % pageSize > 0 ? 1 : 0);
        }

        /// <summary>
        /// Get MythicRecordModel
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<MythicRecordModel> Get(string id)
        {
            //Get MythicRecordModel Only Because we already have corresponding BaseArrticle Info on web page
            var data = await _mythicRecordRepository.Get(id);

            // A missing record is logged but not treated as an error. The caller gets null despite
            // the non-nullable return type.
            if (data == null)
            {
                _logger.LogWarning(CommonErrorUtil.MythicRecordNotExist, message: $"", details: $"id: {id}", "Get");
            }

            // The null-forgiving operator only silences the compiler. The value can still be null.
            return data!;

        }

        /// <summary>
        /// Get   
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public async Task<MythicArticleData<MythicRecordModel>> Get(Expression<Func<BaseMythicModel, bool>> predicate)
        {
            //retrieving and organizing data 

            // Get BaseMythicModel First
            var baseMythic = await _baseMythicRepository.Get(predicate);
            //setting up Result
            var result = new MythicArticleData<MythicRecordModel>()
            {
                BaseMythic = baseMythic,
            };
            //checking if baseMythic is null
            if (baseMythic != null)
            {
                //store if baseMythic is not null
                result.MyhticArticle = await _mythicRecordRepository.Get(baseMythic.ArticleId);
            }
            else
            {
                // When no metadata matches, the result still comes back with a null BaseMythic and
                // no article. The caller must check BaseMythic.
                _logger.LogWarning(CommonErrorUtil.BaseArticleNotExist,
                                    message: "Base mythic does not exist, therefore mythic record cannot be displayed",
                                    details: $"predicate:{predicate}",
                                    "Get");
            }

            // BaseMythic can be set while MyhticArticle is null, if the record for its ArticleId
            // is missing. That case is not logged here.
            return result;
        }

        /// <summary>
        /// GetWithPagination
        /// </summary>
        /// <param name="currentId"></param>
        /// <param name="pageSize"></param>
        /// <param name="currentPageNum"></param>
        /// <param name="targetPageNum"></param>
        /// <param name="isAscending"></param>
        /// <returns></returns>
        public async Task<List<MythicArticleData<MythicRecordModel>>> GetWithPagination(string? currentId = null, int pageSize = 10, int currentPageNum = 0, int targetPageNum = 0, bool isAscending = false)
        {

            //using BaseMythicRepository to get the corresponding List<BaseMythicModel> With BaseMythic (Normal Version)    
            var baseMythicList = await _baseMythicRepository.GetWithPagination(currentId, pageSize, currentPageNum, targetPageNum, isAscending);
            // A null list is logged, and the page comes back empty.
            if (baseMythicList == null)
                _logger.LogWarning(CommonErrorUtil.BaseMythicListNotExist,
                                    message: "",
                                    details: $"currentId:{currentId}, pageSize:{pageSize}, currentPageNum:{currentPageNum}, targetPageNum:{targetPageNum}, isAscending:{isAscending}",
                                    "GetWithPagination");

            //setting up resultList
            var resultList = new List<MythicArticleData<MythicRecordModel>>();

            //searching for MythicRecordModel(Normal Version)
            foreach (var baseMythic in baseMythicList ?? Enumerable.Empty<BaseMythicModel>())
            {
                //Use MythicRecordRepository to get the corresponding MythicRecordModel With Id
                var mythicRecord = await _mythicRecordRepository.Get(baseMythic.ArticleId);

                // A page can come back with fewer than pageSize entries. Metadata whose record is
                // missing is left out and only logged, not replaced.
                if (mythicRecord != null)
                {
                    var result = new MythicArticleData<MythicRecordModel>()
                    {
                        BaseMythic = baseMythic,
                        MyhticArticle = mythicRecord
                    };

                    //storing results
                    resultList.Add(result);
                }
                else
                {
                    _logger.LogWarning(CommonErrorUtil.MythicRecordNotExist,
                                        message: "",
                                        details: "ArticleId:" + baseMythic.ArticleId,
                                        "GetWithPagination");
                }
            }

            return resultList;
        }

        /// <summary>
        /// GetWithPagination
        /// </summary>
        /// <param name="predicate"></param>
        /// <param name="currentId"></param>
        /// <param name="pageSize"></param>
        /// <param name="currentPageNum"></param>
        /// <param name="targetPageNum"></param>
        /// <param name="isAscending"></param>
        /// <returns></returns>
        public async Task<List<MythicArticleData<MythicRecordModel>>> GetWithPagination(Expression<Func<BaseMythicModel, bool>> predicate, string? currentId = null, int pageSize = 10, int currentPageNum = 0, int targetPageNum = 0, bool isAscending = false)
        {
            //using BaseMythicRepository to get the corresponding List<BaseMythicModel> With BaseMythic (Expression Version)
            var baseMythicList = await _baseMythicRepository.GetWithPagination(currentId, pageSize, currentPageNum, targetPageNum, predicate, isAscending);
            // As in the other overload, a null list is logged, and the page comes back empty.
            if (baseMythicList == null)
                _logger.LogWarning(CommonErrorUtil.BaseMythicListNotExist,
                            message: "",
                            details: $"currentId:{currentId}, pageSize:{pageSize}, currentPageNum:{currentPageNum}, targetPageNum:{targetPageNum}, isAscending:{isAscending}",
                            "GetWithPagination");

            //setting up resultList
            var resultList = new List<MythicArticleData<MythicRecordModel>>();

            //searching for MythicRecordModel(Expression Version)
            foreach (var baseMythic in baseMythicList ?? Enumerable.Empty<BaseMythicModel>())
            {
                //Use MythicRecordRepository to get the corresponding MythicRecordModel With Id
                var mythicRecord = await _mythicRecordRepository.Get(baseMythic.ArticleId);

                if (mythicRecord != null)
                {
                    var result = new MythicArticleData<MythicRecordModel>()
                    {
                        BaseMythic = baseMythic,
                        MyhticArticle = mythicRecord
                    };

                    //storing results
                    resultList.Add(result);
                }
                else
                {
                    _logger.LogWarning(CommonErrorUtil.MythicRecordNotExist,
                                        message: "",
                                        details: "ArticleId:" + baseMythic.ArticleId,
                                        "GetWithPagination");
                }
            }

            return resultList;
        }

        /// <summary>
        /// GetAllWithoutDraft
        /// </summary>
        /// <returns></returns>
        public async Task<List<MythicArticleData<MythicRecordModel>>> GetAllWithoutDraft()
        {

            //using BaseMythicRepository to get the List<BaseMythicModel> With BaseMythic
            //Get BaseMythicModel (Expression Version)
            var baseMythicList = await _baseMythicRepository.GetMany(x => x.Id != null
                                                                            && x.ArticleType == ArticleTypeEnum.MythicRecord
                                                                            && x.SubmissionProgress != SubmissionProgressEnum.Draft);
            // The filter keeps only record-type metadata that is not a draft. Deleted entries are
            // not excluded by this predicate.
            if (baseMythicList == null)
            {
                // The details text says Progress: Draft, but drafts are what the query excludes.
                _logger.LogWarning(CommonErrorUtil.BaseMythicListNotExist,
                                    message: "",
                                    "Article Type: Record, Progress: Draft",
                                    "GetAllWithoutDraft");
                // Unlike the pagination methods, a null list returns null to the caller instead of
                // an empty list.
                return null!;
            }

            //set the resultlist
            var resultList = new List<MythicArticleData<MythicRecordModel>>();

            //searching for MythicRecordModel
            foreach (var baseMythic in baseMythicList)
            {
                //Get articles With Article Id
                var mythicRecord = await _mythicRecordRepository.Get(baseMythic.ArticleId);

                if (mythicRecord != null)
                {
                    var result = new MythicArticleData<MythicRecordModel>()
                    {
                        BaseMythic = baseMythic,
                        MyhticArticle = mythicRecord
                    };

                    //storing results
                    resultList.Add(result);
                }
                else
                {
                    _logger.LogWarning(CommonErrorUtil.MythicRecordNotExist,
                                        message: "",
                                        details: "ArticleId:" + baseMythic.ArticleId,
                                        "GetAllWithoutDraft");
                }
            }

            //returning result
            return resultList;
        }

        /// <summary>
        /// GetAll
        /// </summary>
        /// <returns></returns>
        public async Task<List<MythicArticleData<MythicRecordModel>>> GetAll()
        {
            //retrieving and organizing data 
            //Get All BaseMythic
            var baseMythicList = await _baseMythicRepository.GetMany(x => x.Id != null
                                                                            && x.ArticleType == ArticleTypeEnum.MythicRecord);
            // No progress filter is applied here, so drafts are included.
            if (baseMythicList == null)
            {
                _logger.LogWarning(CommonErrorUtil.BaseMythicListNotExist,
                                    message: "",
                                    "Article Type: Mythic Record",
                                    "GetAll");

                // Returns null rather than an empty list, so callers must tell no metadata apart
                // from no matching records.
                return null!;
            }

            var resultList = new List<MythicArticleData<MythicRecordModel>>();

            //searching for MythicRecordModel
            foreach (var baseMythic in baseMythicList)
            {
                //Get articles With Article Id
                var mythicRecord = await _mythicRecordRepository.Get(baseMythic.ArticleId);

                // Missing records are skipped silently here. Unlike GetAllWithoutDraft, nothing is
                // logged.
                if (mythicRecord != null)
                {
                    var result = new MythicArticleData<MythicRecordModel>()
                    {
                        BaseMythic = baseMythic,
                        MyhticArticle = mythicRecord
                    };

                    //storing results
                    resultList.Add(result);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="articleModel"></param>
        /// <returns></returns>
        public async Task<bool> Update(MythicRecordModel articleModel)
        {
            // Only the record document is updated. The shared metadata in the base repository is
            // left unchanged.
            var result = await _mythicRecordRepository.Update(articleModel);

            // A false result is logged as critical and passed on unchanged. No exception is
            // thrown.
            if (!result)
                _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                    "Mythic record cannot be updated because update result returned false.",
                    details: "id:" + articleModel.Id);

            return result;
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="articleModel"></param>
        /// <returns></returns>
        public async Task<MythicRecordModel> Create(MythicRecordModel articleModel)
        {
            var result = await _mythicRecordRepository.Create(articleModel);

            //based on the result
            if (result)
            {
                // Returns the same instance that was passed in, not a copy read back from the
                // repository.
                return articleModel;
            }
            _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                    "Mythic record cannot be created because update result returned false.",
                    details: "id:" + articleModel.Id);

            // On failure the caller gets null despite the non-nullable return type, after a
            // critical log.
            return null!;
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<bool> Delete(string id)
        {
            var mythicRecord = await _mythicRecordRepository.Get(id);
            if (mythicRecord == null) return false;
            // Marks each linked case file deleted before the record itself. Case files already
            // processed stay marked. There is no rollback if a later step fails.
            var allCasefilesDeleted = true;
            foreach (var casefile in mythicRecord.CaseFileIDs)
            {
                // A case file that fails to update is logged, and the loop goes on with the next
                // one.
                allCasefilesDeleted &= await UpdateIsDeletedBaseMythic(casefile);
            }

            // True only when the record and every case file were marked.
            return await UpdateIsDeletedBaseMythic(id) && allCasefilesDeleted;
        }

        /// <summary>
        /// UpdateIsDeletedBaseMythic
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private async Task<bool> UpdateIsDeletedBaseMythic(string id)
        {
            // Looks up the shared metadata by ArticleId, not by its own Id. The id passed in is
            // the record or case file id. If no match is found, there is nothing to mark.
            var baseMythic = await _baseMythicRepository.Get(x => x.ArticleId == id);
            if (baseMythic == null) return false;
            // This is a soft delete. Only the flag changes, and the metadata and record documents
            // both stay in the database.
            baseMythic.IsDeleted = true;

            var result = await _baseMythicRepository.Update(baseMythic);
            // BaseMythicService caches base entries by id under this prefix.
            await _cachingService.Remove("cacheBaseMythicId_" + baseMythic.Id);

            if (!result)
                _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                        "Mythic record cannot be deleted because delete result returned false.",
                        details: "id:" + id);
            return result;
        }
    }
}
