/*
 * Treats two record images as equal when their C_RecordImageId values match and hashes by that id,
 * so hash-based collections and LINQ set operations collapse images sharing an id; neither
 * argument may be null.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Repository
{
    using Zentato.Inspection.Model;


    /// <summary>     
    ///  按记录图片ID比较两张记录图片的比较类     
    /// </summary>    
    public class MtnRecordImageComparer : IEqualityComparer<MtnRecordImage>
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
