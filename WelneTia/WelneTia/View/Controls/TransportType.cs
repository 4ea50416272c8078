/*
 * Two transport kinds; Bus is 0 and therefore the default.
 */
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using WelneTia.View.Controls;

namespace WelneTia.View.Controls
{
    public enum TransportType
    {
        Bus,
        TrolleyBus
    }
}
