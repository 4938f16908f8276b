// Stand-in for Silverlight's System.Windows.Media on Windows Phone 8: an image source keeps its Uri
// (nothing is decoded or drawn), and the namespaces the app imports without using a type.
namespace System.Windows.Media
{
    public class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard { }
}

namespace System.Windows.Documents
{
    public class Run { }
}

namespace System.Windows.Ink
{
    public class Stroke { }
}
