/*
 * Repository for TPRD_Type keyed by Guid; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITprdTypeRepository : IRepositoryBase<TPRD_Type>, IRepositoryBaseById<TPRD_Type, Guid>
    {
    }
}
