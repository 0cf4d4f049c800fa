/*
 * Gives callers a user repository bound to one InspectionDbContext. While the backing field is
 * null, each read of TsysUserRepository builds a new TsysUserRepository over that same context.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Common;

namespace Zentato.Inspection.Repository
{
    public class RepositoryWrapper : IRepositoryWrapper
    {
        public InspectionDbContext InspectionDbContext { get; }

        private ITsysUserRepository _tsysUserRepository = null;

        public RepositoryWrapper(InspectionDbContext inspectionDbContext)
        {
            InspectionDbContext = inspectionDbContext;
        }

        public ITsysUserRepository TsysUserRepository { get => _tsysUserRepository ?? new TsysUserRepository(InspectionDbContext); }

    }
}
