/*
 * Declares helpers that filter memo items by text, strip special characters from a string, and
 * return a cleaned contact list.
 */
using System;
using System.Collections.Generic;
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.ViewModels.Items;

namespace ZalbeVel.Core.Services
{
    public interface IUtilService
    {
        List<ItemArrowCellViewModel> FilterMemo(string filterText, List<ItemArrowCellViewModel> memos);

        String CleanSpecialChars(string text);

        List<Contact> CleanNoPhoneContacts(List<Contact> contacts);
    }
}
