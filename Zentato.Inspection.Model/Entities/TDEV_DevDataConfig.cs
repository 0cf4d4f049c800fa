/*
 * Code/name entity keyed by its string C_Code, the same shape as TDEV_DevAlertConfig.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevDataConfig
    {
        [Key]
        public string C_Code { get; set; }
        public string C_Name { get; set; }
    }
}
