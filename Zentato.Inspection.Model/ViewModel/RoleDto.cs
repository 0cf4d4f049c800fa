/*
 * Gives a minimal role shape: a Guid ID and a name.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    public class RoleDto
    {
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
    }
}
