/*
 * Checks SavedTranslation's byte-size estimate and its equality and hash rules.
 */
using System;
using Xunit;

namespace DeepL.Models.SavedTranslations
{
    public class SavedTranslationTests
    {
        [Fact]
        public void EstimateSizeInBytesCountsUtf8BytesOfTheTexts()
        {
            // Counts both language codes and both texts: 2 + 2 + 2 + 5 = 11, and a null payload
            // adds nothing.
            Assert.Equal(11, new SavedTranslation(Guid.NewGuid(), "en", "Hi", "de", "Hallo", null).EstimateSizeInBytes());
            // "Tür" takes 4 UTF-8 bytes because ü needs two, and the payload counts too: 2 + 4 + 2
            // + 4 + 1 = 13.
            Assert.Equal(13, new SavedTranslation(Guid.NewGuid(), "de", "Tür", "en", "Door", "x").EstimateSizeInBytes());

            var empty = new SavedTranslation(Guid.Empty, null!, null!, null!, null!, null);
            Assert.Equal(0, empty.EstimateSizeInBytes());
            // Null fields and empty strings must hash alike, and null fields estimate to zero
            // bytes.
            Assert.Equal(empty.GetHashCode(), new SavedTranslation(Guid.Empty, "", "", "", "", "").GetHashCode());
        }

        [Fact]
        public void EntriesMatchBySourceTextAndLanguages()
        {
            var entry = new SavedTranslation(Guid.NewGuid(), "en", "Hi", "de", "Hallo", null);
            var same = new SavedTranslation(Guid.NewGuid(), "en", "Hi", "de", "Servus", "note");

            // Id, target text and payload differ, yet the entries are equal and hash alike.
            Assert.True(entry.Equals(same));
            Assert.Equal(entry.GetHashCode(), same.GetHashCode());
            Assert.False(entry.Equals(new SavedTranslation(Guid.NewGuid(), "en", "Hey", "de", "Hallo", null)));
            Assert.False(entry.Equals(new SavedTranslation(Guid.NewGuid(), "fr", "Hi", "de", "Hallo", null)));
            Assert.False(entry.Equals(new SavedTranslation(Guid.NewGuid(), "en", "Hi", "es", "Hallo", null)));
            Assert.False(entry.Equals(null));
        }
    }
}
