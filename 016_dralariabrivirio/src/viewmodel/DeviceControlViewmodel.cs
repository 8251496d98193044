/*
 * Units stream from the discovery into Items as they arrive, so the list grows during a search,
 * and the token given at construction ends every search it starts. Search and Add share Items:
 * Search replaces its content and Add drains the chosen entries.
 */
namespace dralaria.brivirio.viewmodel;

using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Avalonia.Collections;
using Microsoft.Extensions.Localization;
using primitives.service.interfaces;
using ReactiveUI;

/// <summary>
/// One discovery panel: Search lists the units the discovery finds (one editable ItemContainer each), Add hands the
/// selected units to the shared channel, which DiscoveryViewViewModel turns into create messages for the core.
/// </summary>
public class DeviceControlViewmodel : ReactiveObject
{
    private readonly IStringLocalizer _localizer;
    private readonly IDiscovery _discovery;
    private readonly Channel<primitives.dto.meta.Unit> _channel;
    private readonly CancellationToken _token;
    private bool _isEnabledSearch = true;
    private AvaloniaList<object> _selectedItems = [];

    public DeviceControlViewmodel(IStringLocalizer localizer, IDiscovery discovery, Channel<primitives.dto.meta.Unit> channel, CancellationToken token)
    {
        _localizer = localizer;
        _discovery = discovery;
        _channel = channel;
        _token = token;
        // A ReactiveCommand cannot execute while it is already running, so a second Search cannot
        // start before the first finishes.
        OnSearch = ReactiveCommand.CreateFromTask(search);
        OnAdd = ReactiveCommand.Create(add);
    }

    public string BrandLabel => _discovery.Brand;
    public string ModelLabel => _discovery.Model;
    public string AddButtonLabel => _localizer["add"];
    public string SearchButtonLabel => _localizer["search"];
    public bool IsEnabledSearch { get => _isEnabledSearch; set => this.RaiseAndSetIfChanged(ref _isEnabledSearch, value); }
    public AvaloniaList<ItemContainer> Items { get; } = [];
    public AvaloniaList<object> SelectedItems { get => _selectedItems; set => this.RaiseAndSetIfChanged(ref _selectedItems, value); }
    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> OnSearch { get; }
    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> OnAdd { get; }

    private async Task search()
    {
        // Search stays disabled for the whole search and is re-enabled in finally, so the button
        // comes back when the search ends, fails or is cancelled through _token.
        IsEnabledSearch = false;
        try
        {
            // Clearing first makes a repeated search list only what it finds rather than appending
            // to earlier results.
            Items.Clear();
            await foreach (var unit in _discovery.Search(_token))
            {
                Items.Add(new ItemContainer(unit));
            }
        }
        finally
        {
            IsEnabledSearch = true;
        }
    }

    /// <summary>
    /// The selection is copied with ToList because removing entries from Items may change the bound
    /// selection during the loop. OfType skips selected objects that are not ItemContainers.
    /// </summary>
    private void add()
    {
        // The units as edited in their forms; an added unit leaves the list.
        foreach (var item in SelectedItems.OfType<ItemContainer>().ToList())
        {
            _channel.Writer.TryWrite(item.Unit);
            Items.Remove(item);
        }
    }
}
