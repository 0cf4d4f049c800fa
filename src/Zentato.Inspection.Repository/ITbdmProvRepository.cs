/*
 * Declares the data contract for TBDM_Prov rows keyed by Guid, adding one query that returns a
 * tree-shaped list of view models.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITbdmProvRepository : IRepositoryBase<TBDM_Prov>, IRepositoryBaseById<TBDM_Prov, Guid>
    {
        Task<List<TbdmProvViewModel>> GetProvListTreeAsync();


    }
}
