/*
 * Holds the saved translations and window bounds in memory and mirrors them into one JSON file.
 * Load replaces the in-memory state from the file, and each change through Save, Delete, DeleteAll
 * or SetPosition rewrites the whole file from the current state via Write. Every entry that is
 * loaded, saved or removed is also pushed to subscribers of ObserveSaves, after the file write has
 * been attempted. Until Load is called, a new instance has an empty list and null window bounds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Text.Json;

namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// Keeps the saved translations and the position of the saved-translations window in one JSON file.
    /// </summary>
    public class SavedTranslationsHandling : ISavedTranslationsHandling, ISavedTranslationsWindowHandling
    {
        private readonly string path;
        /// <summary>
        /// Shared by Load, Save, Delete and DeleteAll; subscribers get only the entry, not the kind
        /// of change, so a save and a delete of the same entry look alike.
        /// </summary>
        private readonly Subject<SavedTranslation> saves = new Subject<SavedTranslation>();

        /// <summary>
        /// Creates a store that reads and writes the given file; nothing is read until Load is called
        /// </summary>
        /// <param name="path">Path of the JSON storage file</param>
        public SavedTranslationsHandling(string path)
        {
            this.path = path;
        }

        /// <inheritdoc />
        public IList<SavedTranslation> SavedTranslations { get; } = new List<SavedTranslation>();

        /// <inheritdoc />
        public IObservable<SavedTranslation> ObserveSaves => saves;

        /// <inheritdoc />
        public double? WindowLeft { get; private set; }

        /// <inheritdoc />
        public double? WindowTop { get; private set; }

        /// <inheritdoc />
        public double? WindowHeight { get; private set; }

        /// <inheritdoc />
        public double? WindowWidth { get; private set; }

        /// <inheritdoc />
        public void Load()
        {
            // Clears the existing list instead of replacing it, so callers holding
            // SavedTranslations see the reloaded entries, and entries added before Load are
            // dropped.
            SavedTranslations.Clear();
            // A missing file yields an empty StorageFile, leaving the list empty and all four
            // window values null.
            var stored = File.Exists(path)
                ? JsonSerializer.Deserialize<StorageFile>(File.ReadAllText(path))!
                : new StorageFile();
            Place(stored.WindowLeft, stored.WindowTop, stored.WindowWidth, stored.WindowHeight);
            foreach (var translation in stored.SavedTranslations)
            {
                SavedTranslations.Add(translation);
                saves.OnNext(translation);
            }
        }

        /// <inheritdoc />
        public bool Save(SavedTranslation translation)
        {
            // IndexOf matches through SavedTranslation's Equals, so an entry with the same source
            // text and languages but a different Id or target text replaces the old one at its
            // position.
            var index = SavedTranslations.IndexOf(translation);
            if (index >= 0)
            {
                SavedTranslations[index] = translation;
            }
            else
            {
                SavedTranslations.Add(translation);
            }

            // The entry stays in memory and is still pushed when the write fails; only the return
            // value reports the failure.
            var written = Write();
            saves.OnNext(translation);
            return written;
        }

        /// <inheritdoc />
        public bool Delete(SavedTranslation translationToDelete)
        {
            var index = SavedTranslations.IndexOf(translationToDelete);
            if (index < 0)
            {
                return false;
            }

            // Keeps the stored entry, which may differ from the argument in Id or target text, so
            // subscribers receive what was actually removed.
            var removed = SavedTranslations[index];
            SavedTranslations.RemoveAt(index);
            Write();
            saves.OnNext(removed);
            return true;
        }

        /// <inheritdoc />
        public bool DeleteAll()
        {
            // Copied before Clear so each removed entry can still be pushed afterwards.
            var removed = SavedTranslations.ToList();
            SavedTranslations.Clear();
            var written = Write();
            foreach (var translation in removed)
            {
                saves.OnNext(translation);
            }

            return written;
        }

        /// <inheritdoc />
        public void SetPosition(double? left, double? top, double? width, double? height)
        {
            Place(left, top, width, height);
            Write();
        }

        private void Place(double? left, double? top, double? width, double? height)
        {
            WindowLeft = left;
            WindowTop = top;
            WindowWidth = width;
            WindowHeight = height;
        }

        private bool Write()
        {
            // Serializes the live list and the current window values, so each write stores the
            // whole in-memory state rather than one change.
            var stored = new StorageFile
            {
                SavedTranslations = SavedTranslations,
                WindowLeft = WindowLeft,
                WindowTop = WindowTop,
                WindowWidth = WindowWidth,
                WindowHeight = WindowHeight
            };
            // Only I/O and permission failures become false; any other exception, such as one from
            // serialization, reaches the caller.
            try
            {
                File.WriteAllText(path, JsonSerializer.Serialize(stored));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Layout of the storage file; entries are read back through SavedTranslation's constructor.
        /// </summary>
        private sealed class StorageFile
        {
            public IList<SavedTranslation> SavedTranslations { get; set; } = new List<SavedTranslation>();
            public double? WindowLeft { get; set; }
            public double? WindowTop { get; set; }
            public double? WindowWidth { get; set; }
            public double? WindowHeight { get; set; }
        }
    }
}
