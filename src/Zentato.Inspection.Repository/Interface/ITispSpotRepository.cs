/*
 * Spot repository keyed by Guid. It adds lookups by QR code with a store code, a spot-content list
 * by QR code alone, and a joined spot list.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispSpotRepository : IRepositoryBase<TISP_Spot>, IRepositoryBaseById<TISP_Spot, Guid>
    {
        /// <summary>
        /// Synchronous and returns a List, unlike the other members.
        /// </summary>
        List<TispSpotViewModel> GetTispSpotJoinContent();
        Task<TispSpotViewModel> GetSpotByQRCodeAsync(string qRCode, string storeCode);
        Task<TispSpotDevStoreViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode);
        /// <summary>
        /// Returns a single TispSpotViewModel, not a sequence.
        /// </summary>
        Task<TispSpotViewModel> GetAllSpotBySqlAsync();
        /// <summary>
        /// Takes no store code, unlike the two QR code lookups above.
        /// </summary>
        Task<IEnumerable<TispSpotContentsViewModel>> GetSpotContentsByQRCodeAsync(string qRCode);
    }
}
