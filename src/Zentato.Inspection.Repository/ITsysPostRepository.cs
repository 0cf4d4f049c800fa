/*
 * Repository for TSYS_Post keyed by Guid; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITsysPostRepository : IRepositoryBase<TSYS_Post>, IRepositoryBaseById<TSYS_Post, Guid>
    {
    }
}
