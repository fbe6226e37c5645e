/*
 * A TabControl subclass with a timer field and two counters; it adds no behavior beyond
 * TabControl.
 */
using System.Threading;
using System.Windows.Controls;

namespace TorroFen.Controls
{
    class MyTabControl : TabControl
    {
        System.Threading.Timer? t;
        int left = 0;
        private int AnimationIndex = 1;

    }
}
