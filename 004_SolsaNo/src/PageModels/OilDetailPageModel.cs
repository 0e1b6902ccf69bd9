/*
 * Shows one oil: its text fields, safety note, attribute badges and a list of its uses. Init takes
 * the Oil, then loads the uses asynchronously, so UseCategories stays null until that lookup
 * finishes. Badge taps look up a one-letter code in the shared attributeNames table, which the oil
 * list page also reads. Share and the More commands build their text from the loaded oil and uses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Plugin.Share;
using Plugin.Share.Abstractions;
using SolsaNo.Models;
using SolsaNo.Models.Interfaces;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using Xamarin.Forms;

namespace SolsaNo.PageModels
{
    public class OilDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Maps each one-letter badge code to its display word; internal so OilHomePageModel can
        /// reuse it. Letters not in the table show nothing.
        /// </summary>
        internal static readonly Dictionary<string, string> attributeNames = new Dictionary<string, string>
        {
            { "a", "Aromatic" },
            { "t", "Topical" },
            { "i", "Internal" },
            { "n", "Neat" },
            { "s", "Sensitive" },
            { "d", "Dilute" },
            { "p", "Photosensitizing" }
        };

        readonly IUseCategoryService useCategoryService;

        public OilDetailPageModel(IUseCategoryService useCategoryService)
        {
            this.useCategoryService = useCategoryService;
        }

        public Oil Oil { get; set; }

        public List<UseCategoryViewModel> UseCategories { get; set; }

        public ICommand ShareCommand => new Command(async () =>
            await CrossShare.Current.Share(new ShareMessage { Text = $"{Oil.Name} ({Oil.LatinName})\n{Oil.Description}" }));

        /// <summary>
        /// The parameter is a badge letter, or "m" for the warning icon.
        /// </summary>
        public ICommand ShowExplanationCommand => new Command<string>(letter =>
        {
            if (letter == "m")
            {
                // Oil?. means a tap with no oil loaded shows an alert with null text instead of
                // throwing.
                UserDialogs.Instance.Alert(Oil?.Safety, "Safety");
            }
            else if (letter != null && attributeNames.TryGetValue(letter, out var name))
            {
                UserDialogs.Instance.Alert($"{Oil?.Name} is {name}.", name);
            }
        });

        public ICommand MoreDescriptionCommand => new Command(() => UserDialogs.Instance.Alert(Oil?.Description, Oil?.Name));

        /// <summary>
        /// Lists the use names one per line; before the uses have loaded, the alert body is empty.
        /// </summary>
        public ICommand MoreTopUsesCommand => new Command(() =>
            UserDialogs.Instance.Alert(string.Join("\n", UseCategories?.Select(x => x.Name) ?? Enumerable.Empty<string>()), "Common Uses for this Oil"));

        public override async void Init(object initData)
        {
            base.Init(initData);

            Oil = initData as Oil;
            UseCategories = await GetUseCategories();
        }

        /// <summary>
        /// Primary uses first, then secondary, then the others; uses not stored on the phone are left out.
        /// </summary>
        async Task<List<UseCategoryViewModel>> GetUseCategories()
        {
            var useCategories = new List<UseCategoryViewModel>();
            if (Oil == null) return useCategories;

            // Null lists are skipped; the order is primary, secondary, then other, keeping each
            // list's own order. A use listed twice gets two rows.
            var topUses = new[] { Oil.PrimaryUses, Oil.SecondaryUses, Oil.OtherUses }.Where(x => x != null).SelectMany(x => x);
            foreach (var topUse in topUses)
            {
                // Each use is fetched and awaited in turn, so the order above survives.
                var useCategory = await useCategoryService.GetUseCategoryAsync(topUse.UseCategoryId);
                if (useCategory == null) continue;

                useCategories.Add(new UseCategoryViewModel
                {
                    UseCategory = useCategory,
                    Aromatic = topUse.Aromatic,
                    Topical = topUse.Topical,
                    Internal = topUse.Internal
                });
            }

            return useCategories;
        }

        /// <summary>
        /// A use of this oil, with the ways this oil is used for it.
        /// </summary>
        public class UseCategoryViewModel : ICategory
        {
            public UseCategory UseCategory { get; set; }

            public string Name => UseCategory?.Name;

            public bool Aromatic { get; set; }

            public bool Topical { get; set; }

            public bool Internal { get; set; }
        }
    }
}
