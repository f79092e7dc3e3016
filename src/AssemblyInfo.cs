using System.Runtime.CompilerServices;
namespace DeepL.Models.SavedTranslations
{
    internal class AssemblyInfo
    {
    }
}
