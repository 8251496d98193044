/*
 * Code-behind for a user control whose layout comes from its XAML; the discovery view model
 * creates one per discovery service and sets a device view model as its data context.
 */
using Avalonia.Collections;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.LogicalTree;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Metadata;
using Avalonia.Threading;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using dralaria.brivirio.viewmodel;
using System.CodeDom.Compiler;
using Avalonia.Markup.Xaml;
using System.Dynamic;
using Avalonia.Controls.Primitives;
using System.Threading.Channels;
using ITV.Misc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using ReactiveUI;

namespace dralaria.brivirio.app.view;

public partial class DeviceView : UserControl
{
    public DeviceView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Loads the control's XAML into this instance, so the constructor must call it before the
    /// control is used.
    /// </summary>
    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
