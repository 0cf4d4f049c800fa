/*
 * Extends the store entity with the organization type, a type name, the code and name of its
 * province, city and area, and a store organization type.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 网点详细信息
    /// </summary>
    public class TpntStoreViewModel : TPNT_Store
    {
        public string OrgTypeCode { get; set; }
        public string TypeName { get; set; }
        public string ProvCode { get; set; }
        public string ProvName { get; set; }
        public string CityCode { get; set; }
        public string CityName { get; set; }
        public string AreaCode { get; set; }
        public string AreaName { get; set; }
        public string StoreOrgType { get; set; }
    }
}
