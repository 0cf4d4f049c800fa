/*
 * This repository holds TISP_SecurityImage entities keyed by Guid and adds nothing beyond what its
 * RepositoryBase inherits.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;

namespace Zentato.Inspection.Repository
{
    public class TsecRecordImageRepository : RepositoryBase<TISP_SecurityImage, Guid>, ITsecRecordImageRepository
    {
        public TsecRecordImageRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
