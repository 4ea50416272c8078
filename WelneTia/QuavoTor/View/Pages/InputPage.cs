/*
 * Builds a hint line above a text box in code and focuses the box once the page has loaded.
 * Callers set the hint with SetText and read the typed text with GetInput.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuavoTor.View.Pages
{
    /// <summary>
    /// 输入框弹出页面：一行提示和一个输入框
    /// </summary>
    public class InputPage : BasePopPage
    {
        private readonly TextBlock _hint = new TextBlock { Margin = new Thickness(0, 0, 0, 8) };
        private readonly TextBox _input = new TextBox { MinWidth = 260 };

        public InputPage()
        {
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(_hint);
            panel.Children.Add(_input);
            Content = panel;
            Loaded += (s, e) => _input.Focus();
        }

        public void SetText(string text)
        {
            _hint.Text = text;
        }

        public string GetInput()
        {
            // Returns the text exactly as typed, without trimming.
            return _input.Text;
        }
    }
}
