/*
 * Request carrying a user name, password and application name to be checked.
 */
namespace SydaBex.Models
{
    public class ValidateUserPasswordRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ApplicationName { get; set; }
    }
}
