/*
 * Carries one page of rows together with an integer total, set through the two-argument
 * constructor or the properties.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Repository
{
    public class PageData<T>
    {
        public List<T> Rows { get; set; }
        public int Totals { get; set; }

        public PageData()
        {
        }

        public PageData(int totals, List<T> rows)
        {
            Totals = totals;
            Rows = rows;
        }
    }
}
