/*
 * Exercises SavedTranslationsHandling against a real file in the temp directory, checking
 * persistence by reading it back through a fresh instance rather than the cache. Each test gets
 * its own file name, since xUnit builds a new instance per test, and Dispose removes the file. The
 * tests cover replacement and deletion by equality, DeleteAll, in-place reloading, failed writes,
 * pushed notifications and the stored window position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace DeepL.Models.SavedTranslations
{
    public class SavedTranslationsHandlingTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        private readonly SavedTranslation hello = new SavedTranslation(Guid.NewGuid(), "en", "Hello", "de", "Hallo", null);
        private readonly SavedTranslation goodbye = new SavedTranslation(Guid.NewGuid(), "en", "Goodbye", "fr", "Au revoir", "note");

        public void Dispose()
        {
            // File.Delete does not throw when the file was never created, as in the test whose
            // write fails.
            File.Delete(path);
        }

        private SavedTranslationsHandling Reload()
        {
            var store = new SavedTranslationsHandling(path);
            store.Load();
            return store;
        }

        [Fact]
        public void SavedEntriesComeBackAfterLoad()
        {
            var store = new SavedTranslationsHandling(path);
            Assert.True(store.Save(hello));
            Assert.True(store.Save(goodbye));

            var loaded = Reload().SavedTranslations;
            Assert.Equal(2, loaded.Count);
            // Entries come back in the order they were saved.
            Assert.Equal(new[] { hello.Id, goodbye.Id }, new[] { loaded[0].Id, loaded[1].Id });
            Assert.Equal(("Au revoir", "note"), (loaded[1].TargetText, loaded[1].Payload));
        }

        [Fact]
        public void SaveOfAnEqualEntryReplacesTheOldOne()
        {
            var store = new SavedTranslationsHandling(path);
            store.Save(hello);
            var other = new SavedTranslation(Guid.NewGuid(), "en", "Hello", "de", "Guten Tag", null);
            // other equals hello, so the file ends with one entry carrying other's Id and target
            // text.
            store.Save(other);

            var loaded = Assert.Single(Reload().SavedTranslations);
            Assert.Equal((other.Id, "Guten Tag"), (loaded.Id, loaded.TargetText));
        }

        [Fact]
        public void DeleteMatchesByEqualityAndReportsAbsentEntries()
        {
            var store = new SavedTranslationsHandling(path);
            store.Save(hello);
            store.Save(goodbye);

            // An empty target text still matches hello; deleting hello afterwards finds nothing
            // and returns false.
            Assert.True(store.Delete(new SavedTranslation(Guid.NewGuid(), "en", "Hello", "de", "", null)));
            Assert.False(store.Delete(hello));
            Assert.Equal(goodbye.Id, Assert.Single(Reload().SavedTranslations).Id);
        }

        [Fact]
        public void DeleteAllLeavesNothingAfterReload()
        {
            var store = new SavedTranslationsHandling(path);
            store.Save(hello);
            store.Save(goodbye);

            Assert.True(store.DeleteAll());
            Assert.Empty(Reload().SavedTranslations);
        }

        [Fact]
        public void LoadOverwritesTheCacheInTheSameList()
        {
            new SavedTranslationsHandling(path).Save(hello);
            var store = new SavedTranslationsHandling(path);
            var list = store.SavedTranslations;
            // goodbye exists only in memory; Load must drop it and refill this same list object
            // from the file.
            list.Add(goodbye);

            store.Load();
            Assert.Same(list, store.SavedTranslations);
            Assert.Equal(hello.Id, Assert.Single(list).Id);
        }

        [Fact]
        public void SaveReturnsFalseWhenTheFileCannotBeWritten()
        {
            // The directory part lies under a file path that is not a directory, so the write
            // throws an IOException subtype and Save reports false.
            var store = new SavedTranslationsHandling(Path.Combine(path, "missing", "store.json"));
            Assert.False(store.Save(hello));
        }

        [Fact]
        public void ObserveSavesPushesOnSaveAndDelete()
        {
            var store = new SavedTranslationsHandling(path);
            var pushed = new List<SavedTranslation>();
            store.ObserveSaves.Subscribe(pushed.Add);

            store.Save(hello);
            store.Delete(hello);
            // Delete pushes the stored entry, which here is the same hello object.
            Assert.Equal(new[] { hello, hello }, pushed);
        }

        [Fact]
        public void WindowPositionIsNullUntilSetAndComesBackAfterReload()
        {
            // No file exists yet, so every window value is null.
            var store = Reload();
            Assert.Equal(new double?[] { null, null, null, null }, new[] { store.WindowLeft, store.WindowTop, store.WindowWidth, store.WindowHeight });

            store.SetPosition(10, 20, 300, 400);
            store = Reload();
            Assert.Equal(new double?[] { 10, 20, 300, 400 }, new[] { store.WindowLeft, store.WindowTop, store.WindowWidth, store.WindowHeight });
        }
    }
}
