using System.Collections;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;

namespace Zentato.Inspection.Repository
{
    using Zentato.Inspection.Model;
    using System.Collections;
    using System.Collections.Generic;


    /// <summary>     
    ///  自定义二个类的比较类     
    /// </summary>    
    public class Compare : IEqualityComparer<MtnRecordImage>
    {
        public bool Equals(MtnRecordImage x, MtnRecordImage y)
        {
            return x.C_RecordImageId == y.C_RecordImageId;
        }

        public int GetHashCode(MtnRecordImage obj)
        {
            return obj.C_RecordImageId.GetHashCode();
        }
    }

}
