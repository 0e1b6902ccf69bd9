/*
 * Stores top-level use categories in the shared JSON file store, adding nothing of its own.
 */
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.DAL
{
    public class TopLevelUseCategoryDAL : BaseFileDAL<TopLevelUseCategory>, ITopLevelUseCategoryDAL
    {
    }
}
