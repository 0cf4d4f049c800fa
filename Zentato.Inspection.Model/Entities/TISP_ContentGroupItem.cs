/*
 * Join entity linking a content group Guid to a content Guid; its own key is G_ID, not C_ID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_ContentGroupItem
    {
        [Key]
        public Guid G_ID { get; set; }
        public Guid G_ContentGroupCode { get; set; }
        public Guid G_ContentCode { get; set; }
    }
}
