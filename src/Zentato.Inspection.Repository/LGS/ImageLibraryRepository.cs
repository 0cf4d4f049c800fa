/*
 * Provides data access for TLGS_ImageLibrary records keyed by string, taking all its operations
 * from RepositoryBase with the injected context.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.LGS
{
	public class ImageLibraryRepository : RepositoryBase<TLGS_ImageLibrary, string>, IImageLibraryRepository
	{
		public ImageLibraryRepository(InspectionDbContext dbContext) : base(dbContext)
		{
		}
	}
}
