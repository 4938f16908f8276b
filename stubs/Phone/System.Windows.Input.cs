// Stand-in for the touch event arguments of System.Windows.Input on Windows Phone 8.
namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs { }

    public class ManipulationDeltaEventArgs : RoutedEventArgs { }
}
