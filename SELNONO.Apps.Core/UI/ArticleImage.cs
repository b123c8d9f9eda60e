/*
 * Adds nothing to CachedImage; it only gives it this name.
 */
using FFImageLoading.Forms;

namespace SELNONO.Apps.Core.UI
{
    public class ArticleImage : CachedImage
    {
    }
}
