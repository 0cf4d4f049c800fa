/*
 * Entity holding only a Guid primary key, marked by the Key attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TasksQz
    {
        [Key]
        public Guid C_ID { get; set; }
    }
}
