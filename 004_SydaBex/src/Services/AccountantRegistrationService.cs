/*
 * Reads accountant registration records through a DevExpress XPO unit of work and turns each into
 * an AccountantRegistrationDto. GetById loads one record by key. List builds a deferred query over
 * a document date range, restricted to company id 1 and optionally to one store code, and then
 * sorts it. Both paths hand every entity to the shared private mapper, which flattens the company,
 * store, currency and optional contact references into plain fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;

namespace SydaBex.Services
{
    public class AccountantRegistrationService : BaseService
    {
        public AccountantRegistrationService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// GetObjectByKey looks the record up by primary key. A missing key is reported by throwing
        /// a generic Exception, never by returning null.
        /// </summary>
        public AccountantRegistrationDto GetById(Guid id)
        {
            var accountantRegistration = unitOfWork.GetObjectByKey<AccountantRegistrations>(id);

            if (accountantRegistration == null)
            {
                throw new Exception($"Accountat registration with id {id} not found");
            }

            return MapXpoToDto(accountantRegistration);
        }

        /// <summary>
        /// The range is half-open: fromDate is included and toDate is excluded. Passing midnight of
        /// one day and midnight of the next returns only that single day's documents.
        /// </summary>
        public List<AccountantRegistrationDto> List(DateTime fromDate, DateTime toDate, string storeCode = null)
        {
            var result = new List<AccountantRegistrationDto>();

            var accountantRegistrations = new XPQuery<AccountantRegistrations>(unitOfWork)
                .Where(x => x.DocumentDate >= fromDate
                            && x.DocumentDate < toDate
                            && x.CompanyId.CompanyId == 1);

            // A null storeCode leaves the query unfiltered by store. Any other value, including an
            // empty string, adds a match on the store's Code.
            if (storeCode != null)
            {
                accountantRegistrations = accountantRegistrations.Where(x => x.StoreId.Code == storeCode);
            }

            // Sorting by date, then store, then registration number and row number keeps the rows
            // of one registration together, in row order, within each date and store.
            accountantRegistrations =
                accountantRegistrations.OrderBy(x => x.DocumentDate)
                    .ThenBy(x => x.StoreId)
                    .ThenBy(x => x.RegistrationNumber)
                    .ThenBy(x => x.RowNumber);

            // The query runs when it is enumerated here, and each resulting entity is mapped one
            // at a time.
            foreach (AccountantRegistrations accountantRegistration in accountantRegistrations)
            {
                AccountantRegistrationDto accountantRegistrationDto = MapXpoToDto(accountantRegistration);
                result.Add(accountantRegistrationDto);
            }

            return result;
        }

        /// <summary>
        /// The mapper dereferences CompanyId, StoreId and StoreId.CountryId.CurrencyId without
        /// checks, so all of them must be set or a NullReferenceException is raised. ContactId is
        /// the only reference treated as optional.
        /// </summary>
        private AccountantRegistrationDto MapXpoToDto(AccountantRegistrations accountantRegistration)
        {
            var accountantRegistrationDto = new AccountantRegistrationDto()
            {
                InternalId = accountantRegistration.AccountantRegistrationGuid,
                AccountantRegistrationId = accountantRegistration.AccountantRegistrationId,
                CompanyId = accountantRegistration.CompanyId.CompanyId,
                CompanyCode = accountantRegistration.CompanyId.Code,
                StoreId = accountantRegistration.StoreId.StoreId,
                StoreCode = accountantRegistration.StoreId.Code,
                RegistrationNumber = accountantRegistration.RegistrationNumber,
                RowNumber = accountantRegistration.RowNumber,
                RegistrationDate = accountantRegistration.Date,
                AccountantCause = accountantRegistration.AccountantCause,
                AccountantCode = accountantRegistration.AccountantCode,
                DocumentNumber = accountantRegistration.DocumentNumber,
                DocumentDate = accountantRegistration.DocumentDate,
                Debit = accountantRegistration.Debit,
                Credit = accountantRegistration.Credit,
                DebitCreditSign = accountantRegistration.DebitCreditSign,
                ValueVatExcluded = accountantRegistration.ValueVatExcluded,
                VatCode = accountantRegistration.VatCode,
                VatRate = accountantRegistration.VatRate,
                VatValue = accountantRegistration.VatValue,
                Notes = accountantRegistration.Notes,
                CreateTime = accountantRegistration.CreateTime,
                RegistrationType = accountantRegistration.RegistrationType,
                TotalDocumentValue = accountantRegistration.TotalDocumentValue,
                TotalDocumentVatValue = accountantRegistration.TotalDocumentVatValue,
                CurrencyId = accountantRegistration.StoreId.CountryId.CurrencyId.CurrencyId,
                StoreExternalCode = accountantRegistration.StoreId.ExternalCode,
                CountryVatCode = accountantRegistration.VatCode,
            };
            // Without a contact, the DTO's ContactId keeps its default value.
            if (accountantRegistration.ContactId != null)
            {
                accountantRegistrationDto.ContactId = accountantRegistration.ContactId.ContactId;
            }

            return accountantRegistrationDto;
        }
    }
}
