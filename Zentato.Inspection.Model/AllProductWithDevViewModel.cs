/*
 * Extends the product view model with a sequence of DevData entries for that product.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 产品及其设备数据
    /// </summary>
    public class AllProductWithDevViewModel : TprdProductViewModel
    {
        public IEnumerable<DevData> DevDatas { get; set; }
    }
}
