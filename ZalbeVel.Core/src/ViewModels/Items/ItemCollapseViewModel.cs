/*
 * Models one expandable section built from a Collapse. It copies the title and items, starts
 * expanded and bold only when the title contains "1ère intention", and is enabled only when the
 * collapse has an item list. The toggle command flips visibility and boldness together and then
 * reports the title through the static OnItemChanged callback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels;
using MvvmCross.Commands;
using Xamarin.Forms;
namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemCollapseViewModel : ItemViewModel
    {
        public String CollapseTitle { get; set; }
        public List<ResultItem> CollapseItems { get; set; }

        public bool IsChildrenVisible { get; set; }
        public FontAttributes TitleFontAttribute { get; set; }
        /// <summary>
        /// IsChildrenVisible, TitleFontAttribute and this icon raise no change notification, so a
        /// view sees a toggle only when it re-reads the item.
        /// </summary>
        public string StateIconSource => IsChildrenVisible ? "ZalbeVel.Core.Images.minusGrey.png" : "ZalbeVel.Core.Images.plusGrey.png";
        /// <summary>
        /// The callback is static, so one handler is shared by every instance, and it must be
        /// assigned before any toggle runs.
        /// </summary>
        public static Action<string> OnItemChanged;

        private bool _isEnabled = false;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public ItemCollapseViewModel(Collapse collapse)
        {
            TitleFontAttribute = FontAttributes.None;
            CollapseTitle = collapse.Title;
            CollapseItems = new List<ResultItem>();

            // string.Contains is ordinal and case-sensitive, so the exact phrase must appear in
            // the title.
            if (CollapseTitle.Contains("1ère intention"))
            {
                TitleFontAttribute = FontAttributes.Bold;
                IsChildrenVisible = true;
            }
            else
                IsChildrenVisible = false;

            IsEnabled = false;

            // A null item list leaves CollapseItems empty and the item disabled; an empty list
            // that is not null still enables it.
            if (collapse.Items != null)
            {
                IsEnabled = true;
                foreach (var item in collapse.Items)
                {
                    CollapseItems.Add(item);
                }
            }
        }

        public ICommand ColExpCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    IsChildrenVisible = !IsChildrenVisible;

                    if (IsChildrenVisible)
                        TitleFontAttribute = FontAttributes.Bold;
                    else 
                        TitleFontAttribute = FontAttributes.None; 

                    OnItemChanged.Invoke(CollapseTitle);
                });
            }
        }
    }
}
