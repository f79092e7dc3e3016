using System;
using System.Collections.Generic;

namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// Because SavedTranslation equality ignores the id, list lookups such as Contains or Remove
    /// match an entry by its source text and languages.
    /// </summary>
    public interface ISavedTranslationsHandling
    {
        /// <summary>
        /// All saved translations<br />
        /// Note: do not replace the instance of this list, as this might result in errors!
        /// </summary>
        IList<SavedTranslation> SavedTranslations { get; }

        /// <summary>
        /// Observable, which allows to find out about between update events of SavedTranslations
        /// This is useful f.ex. for MVVM scenarios so that the View gets updated whenever
        /// the SavedTranslations list changes
        /// </summary>
        IObservable<SavedTranslation> ObserveSaves { get; }

        /// <summary>
        /// Loads saved translations, that were previously saved to storage<br />
        /// A potentially existing translation cache needs to be overwritten when loading.
        /// </summary>
        void Load();

        /// <summary>
        /// Saves the translation to the internal list and to the storage
        /// </summary>
        /// <param name="translation">Saved translation, which is saved</param>
        /// <returns>True if saved succesfully, otherwise false</returns>
        bool Save(SavedTranslation translation);

        /// <summary>
        /// Deletes the given translation from the internal list and from the storage, if it exists in the list
        /// </summary>
        /// <param name="translationToDelete">Saved translation, which is to be deleted</param>
        /// <returns>True if the translation was found in the list and removed, otherwise false</returns>
        bool Delete(SavedTranslation translationToDelete);

        /// <summary>
        /// Deletes all translations from the internal list and from the storage
        /// </summary>
        /// <returns>True if deleting was successful, otherwise false</returns>
        bool DeleteAll();
    }
}
