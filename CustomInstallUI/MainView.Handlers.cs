/*
 * Handles main-window input: left-button drags move the window, a button runs the installation
 * view model's complete command, and the loading image starts and stops the "CircleBoard"
 * storyboard resource as it loads and unloads.
 */
using System.Windows;
using System.Windows.Input;
using CustomInstallUI.ViewModel;

namespace CustomInstallUI
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : Window
    {
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left button is no longer pressed, so any exception is
            // ignored.
            try { DragMove(); } catch { }
        }

        /// <summary>
        /// The cast throws unless DataContext is a MainViewModel.
        /// </summary>
        private void ImmeExperBtn_Click(object sender, RoutedEventArgs e)
        {
            ((MainViewModel) this.DataContext).InstallationViewModel.CompleteCommand.Execute(null);
        }

        /// <summary>
        /// If the resource is missing or not a Storyboard, nothing happens.
        /// </summary>
        private void LoadingImg_Loaded(object sender, RoutedEventArgs e)
        {
            (this.Resources["CircleBoard"] as System.Windows.Media.Animation.Storyboard)?.Begin();
        }

        private void LoadingImg_Unloaded(object sender, RoutedEventArgs e)
        {
            (this.Resources["CircleBoard"] as System.Windows.Media.Animation.Storyboard)?.Stop();
        }
    }


}
