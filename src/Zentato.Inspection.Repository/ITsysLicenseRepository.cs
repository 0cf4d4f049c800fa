using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// Licenses keyed by Guid; this repository also reads and writes TSYS_LicenseType records.
    /// </summary>
    public interface ITsysLicenseRepository : IRepositoryBase<TSYS_License>, IRepositoryBaseById<TSYS_License, Guid>
    {
        /// <summary>
        /// 获取所有门店类型
        /// </summary>
        /// <returns></returns>
        IList<TSYS_LicenseType> GetALLLicenseType();

        /// <summary>
        /// 创建门店类型
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        Task CreateLicenseTypeAsync(TSYS_LicenseType entity);

        /// <summary>
        /// 更新门店类型
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        void UpdateLicenseType(TSYS_LicenseType entity);

        /// <summary>
        /// 获取门店类型
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        TSYS_LicenseType GetLicenseTypeByCode(string code);

        /// <summary>
        /// 获取门店权限
        /// </summary>
        /// <param name="typeCode"></param>
        /// <returns></returns>
        Task<TsysLicenseTypePrivViewModel> GetLicensePrivByType(string typeCode);
        /// <summary>
        /// Takes the type id as a string, whereas GetLicensePrivByType takes a type code.
        /// </summary>
        Task<IEnumerable<LicenseTypePrivViewModel>> GetLicensePrivsByTypeIdAsync(string typeId);

    }
}
