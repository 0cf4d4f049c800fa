/*
 * Code/name entity whose string C_Code is itself the primary key, so each code must be unique.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevAlertConfig
    {
        [Key]
        public string C_Code { get; set; }
        public string C_Name { get; set; }
    }
}
