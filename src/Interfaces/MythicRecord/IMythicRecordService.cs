/*
 * Declares record queries whose predicates filter BaseMythicModel entries and whose results pair
 * each base entry with its MythicRecordModel in MythicArticleData; Program.cs reads the BaseMythic
 * and MyhticArticle members of that pair. Pagination takes a current id, a page size, current and
 * target page numbers and a sort direction. Page counts are computed for a page size, optionally
 * under a predicate. The interface extends IBaseService<MythicRecordModel> and adds its own
 * Create.
 */
using Mythic.Repo.Api.Common.Data.MythicArticle;
using Mythic.Repo.Api.Common.Models.BaseMythic;
using Mythic.Repo.Api.Common.Models.MythicRecord;
using Mythic.Repo.Api.Common.Services;

namespace Mythic.Repo.Api.Common.Interfaces.MythicRecord
{
    public interface IMythicRecordService : IBaseService<MythicRecordModel>
    {
        Task<long> GetTotalPagesCount(int pageSize);
        Task<long> GetTotalPagesCount(System.Linq.Expressions.Expression<Func<BaseMythicModel, bool>> predicate, int pageSize);
        Task<MythicArticleData<MythicRecordModel>> Get(System.Linq.Expressions.Expression<Func<BaseMythicModel, bool>> predicate);
        Task<List<MythicArticleData<MythicRecordModel>>> GetWithPagination(string? currentId = null, int pageSize = 10, int currentPageNum = 0, int targetPageNum = 0, bool isAscending = false);
        Task<List<MythicArticleData<MythicRecordModel>>> GetWithPagination(System.Linq.Expressions.Expression<Func<BaseMythicModel, bool>> predicate, string? currentId = null, int pageSize = 10, int currentPageNum = 0, int targetPageNum = 0, bool isAscending = false);
        Task<List<MythicArticleData<MythicRecordModel>>> GetAllWithoutDraft();
        Task<List<MythicArticleData<MythicRecordModel>>> GetAll();
        Task<MythicRecordModel> Create(MythicRecordModel articleModel);
    }
}
