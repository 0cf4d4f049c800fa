/*
 * Repository for TPNT_Area keyed by Guid; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITpntAreaRepository : IRepositoryBase<TPNT_Area>, IRepositoryBaseById<TPNT_Area, Guid>
    {
    }
}
