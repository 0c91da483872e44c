/*
 * Lists security users as dtos holding Oid, user code and user name. It also checks a user name
 * and password pair. When an application name is given, the user must have a role whose name
 * contains that text. The final comparison is delegated to PasswordHasher.ComparePassword with the
 * stored password value.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using StorEvoShop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class UsersService:BaseService
    {
        private XPCollection<SecuritySystemUser> users;
        public UsersService(UnitOfWork unitOfWork) : base(unitOfWork) { users = new XPCollection<SecuritySystemUser>(unitOfWork); }

        public async Task<List<SecurityUserDto>> GetListAsync()
        {
           return (await unitOfWork.Query<SecuritySystemUser>().ToListAsync())
                .Select(x => MapXpoToDto(x))
                .ToList();
        }

        public async Task<bool> ValidateUserPassword(ValidateUserPasswordRequest request)
        {
            var user = await unitOfWork.Query<SecuritySystemUser>().Where(x => x.UserName == request.UserName).FirstOrDefaultAsync();

            // An unknown user, or one with no stored password, yields false instead of an
            // exception.
            if (user == null || user.StoredPassword == null)
            {
                return false;
            }

            // The role check applies only when ApplicationName is non-empty. It is a substring
            // test where one role suffices, so "Shop" passes for a role named "ShopAdmin".
            if (!string.IsNullOrEmpty(request.ApplicationName) && !user.UserRoles.Any(x => x.Roles.Name.Contains(request.ApplicationName)))
            {
                return false;
            }

            return PasswordHasher.ComparePassword(user.StoredPassword, request.Password);
        }

        private SecurityUserDto MapXpoToDto(SecuritySystemUser securitySistemUserXpo)
        {
            return new SecurityUserDto()
            {
                UserId = securitySistemUserXpo.Oid,
                UserCode = securitySistemUserXpo.UserCode,
                UserName = securitySistemUserXpo.UserName
            };
        }

    }
}
