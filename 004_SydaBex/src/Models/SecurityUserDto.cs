/*
 * User identity with an optional id and name. UserCode defaults to zero.
 */
using System;

namespace SydaBex.Models
{
    public class SecurityUserDto
    {
        public Guid? UserId { get; set; } = null;
        public int UserCode { get; set; } = 0;
        public string? UserName { get; set; } = null;
    }
}
