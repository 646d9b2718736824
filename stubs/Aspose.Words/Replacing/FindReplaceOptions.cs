// A stand-in for Aspose.Words, which needs a paid licence: Range.Replace reads no meta characters, so they are always kept.
namespace Aspose.Words.Replacing
{
    public class FindReplaceOptions
    {
        public bool PreserveMetaCharacters { get; set; }
    }
}
