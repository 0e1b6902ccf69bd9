/*
 * Reads FAQ entries from the local FAQ store and returns them as a list sorted ascending by Order,
 * with ties kept in stored order since OrderBy is stable.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using SolsaNo.Services.Interfaces;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.DAL.Interfaces;
using TinyMessenger;
using SolsaNo.Messages;

namespace SolsaNo.Services
{
    public class FAQService : IFAQService
    {
        ITochiApi tochiApi;
        readonly IFAQDAL fAQDAL;

        public FAQService(ITochiApi tochiApi, IFAQDAL fAQDAL)
        {
            this.tochiApi = tochiApi;
            this.fAQDAL = fAQDAL;
        }

        public async Task<List<FAQ>> GetFAQs()
        {
            var faqs = await fAQDAL.GetAllAsync();
            return faqs.OrderBy(x => x.Order).ToList();
        }
    }
}
