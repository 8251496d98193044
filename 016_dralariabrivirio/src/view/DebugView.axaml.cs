/*
 * Window that hides itself instead of closing when asked to close, and binds Ctrl+C to its copy
 * button.
 */
using System.ComponentModel;
using Avalonia.Controls;
using Avalonia.Input;

namespace dralaria.brivirio.view;

public partial class DebugView : Window
{
    public DebugView()
    {
        InitializeComponent();
        var test = new KeyGesture(Key.C, KeyModifiers.Control);
        // Pressing Ctrl+C activates CopyButton through Avalonia's hot-key manager.
        HotKeyManager.SetHotKey(CopyButton, test);
        Closing += DebugView_Closing;
    }

    private void DebugView_Closing(object? sender, CancelEventArgs e)
    {
        Hide();
        e.Cancel = true;
    }

}
