/*
 * Reads oils through the local data-access layer. Each method awaits the matching IOilDAL query
 * and returns its result unchanged, so lookup, filtering and what a missing id yields all come
 * from that layer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.DAL;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;

namespace SolsaNo.Services
{
    public class OilService : IOilService
    {

        private readonly IOilDAL oilDAL;
        private readonly ITochiApi tochiApi;

        public OilService(IOilDAL oilDal, ITochiApi tochiApi)
        {
            oilDAL = oilDal;
            this.tochiApi = tochiApi;

        }

        public async Task<List<Oil>> GetOilsAsync()
        {
            return await oilDAL.GetAllAsync();
        }

        public async Task<Oil> GetOilAsync(Guid oilId)
        {
            return await oilDAL.GetAsync(oilId);
        }

        public async Task<List<Oil>> GetFilteredOilsAsync(string filter)
        {
            return await oilDAL.GetOilsByFilter(filter);
        }
    }
}
