/*
 * Repository for TSYS_Version keyed by Guid; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITsysVersionRepository : IRepositoryBase<TSYS_Version>, IRepositoryBaseById<TSYS_Version, Guid>
    {
    }
}
