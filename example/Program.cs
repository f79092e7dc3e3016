using System;

namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// Loads the storage file named on the command line, saves two entries, deletes one, stores a
    /// window position, then loads the file in a new instance and prints what it holds.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- FILE");
                return 2;
            }

            var store = new SavedTranslationsHandling(args[0]);
            store.Load();
            var hello = new SavedTranslation(Guid.NewGuid(), "en", "Hello", "de", "Hallo", null);
            var goodbye = new SavedTranslation(Guid.NewGuid(), "en", "Goodbye", "fr", "Au revoir", "note");
            Console.WriteLine($"saved: {store.Save(hello)}, {store.Save(goodbye)}; deleted: {store.Delete(goodbye)}");
            store.SetPosition(100, 50, 640, 480);

            var reloaded = new SavedTranslationsHandling(args[0]);
            reloaded.Load();
            foreach (var t in reloaded.SavedTranslations)
            {
                Console.WriteLine($"{t.Id} {t.SourceLanguage} \"{t.SourceText}\" -> {t.TargetLanguage} \"{t.TargetText}\": {t.EstimateSizeInBytes()} bytes");
            }

            Console.WriteLine($"window: left {reloaded.WindowLeft}, top {reloaded.WindowTop}, width {reloaded.WindowWidth}, height {reloaded.WindowHeight}");
            return 0;
        }
    }
}
