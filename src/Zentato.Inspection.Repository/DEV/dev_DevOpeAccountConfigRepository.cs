/*
 * Concrete repository for TDEV_DevOpeAccountConfig, keyed by Guid. It adds no members, so all of
 * its operations come from RepositoryBase through the context passed to its constructor.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository.DEV.Interface;
using System;

namespace Zentato.Inspection.Repository.DEV
{
    public class dev_DevOpeAccountConfigRepository : RepositoryBase<TDEV_DevOpeAccountConfig, Guid>, Idev_DevOpeAccountConfigRepository
    {
        public dev_DevOpeAccountConfigRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
    }
}
