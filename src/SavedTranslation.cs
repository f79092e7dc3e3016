using System;
using System.Text;

namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// Immutable once built: every text property is non-null, and the timestamp is taken at
    /// construction rather than passed in.
    /// </summary>
    public sealed class SavedTranslation
    {
        /// <summary>
        /// Id of the translation entry. Every saved translation needs to have a unique id to be identified.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Source language of the translation (language that the input was written in)
        /// </summary>
        public string SourceLanguage { get; }

        /// <summary>
        /// Source text of the translation (input text)
        /// </summary>
        public string SourceText { get; }

        /// <summary>
        /// Target language of the translation (language for which the translation was received)
        /// </summary>
        public string TargetLanguage { get; }

        /// <summary>
        /// Target text of the translation (translated text)
        /// </summary>
        public string TargetText { get; }

        /// <summary>
        /// Object, which contains anything you want to attach to the translation.
        /// </summary>
        public string Payload { get; }

        /// <summary>
        /// Time of saving. Is stored for later usage.
        /// </summary>
        public DateTimeOffset Timestamp { get; }

        /// <summary>
        /// Creates an instance of a saved translation
        /// </summary>
        /// <param name="id">Id of the translation. Must be unique.</param>
        /// <param name="sourceLanguage">Source language of the translation</param>
        /// <param name="sourceText">Translated input text</param>
        /// <param name="targetLanguage">Target language of the specified translation</param>
        /// <param name="targetText">Text that was translated, result of the translation</param>
        /// <param name="payload">Payload is a property, which you can use to attach anything you want to a saved translation</param>
        public SavedTranslation(
            Guid id, 
            string sourceLanguage, 
            string sourceText, 
            string targetLanguage,
            string targetText, 
            string? payload)
        {
            Id = id;
            // Null and empty both collapse to an empty string, so the properties never hold null
            // and the hash code below cannot throw on them.
            SourceLanguage = string.IsNullOrEmpty(sourceLanguage) ? string.Empty : sourceLanguage;
            SourceText = string.IsNullOrEmpty(sourceText) ? string.Empty : sourceText;
            TargetLanguage = string.IsNullOrEmpty(targetLanguage) ? string.Empty : targetLanguage;
            TargetText = string.IsNullOrEmpty(targetText) ? string.Empty : targetText;
            Payload = string.IsNullOrEmpty(payload) ? string.Empty : payload! /* suppress false warning */;

            // Uses local time with its offset, so rebuilding an entry from storage through this
            // constructor gives it a new timestamp.
            Timestamp = DateTimeOffset.Now;
        }

        /// <summary>
        /// Roughly estimates the size of the saved translation, which makes it easier to manage
        /// the size of all translations
        /// </summary>
        /// <returns>The estimation of size in bytes</returns>
        public int EstimateSizeInBytes()
        {
            // Counts only the UTF-8 bytes of the text fields and ignores the id, timestamp and
            // object overhead. For example "en", "Hi", "de", "Hallo" and an empty payload give 2 +
            // 2 + 2 + 5 + 0 = 11.
            return GetByteCount(SourceLanguage) +
                   GetByteCount(SourceText) +
                   GetByteCount(TargetLanguage) +
                   GetByteCount(TargetText) +
                   GetByteCount(Payload);
        }

        private int GetByteCount(string? str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }

            // Multi-byte characters count fully, so "ü" adds 2 bytes, not 1.
            return Encoding.UTF8.GetByteCount(str!);
        }

        /// <summary>
        /// Equality ignores Id, TargetText, Payload and Timestamp: two entries with the same source
        /// text and language pair compare equal even with different ids or translations.
        /// </summary>
        public override bool Equals(object? obj)
        {
            var o = obj as SavedTranslation;
            return o != null && 
                   o.SourceText == SourceText && 
                   o.SourceLanguage == SourceLanguage && 
                   o.TargetLanguage == TargetLanguage;
        }

        /// <summary>
        /// Must hash the same fields that Equals compares so that equal entries land in the same
        /// bucket. Multiplying by the odd prime 397 before each XOR keeps field order significant.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = SourceLanguage.GetHashCode();
            hash = (hash * 397) ^ SourceText.GetHashCode();
            hash = (hash * 397) ^ TargetLanguage.GetHashCode();
            return hash;
        }
    }
}
