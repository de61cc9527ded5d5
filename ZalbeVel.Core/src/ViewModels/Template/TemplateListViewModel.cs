/*
 * Lists either the memos of a Category or the choices of a MultipleChoice as arrow cells, sorted
 * by label and filtered by search text. Prepare only stores the raw parameter. Initialize picks a
 * loader by the parameter's type to fill MemosList, then sets the page title, colors and list
 * size. Filtering writes only MemosFiltered through IUtilService.FilterMemo, so MemosList keeps
 * the full sorted list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateListViewModel : PageListViewModel
    {
        /// <summary>
        /// Kept untyped until Initialize, which branches on its runtime type.
        /// </summary>
        object _parameter;

        private readonly IUtilService _utilService;

        public TemplateListViewModel()
        {
            // Resolved from the MvvmCross IoC container when the view model is created, so
            // IUtilService must already be registered then.
            _utilService = Mvx.IoCProvider.Resolve<IUtilService>();
        }

        #region Propriétés
        Category _category;
        public Category Category
        {
            get => _category;
            set
            {
                _category = value;
                RaisePropertyChanged(() => Category);
            }
        }

        MultipleChoice _specialite;
        public MultipleChoice Specialites
        {
            get => _specialite;
            set
            {
                _specialite = value;
                RaisePropertyChanged(() => Specialites);
            }
        }

        bool _hasSearchBar;
        public bool HasSearchBar
        {
            get => _hasSearchBar;
            set
            {
                _hasSearchBar = value;
                RaisePropertyChanged(() => HasSearchBar);
            }
        }

        List<ItemArrowCellViewModel> _memosList;
        public List<ItemArrowCellViewModel> MemosList
        {
            get => _memosList;
            set
            {
                _memosList = value;
                RaisePropertyChanged(() => MemosList);
            }
        }

        List<ItemArrowCellViewModel> _memosFiltered;
        public List<ItemArrowCellViewModel> MemosFiltered
        {
            get => _memosFiltered;
            set
            {
                _memosFiltered = value;
                RaisePropertyChanged(() => MemosFiltered);
            }
        }

        string _searchText;
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                RaisePropertyChanged(() => SearchText);
                // Every assignment refilters at once, so the list follows the text without
                // SearchCommand.
                filterMemo(SearchText);
            }
        }

        public ICommand SearchCommand => new MvxCommand(() =>
        {
            Trace("Search with " + SearchText + " words request");
            // IsRefreshing is set and cleared around a synchronous filter, so both changes happen
            // within this one call.
            IsRefreshing = true;
            filterMemo(SearchText);
            IsRefreshing = false;
            Trace("Search end with " + (MemosList.Count).ToString() + " result(s) found");
        });

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        bool _isHeaderVisible;
        public bool IsHeaderVisible
        {
            get => _isHeaderVisible;
            set
            {
                _isHeaderVisible = value;
                RaisePropertyChanged(() => IsHeaderVisible);
            }
        }

        string _headerQuestion;
        public string HeaderQuestion
        {
            get => _headerQuestion;
            set
            {
                _headerQuestion = value;
                RaisePropertyChanged(() => HeaderQuestion);
            }
        }

        #endregion

        public override void Prepare(object param)
        {
            _parameter = param;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // An exact type test: a subclass of Category would not match here, unlike the is
            // patterns below. A null parameter throws at GetType.
            if (_parameter.GetType() == typeof(Category))
            {
                Category = (Category)_parameter;
                loadItemsCateg();
            }

            else if (_parameter is MessageContent message)
            {
                // MessageContent and Result parents both carry a MultipleChoice in NextContent and
                // show its title as a header. The next line throws if NextContent is not a
                // MultipleChoice.
                Specialites = message.NextContent as MultipleChoice;
                IsHeaderVisible = true;
                HeaderQuestion = Specialites.Title;
                loadItemsMsg();
            }

            else if (_parameter is Result result)
            {
                Specialites = result.NextContent as MultipleChoice;
                IsHeaderVisible = true;
                HeaderQuestion = Specialites.Title;
                loadItemsMsg();
            }

            menuNavBarViewModel.SelectMemo();
            TitrePage = ContextService.GetPageTitle();

            // The colors come from the page title given by ContextService, not from the parameter.
            InitColorsFromCategoryName(TitrePage);

            // Never below 1: an empty or unloaded list gives 1, and a list of 7 gives 7.
            DataListSize = MemosList != null && MemosList.Count > 0 ? MemosList.Count : 1; 
        }

        /// <summary>
        /// Writes only MemosFiltered, so MemosList stays the full list for later searches.
        /// </summary>
        private void filterMemo(string filterText)
        {
            MemosFiltered = _utilService.FilterMemo(SearchText, MemosList);
        }

        /// <summary>
        /// Builds one cell per memo labelled by its Name, sorts with the culture-aware
        /// string.CompareTo, and shows the whole list as filtered. Errors are traced and rethrown,
        /// so Initialize fails too.
        /// </summary>
        void loadItemsCateg()
        {
            try
            {
                MemosList = new List<ItemArrowCellViewModel>();
                foreach (var memo in Category.Memos)
                {
                    MemosList.Add(new ItemArrowCellViewModel(memo, memo.Name));
                }
                MemosList.Sort((x, y) => x.Label.CompareTo(y.Label));
                MemosFiltered = MemosList;
            }
            catch (Exception e)
            {
                Trace($"Exception: {e.Message}");
                throw;
            }
        }
        /// <summary>
        /// Works like loadItemsCateg, but over the MultipleChoice's choices, each labelled by its
        /// Description.
        /// </summary>
        void loadItemsMsg()
        {
            try
            {
                MemosList = new List<ItemArrowCellViewModel>();
                foreach (var choice in Specialites.Choices)
                {
                    MemosList.Add(new ItemArrowCellViewModel(choice, choice.Description));
                }
                MemosList.Sort((x, y) => x.Label.CompareTo(y.Label));
                MemosFiltered = MemosList;
            }
            catch (Exception e)
            {
                Trace($"Exception: {e.Message}");
                throw;
            }
        }


    }
}
