/*
 * Shows one memo as a row with a favourite toggle, keeping the favourites as a JSON list of memo
 * names under the "ATFavoris" preference key. The icon is the row's only record of its state: the
 * constructor sets it from whether the stored list contains the label. The toggle command chooses
 * between adding and removing by comparing the current icon, and then writes the whole list back.
 * Tapping the row itself pushes the memo's short name as a breadcrumb, sends a Memo statistic and
 * navigates to the memo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;
using Newtonsoft.Json;
using Xamarin.Essentials;
namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemFavsCellViewModel : ItemViewModel
    {
        private readonly Memo _memo;

        public int HeightFavImage => 25;

        public string Label { get; set; }


        private string EmptyFavIcone = "ZalbeVel.Core.Images.FavorisEmptyVert.png";
        private string FillFavIcone = "ZalbeVel.Core.Images.FavorisFillVert.png";

        private string _favIcone;
        public string FavIcone
        {
            get
            {
                return _favIcone;
            }
            set
            {
                _favIcone = value;
                RaisePropertyChanged(nameof(FavIcone));
            }
        }

        public ItemFavsCellViewModel(Memo memo)
        {
            _memo = memo;
            Label = memo.Name;
            SetStatusFavs();
        }

        private void SetStatusFavs()
        {
            // The list starts empty, so a missing key reads as no favourites.
            List<string> favList = new List<string>();

            if (Preferences.ContainsKey("ATFavoris"))
                favList = JsonConvert.DeserializeObject<List<string>>(Preferences.Get("ATFavoris", string.Empty), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });


            // Matching uses the display name, not the short name, and is case-sensitive, so two
            // memos with the same name share one favourite entry.
            if(favList != null && favList.Contains(Label))
            {
                FavIcone = FillFavIcone;
            }
            else {
                FavIcone = EmptyFavIcone;
            }
        }

        public ICommand UpdateFavsStatus
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // The state comes from the icon, not from storage, so a change made to the
                    // same name by another row is not seen until this row is rebuilt.
                    if (FavIcone == EmptyFavIcone)
                    {
                        var favList = new List<string>();

                        if (Preferences.ContainsKey("ATFavoris"))
                                favList = JsonConvert.DeserializeObject<List<string>>(Preferences.Get("ATFavoris", string.Empty), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto } );

                        favList?.Add(Label);
                        var favSerialize = JsonConvert.SerializeObject(favList);

                        Preferences.Set("ATFavoris", favSerialize);
                        FavIcone = FillFavIcone;
                    }
                    else 
                    {
                        var favList = JsonConvert.DeserializeObject<List<string>>(Preferences.Get("ATFavoris", string.Empty), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto }); ;

                        // Remove drops only the first matching name.
                        favList?.Remove(Label);
                        var favSerialize = JsonConvert.SerializeObject(favList);

                        Preferences.Set("ATFavoris", favSerialize);
                        FavIcone = EmptyFavIcone; 
                    }
                });
            }
        }

        public ICommand OpenItemCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ContextService.AddLevelBreadCrumbs(_memo.ShortName);

                    statisticsService.SendStat(typeof(Memo));
                    GoToNextScreen(_memo);
                });
            }
        }
    }
}
