/*
 * Holds one row that joins a report content group (patrol item and remark) with one inspection
 * content. The row also carries the content's status, creation time and user name.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 报表内容组与巡检内容
    /// </summary>
    public class ReportContentGroupModel
    {
        public string C_PatrolItem { get; set; }
        public string C_Remark { get; set; }
        public Guid ContentId { get; set; }
        public string ContentName { get; set; }
        public string ContentRemark { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// Nullable, so the row can carry no creation time at all.
        /// </summary>
        public DateTime? D_CreateOn { get; set; }
        public string UserName { get; set; }
    }
}
