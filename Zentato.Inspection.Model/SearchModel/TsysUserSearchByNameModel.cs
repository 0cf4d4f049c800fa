/*
 * Filters users page by page by mobile, name, status, organization and an optional user id.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 用户分页查询
    /// </summary>
    public class TsysUserSearchByNameModel
    {
        public string C_Mobile { get; set; }
        public string C_Name { get; set; }
        public string C_Status { get; set; }
        public Guid G_OrganizeCode { get; set; }
        /// <summary>
        /// G_UserId is nullable while G_OrganizeCode is not, so an unset organization arrives as
        /// Guid.Empty.
        /// </summary>
        public Guid? G_UserId { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
