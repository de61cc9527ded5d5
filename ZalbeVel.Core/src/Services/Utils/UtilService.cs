/*
 * Helpers for filtering memo cells by typed text and for dropping contacts without phones.
 * FilterMemo passes both query and labels through CleanSpecialChars before matching word prefixes.
 */
using System;
using System.Collections.Generic;
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.ViewModels.Items;

namespace ZalbeVel.Core.Services.Utils
{
    public class UtilService : IUtilService
    {
        public List<ItemArrowCellViewModel> FilterMemo(string filterText, List<ItemArrowCellViewModel> memos)
        {
            // Null, empty or one- and two-character queries return the input list itself,
            // unfiltered.
            if (string.IsNullOrEmpty(filterText) || filterText.Length < 3)
            {
                return memos;
            }

            List<ItemArrowCellViewModel> returnedList = new List<ItemArrowCellViewModel>();
            filterText = CleanSpecialChars(filterText);
            if (memos != null)
            {
                foreach (var memo in memos)
                {
                    // Example: query "Élec" cleans to "elec". A label such as "Bilan Électrique"
                    // cleans to "bilan electrique", and its word "electrique" starts with "elec",
                    // so the memo is kept. The break adds each memo at most once.
                    var words = CleanSpecialChars(memo.Label).Split(' ');
                    foreach (var word in words)
                    {
                        if (word.StartsWith(filterText.ToLower(), StringComparison.CurrentCultureIgnoreCase))
                        {
                            returnedList.Add(memo);
                            break;
                        }
                    }
                }
            }
            return returnedList;
        }

        public string CleanSpecialChars(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            // Lower-cases first, so uppercase accented letters are also folded, but only é, è, ë
            // and ô become plain letters, and other accents still block a match.
            return text.ToLower().Replace("é", "e").Replace("è", "e").Replace("ë", "e").Replace("ô", "o");
        }

        public List<Contact> CleanNoPhoneContacts(List<Contact> contacts)
        {
            var newList = new List<Contact>();
            if (contacts != null)
            {
                foreach (var contact in contacts)
                {
                    // Only an exactly empty phone is dropped, and a null phone is kept.
                    if (contact.Phone != "")
                    {
                        newList.Add(contact);
                    }
                }
            }
            return newList;

        }
    }
}
