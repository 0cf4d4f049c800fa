/*
 * Extends the TPRD_Product entity with name, spec, brand, vender and production area, so one
 * object carries a product together with its SKU details.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 产品及其SKU信息
    /// </summary>
    public class TprdProductViewModel : TPRD_Product
    {
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }
    }
}
