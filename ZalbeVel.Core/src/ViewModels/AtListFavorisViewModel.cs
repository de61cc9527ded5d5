/*
 * Lists the memos of a category passed in navigation, with a text search and a toggle that narrows
 * the list to favourites. Favourites are labels kept as a JSON list in preferences under
 * "ATFavoris". MemosList holds the full set built by LoadItemsCateg, and MemosFiltered is the
 * bound view that FilterMemo and FilterFavorisMemo rebuild. Prepare must store the parameter
 * before Initialize reads it to load the list, title, colours and DataListSize. Changing
 * SearchText refilters at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace ZalbeVel.Core.ViewModels
{
    public class AtListFavorisViewModel : PageListViewModel
    {
        /// <summary>
        /// Stored by Prepare and read once by Initialize; only a Category parameter loads any
        /// memos.
        /// </summary>
        object _parameter;
        private readonly IUtilService _utilService;
        /// <summary>
        /// True while only favourites are shown. UpdateFavorisCommand flips it, and both filters
        /// read it.
        /// </summary>
        bool _favorisOn;

        public int HeightTopBar => 55;

        public int HeightImage => 17;

        public int HeightFavImage => 25;

        /// <summary>
        /// Its Memos are reloaded each time favourites mode is turned off.
        /// </summary>
        Category _category;
        public List<ItemFavsCellViewModel> MemosList
        {
            get => _memosList;
            set
            {
                _memosList = value;
                RaisePropertyChanged(nameof(MemosList));
            }
        }

        public ObservableCollection<ItemFavsCellViewModel> MemosFiltered
        {
            get => _memosFiltered;
            set
            {
                _memosFiltered = value;
                RaisePropertyChanged(nameof(MemosFiltered));
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                RaisePropertyChanged(nameof(SearchText));
                // Refilters on every change, so results follow typing without SearchCommand.
                FilterMemo();
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        public string FavorisIcone
        {
            get => _favorisIcone;
            set
            {
                _favorisIcone = value;
                RaisePropertyChanged(nameof(FavorisIcone));
            }
        }

        public AtListFavorisViewModel()
        {
            _utilService = Mvx.IoCProvider.Resolve<IUtilService>();
        }

        /// <summary>
        /// The refreshing flag is raised and lowered within one synchronous call, around an
        /// immediate filter.
        /// </summary>
        public ICommand SearchCommand => new MvxCommand(() =>
        {
            Trace($"Search with {SearchText} words request");
            IsRefreshing = true;
            FilterMemo();
            IsRefreshing = false;
            Trace($"Search end with {MemosFiltered.Count} result(s) found");
        });

        private string EmptyFavIcone = "ZalbeVel.Core.Images.FavorisEmptyBlanc.png";
        private string FillFavIcone = "ZalbeVel.Core.Images.FavorisFillBlanc.png";
        public ICommand UpdateFavorisCommand => new MvxCommand(() =>
        {
            // The icon is picked from the state before the flip: off becomes the filled icon, on
            // becomes the empty one. Only the backing field is written, so
            // RaiseAllPropertiesChanged below publishes it.
            _favorisIcone = _favorisOn ? EmptyFavIcone : FillFavIcone;

            _favorisOn = !_favorisOn;
            // Turning the mode off reloads the whole category through LoadItemsCateg, which shows
            // every memo even if SearchText still holds a filter.
            FilterFavorisMemo();
            RaiseAllPropertiesChanged();
        });


        private void FilterFavorisMemo()
        {
            if (_favorisOn)
            {
                var favsList = new List<string>();

                // Without the key the list stays empty, so favourites mode shows no memos.
                if (Preferences.ContainsKey("ATFavoris"))
                {
                    favsList = JsonConvert.DeserializeObject<List<string>>(Preferences.Get("ATFavoris", string.Empty), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
                }

                // Labels are matched exactly; a saved label with no memo in this category is
                // skipped.
                var newList = favsList?.Select(x => MemosList.Find(y => y.Label.Equals(x))).Where(x => x != null).ToList();
                // Ordinal order puts upper case first: "Zinc" sorts before "acide".
                newList?.Sort((x, y) => string.Compare(x.Label, y.Label, StringComparison.Ordinal));

                MemosFiltered = new ObservableCollection<ItemFavsCellViewModel>(newList);
            }
            else
            {
                LoadItemsCateg();
            }

        }


        public MvxCommand GoBackCommand => new MvxCommand(GoPreviousPage);

        private ObservableCollection<ItemFavsCellViewModel> _memosFiltered;

        private List<ItemFavsCellViewModel> _memosList;

        private string _searchText;

        private bool _isRefreshing;

        private string _favorisIcone;

        /// <summary>
        /// Only keeps the parameter; it is used in Initialize.
        /// </summary>
        public override void Prepare(object param)
        {
            _parameter = param;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            _favorisIcone = EmptyFavIcone;
            _favorisOn = false;

            // Any other parameter leaves MemosList null.
            var cat = _parameter as Category;
            if (cat != null)
            {
                _category = cat;
                LoadItemsCateg();
            }

            menuNavBarViewModel.SelectMemo();

            TitrePage = ContextService.GetPageTitle();

            InitColorsFromCategoryName(TitrePage);

            // Never below 1: a null or empty list gives 1, and 12 memos give 12.
            DataListSize = MemosList != null && MemosList.Count > 0 ? MemosList.Count : 1;

            await RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Builds MemosFiltered from the full list, or from the favourites when that mode is on,
        /// then applies the search text.
        /// </summary>
        private void FilterMemo()
        {
            var memos = MemosList;
            // With favourites shown, the search runs over the favourites alone.
            if (_favorisOn)
            {
                FilterFavorisMemo();
                memos = MemosFiltered.ToList();
            }
            // Search starts at three characters; shorter text shows the list unfiltered.
            if (string.IsNullOrEmpty(SearchText) || SearchText.Length < 3)
            {
                MemosFiltered = new ObservableCollection<ItemFavsCellViewModel>(memos);
                return;
            }

            var filterText = SearchText;

            // Both the search text and each label pass through CleanSpecialChars, so they are
            // compared in the same form. Contains is then an ordinal, case-sensitive match.
            filterText = _utilService.CleanSpecialChars(filterText);

            var newList = memos.Where(x => _utilService.CleanSpecialChars(x.Label).Contains(filterText)).ToList();
            newList.Sort((x, y) => string.Compare(x.Label, y.Label, StringComparison.Ordinal));

            MemosFiltered = new ObservableCollection<ItemFavsCellViewModel>(newList);
        }

        /// <summary>
        /// Sorts the category's own Memos list in place by Name, wraps each memo in an
        /// ItemFavsCellViewModel, and shows all of them. Filters sort by Label instead. Any
        /// failure, such as no category set, is traced and rethrown.
        /// </summary>
        private void LoadItemsCateg()
        {
            try
            {
                var memosList = _category.Memos;
                memosList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.Ordinal));
                MemosList = new List<ItemFavsCellViewModel>();
                memosList.ForEach(x => MemosList.Add(new ItemFavsCellViewModel(x)));
                MemosFiltered = new ObservableCollection<ItemFavsCellViewModel>(MemosList);
            }
            catch (Exception e)
            {
                Trace($"Exception: {e.Message}");
                throw;
            }
        }
    }
}
