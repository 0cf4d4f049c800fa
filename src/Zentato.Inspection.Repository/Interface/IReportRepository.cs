/*
 * Declares the data contract for TISP_Report rows keyed by Guid, adding one search-model query
 * that returns ReportViewModel items.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface IReportRepository : IRepositoryBase<TISP_Report>,IRepositoryBaseById<TISP_Report, Guid>
    {
        Task<IEnumerable<ReportViewModel>> GetWithoutReportData(ReportSearchModel searchModel);

    }
}
