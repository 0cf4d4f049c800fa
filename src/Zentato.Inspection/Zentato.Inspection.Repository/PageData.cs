using System.Collections.Generic;

namespace Zentato.Inspection.Repository
{
    public class PageData<T>
    {
        public List<T> Rows { get; set; }
        public int Totals { get; set; }
    }
}
