// Stand-in for Actipro's ribbon button (ribbon library, not to be had here): a button whose Click
// hands over ExecuteRoutedEventArgs, as ToolImporterView's ValidateButton_OnClick takes them.
using System;
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class ExecuteRoutedEventArgs : RoutedEventArgs { }

    public class Button : System.Windows.Controls.Button
    {
        public new event EventHandler<ExecuteRoutedEventArgs> Click;

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new ExecuteRoutedEventArgs());
        }
    }
}
