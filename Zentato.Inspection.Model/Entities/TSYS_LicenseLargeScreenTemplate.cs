/*
 * Join entity linking a license code to a large screen template code, both strings, keyed by
 * string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_LicenseLargeScreenTemplate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_LargeScreenTemplateCode { get; set; }
    }
}
