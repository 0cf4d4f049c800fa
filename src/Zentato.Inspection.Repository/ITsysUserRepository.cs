/*
 * Declares the data contract for TSYS_User rows keyed by Guid. It adds a user check, synchronous
 * single-user and list lookups, and async lookups by store code, record item code and role. It
 * also adds login and user-detail queries driven by a LoginModel, the detail one in both sync and
 * async forms, and a name search returning PageData with the total count.
 */
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.SearchModel;
using System.Threading.Tasks;
using Zentato.Inspection.Model;

namespace Zentato.Inspection.Repository
{
    public interface ITsysUserRepository : IRepositoryBase<TSYS_User>, IRepositoryBaseById<TSYS_User, Guid>
    {
        /// <summary>
        /// Returns void, so any check outcome cannot come back through the return value.
        /// </summary>
        void CheckUser(TsysUserCreateViewModel user);
        TSYS_User GetUser(TsysUserSearchModel user);
        List<TSYS_User> GetUserList();

        Task<IEnumerable<TSYS_User>> GetByStoreCodeAsync(string storeCode);

        Task<IEnumerable<TSYS_User>> GetByRecordItemCodeAsync(string itemCode);

        Task<TSYS_User> LoginByAsync(LoginModel loginModel);

        Task<TsysUserDetailViewModel> GetUserDetailByAsync(LoginModel loginModel);

        TsysUserDetailViewModel GetUserDetail(LoginModel loginModel);

        Task<IEnumerable<TSYS_User>> GetUserDetailByRole(TsysUserByRoleSearchModel roleSearchModel);

        Task<PageData<TsysUserDetailWithOrgRoleViewModel>> GetByNameAsync(TsysUserSearchByNameModel searchModel);


    }
}
