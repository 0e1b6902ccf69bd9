/*
 * Clears the app's local data by deleting files from PCLStorage local storage. Only top-level
 * files in that folder whose names end in ".filedb" or ".png" are removed; other files and
 * subfolders stay.
 */
using System;
using System.Threading.Tasks;
using FFImageLoading;
using PCLStorage;
using SolsaNo.Messages;
using SolsaNo.Services.Interfaces;
using TinyMessenger;
using SolsaNo.Services;

namespace SolsaNo.Services
{
    public class DatabaseService : IDatabaseService
    {
        private readonly ILocalSettings settings;
        private readonly IUserService userService;
        private readonly IOilService oilService;
        private readonly IMentorService mentorService;
        private readonly IUseCategoryService useCategoryService;
        private readonly IRecipeService recipeService;
        private readonly IDeviceInformationService deviceInfoService;
        private readonly IViewInstructionService viewInstructionService;

        public DatabaseService(ILocalSettings settings,
            IUserService userService,
            IOilService oilService,
            IMentorService mentorService,
            IUseCategoryService useCategoryService,
            IRecipeService recipeService,
            IDeviceInformationService deviceInfoService,
            IViewInstructionService viewInstructionService)

        {
            this.settings = settings;
            this.userService = userService;
            this.oilService = oilService;
            this.mentorService = mentorService;
            this.useCategoryService = useCategoryService;
            this.recipeService = recipeService;
            this.deviceInfoService = deviceInfoService;
            this.viewInstructionService = viewInstructionService;
        }

        public async Task DeleteDatabaseAsync()
        {
            try
            {
                var files = await FileSystem.Current.LocalStorage.GetFilesAsync();

                // Files are deleted one at a time; any failure in listing or deleting ends the
                // loop silently, so some files may remain.
                foreach (var file in files)
                {
                    // The match is on the end of the name and is case-sensitive under the current
                    // culture, e.g. "a.PNG" is kept.
                    if (file.Name.EndsWith(".filedb") || file.Name.EndsWith(".png"))
                    {
                        await file.DeleteAsync();
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
