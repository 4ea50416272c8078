/*
 * A WPF DataTemplateSelector with settable templates for sent and received image, text and voice
 * items plus a default one.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View.Controls;

namespace QuavoTor.View.Controls
{
    public class TemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate ImageSendTemplate { get; set; }
        public DataTemplate ImageTemplate { get; set; }
        public DataTemplate TextSendTemplate { get; set; }
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate VoiceSendTemplate { get; set; }
        public DataTemplate VoiceTemplate { get; set; }
        /// <summary>
        /// Returns DefaultTemplate for every item and container, so the result is null until
        /// DefaultTemplate is set.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return DefaultTemplate;
        }
    }
}
