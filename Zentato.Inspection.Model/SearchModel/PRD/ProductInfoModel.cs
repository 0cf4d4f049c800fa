/*
 * Carries a batch of tagged goods, with the device code and the creator, for one shelving request.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.SearchModel.PRD
{
    /// <summary>
    /// 上、下架产品
    /// </summary>
    public class ProductInfoModel
    {
        public List<epcModel> goods { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_CreateBy { get; set; }
    }
}
