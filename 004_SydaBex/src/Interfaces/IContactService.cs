/*
 * Declares contact operations on ContactDto: single and batch create-or-update, listing by time
 * range with an optional store code, and lookup by id, email or fidelity card barcode.
 */
using SydaBex.Models;
using System;
using System.Collections.Generic;

namespace SydaBex.Interfaces
{
    public interface IContactService
    {
        void CreateOrUpdateList(List<ContactDto> contactDtos);
        ContactDto CreateOrUpdate(ContactDto contactDto);
        List<ContactDto> List(DateTime fromTime, DateTime toTime, string? storeCode = null);
        ContactDto GetById(Guid id);
        ContactDto GetByEmail(string email);
        ContactDto GetConctactByFidelityCardBarcode(string barcode);
    }
}
