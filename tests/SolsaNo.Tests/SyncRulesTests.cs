using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using SolsaNo.DAL;
using SolsaNo.DTO;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Services;
using SolsaNo.Services.DownloadServices;
using SolsaNo.Services.DownloadServices.Interface;
using TinyMessenger;
using Xunit;

namespace SolsaNo.Tests
{
    /// <summary>
    /// The rules the start rests on: settings kept in the phone's storage, and each part of a download stored by one service.
    /// </summary>
    public class SyncRulesTests
    {
        public SyncRulesTests()
        {
            Standins.DeviceStorage.DataPath = PhoneRun.NewDataDir();
            // Without the CanResolve guard, a second test instance would register the same service
            // again.
            if (!FreshIOC.Container.CanResolve<ITinyMessengerHub>())
                FreshIOC.Container.Register<ITinyMessengerHub>(WelraLia.Core.Helpers.Messenger.Instance);
            if (!FreshIOC.Container.CanResolve<Services.Interfaces.IInsightService>())
                FreshIOC.Container.Register<Services.Interfaces.IInsightService, InsightService>();
        }

        [Fact]
        public void SettingsStayInTheirDataFolderUntilCleared()
        {
            var folder = Standins.DeviceStorage.DataPath;
            var lastSync = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.FromHours(2));
            // These values are written into the folder that DataPath names at this moment.
            var settings = new LocalSettings
            {
                CurrentUser = new User { Id = Guid.NewGuid(), FirstName = "Ann", FavoriteRecipeIds = { Guid.Empty } },
                ContentLastUpdated = lastSync,
                ChatEnabled = true
            };

            // The same object reports no user once DataPath names an empty folder, and Ann again
            // once it is switched back. So settings are read from storage on each access, not held
            // in the object.
            Standins.DeviceStorage.DataPath = PhoneRun.NewDataDir();
            Assert.Null(settings.CurrentUser);
            Standins.DeviceStorage.DataPath = folder;

            Assert.Equal("Ann", settings.CurrentUser.FirstName);
            Assert.Equal(new[] { Guid.Empty }, settings.CurrentUser.FavoriteRecipeIds);
            Assert.Equal(lastSync, settings.ContentLastUpdated);
            Assert.True(settings.ChatEnabled);

            // Clearing resets to defaults: no user and chat off.
            settings.ClearSettings();
            Assert.Null(settings.CurrentUser);
            Assert.False(settings.ChatEnabled);
        }

        [Fact]
        public void EachPartOfADownloadHasExactlyOneService()
        {
            // Some services are built with null because only IsMatch is called on them here.
            var services = new List<IDownloadDataService>
            {
                new UserDownloadService(null), new MentorDownloadService(null),
                new FeaturedRecipeDownloadService(new FeaturedRecipeDAL()), new ContactGroupDownloadService(new ContactGroupDAL()),
                new ContactDownloadService(new ContactDAL()), new FaqDownloadService(new FAQDAL()), new OilDownloadService(new OilDAL()),
                new RecipeDownloadService(new RecipeDAL(), null), new TopLevelUsesDownloadService(new TopLevelUseCategoryDAL()),
                new UseCategoryDownloadService(new UseCategoryDAL()), new ViewInstructionsDownloadService(new ViewInstructionDAL())
            };
            // Every public property of both download DTOs counts as one part.
            var parts = typeof(AppDataDownloadDto).GetProperties().Concat(typeof(UserDataDownloadDto).GetProperties()).ToList();

            // Exactly one match per part; together with the loop below, no part goes unhandled and
            // no service is idle.
            foreach (var part in parts)
                Assert.Single(services, s => s.IsMatch(part.PropertyType, part.Name));
            foreach (var service in services)
                Assert.Contains(parts, p => service.IsMatch(p.PropertyType, p.Name));
        }

        [Fact]
        public async Task ADownloadStoresTheRecordsDropsTheDeletedAndAnnouncesTheList()
        {
            var dal = new OilDAL();
            var old = new Oil { Id = Guid.NewGuid(), Name = "Old" };
            await dal.AddAsync(old);
            List<Oil> announced = null;
            var token = Messenger.Instance.Subscribe<OilsUpdatedMessage>(m => announced = m.Oils);

            // The first record marks the stored "Old" oil deleted, and the second is new.
            // Afterwards only "New" remains, and the message lists only "New".
            await new OilDownloadService(dal).DownloadAsync(new List<Oil> { new Oil { Id = old.Id, IsDeleted = true }, new Oil { Id = Guid.NewGuid(), Name = "New" } });
            // Unsubscribing keeps later publishes on the shared Messenger from writing into
            // announced.
            Messenger.Instance.Unsubscribe<OilsUpdatedMessage>(token);

            Assert.Equal(new[] { "New" }, (await dal.GetAllAsync()).Select(x => x.Name));
            Assert.Equal(new[] { "New" }, announced.Select(x => x.Name));
        }

        [Fact]
        public async Task ChangesMadeTogetherAllLand_AndNoneSavesOverAFileItCannotRead()
        {
            var dal = new ContactDAL();
            // Twenty concurrent writes to one DAL must all survive, so no write may overwrite
            // another's result.
            await Task.WhenAll(Enumerable.Range(0, 20).Select(i => Task.Run(() => dal.AddOrUpdateAsync(new Contact { Id = Guid.NewGuid(), FirstName = "C" + i }))));
            Assert.Equal(20, (await dal.GetAllAsync()).Count);

            var file = Path.Combine(Standins.DeviceStorage.DataPath, "Contact.filedb");
            // Truncated JSON leaves the file unreadable.
            File.WriteAllText(file, "[{\"FirstName\":");
            // The write must fail and leave the file byte for byte as it was.
            await Assert.ThrowsAnyAsync<Exception>(() => dal.AddOrUpdateAsync(new Contact { Id = Guid.NewGuid(), FirstName = "Late" }));
            Assert.Equal("[{\"FirstName\":", File.ReadAllText(file));
        }
    }
}
