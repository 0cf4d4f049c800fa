/*
 * Holds one half-day fire patrol row: spot name, creation time and date string, user, grouped
 * content and remark, then seven column pairs.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 防火巡查记录（每半天一行）
    /// </summary>
    public class FireInspectionRecordViewModel
    {
        public string C_Name { get; set; }
        /// <summary>
        /// D_CreateOn is a DateTime while CreateDate is a string, so the two can differ in form and
        /// are set separately.
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        public string UserName { get; set; }
        public string CreateDate { get; set; }
        public string GroupInspectionContent { get; set; }
        public string GroupRemark { get; set; }
        /// <summary>
        /// Each of the seven names from here down pairs with a field of the same name ending in Zt,
        /// such as Fhm with FhmZt and Bzbs with BzbsZt, through Aqck and AqckZt. Adding a column
        /// means adding both fields of its pair.
        /// </summary>
        public string Fhm { get; set; }
        public string FhmZt { get; set; }
        public string Bzbs { get; set; }
        public string BzbsZt { get; set; }
        public string Zdbw { get; set; }
        public string ZdbwZt { get; set; }
        public string Sdwz { get; set; }
        public string SdwzZt { get; set; }
        public string Sstd { get; set; }
        public string SstdZt { get; set; }
        public string Xfqc { get; set; }
        public string XfqcZt { get; set; }
        public string Aqck { get; set; }
        public string AqckZt { get; set; }
    }
}
