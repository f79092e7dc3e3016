/*
 * Reports and sets the optional left, top, width and height of a saved-translations window.
 */
namespace DeepL.Models.SavedTranslations
{
    public interface ISavedTranslationsWindowHandling
    {
        double? WindowLeft { get; }
        double? WindowTop { get; }
        double? WindowHeight { get; }
        double? WindowWidth { get; }

        /// <summary>
        /// Sets all four values in one call, and any of them may be null.
        /// </summary>
        void SetPosition(double? left, double? top, double? width, double? height);
    }
}
