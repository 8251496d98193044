/*
 * Closing this window only hides it, so the same instance stays available to be shown again.
 */
using System.ComponentModel;
using Avalonia.Controls;

namespace dralaria.brivirio.app.view;

public partial class Discovery : Window
{
    public Discovery()
    {
        InitializeComponent();
        Closing += Discovery_Closing;
    }

    private void Discovery_Closing(object? sender, CancelEventArgs e)
    {
        Hide();
        // Cancelling the close keeps the hidden window from being closed.
        e.Cancel = true;
    }
}
