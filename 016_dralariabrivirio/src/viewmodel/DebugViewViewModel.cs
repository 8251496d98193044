/*
 * Collects log lines from any thread into an unbounded channel. A background task started by
 * UpdateLog posts each line to the UI thread, where add appends it to the bounded history in
 * _lines and, if it passes the level and text filter, to Items. Changing Filter or stepping the
 * level rebuilds Items from the whole history through refill, so Items always holds the shown
 * subset of _lines in the same order. Clear empties both lists. Copy joins the selected strings
 * and puts them on the clipboard of the window whose DataContext is this instance.
 */
namespace dralaria.brivirio.viewmodel;

using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Media;
using Avalonia.Threading;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using ReactiveUI;

/// <summary>
/// The log behind the debug window: every logger the host creates is this instance. Lines are kept (the last
/// <see cref="MaxLines"/>) with their level; the window lists those at or above <see cref="LoggerLevel"/> that contain
/// <see cref="Filter"/>. Switch steps the level, Clear empties the log, Copy puts the selected lines on the clipboard.
/// </summary>
public class DebugViewViewModel : ReactiveObject, ILogger
{
    public const int MaxLines = 10000;
    /// <summary>
    /// Kept in ascending LogLevel order so switchLevel can step through it by index. For example,
    /// Warning at index 3 becomes Error at index 4, and None at index 6 wraps to (6 + 1) % 7 = 0,
    /// which is Trace.
    /// </summary>
    private static readonly LogLevel[] _levels = [LogLevel.Trace, LogLevel.Debug, LogLevel.Information, LogLevel.Warning, LogLevel.Error, LogLevel.Critical, LogLevel.None];

    private readonly IStringLocalizer _localizer;
    /// <summary>
    /// Unbounded, so TryWrite in Log succeeds without waiting and any thread can log without
    /// blocking. The only reader is the task started in UpdateLog.
    /// </summary>
    private readonly Channel<(LogLevel Level, string Text)> _incoming = Channel.CreateUnbounded<(LogLevel, string)>();
    /// <summary>
    /// Full history of every enabled line, whether shown or not, so refill can rebuild Items after
    /// the level or filter changes. It grows only through add, which runs on the UI thread via
    /// Dispatcher.UIThread.Post.
    /// </summary>
    private readonly List<(LogLevel Level, string Text)> _lines = [];
    private Task? _reader;
    private LogLevel _level;
    private string _filter = "";
    private int _selectedIndex = -1;
    private string? _selectedItem;
    private AvaloniaList<object> _selectedItems = [];

    public DebugViewViewModel(IStringLocalizer localizer, LogLevel level)
    {
        _localizer = localizer;
        _level = level;
        OnCopyCommand = ReactiveCommand.CreateFromTask(copy);
        OnClearCommand = ReactiveCommand.Create(clear);
        OnSwitchCommand = ReactiveCommand.Create(switchLevel);
    }

    public AvaloniaList<string> Items { get; } = [];
    public int SelectedIndex { get => _selectedIndex; set => this.RaiseAndSetIfChanged(ref _selectedIndex, value); }
    public string? SelectedItem { get => _selectedItem; set => this.RaiseAndSetIfChanged(ref _selectedItem, value); }
    public AvaloniaList<object> SelectedItems { get => _selectedItems; set => this.RaiseAndSetIfChanged(ref _selectedItems, value); }

    public LogLevel LoggerLevel => _level;
    public IBrush LevelColor => _level switch
    {
        LogLevel.Trace or LogLevel.Debug => Brushes.Gray,
        LogLevel.Information => Brushes.LightGreen,
        LogLevel.Warning => Brushes.Orange,
        LogLevel.Error or LogLevel.Critical => Brushes.Red,
        _ => Brushes.DimGray,
    };
    public string FilterLabel => _localizer["filter"];
    public string Filter
    {
        get => _filter;
        set
        {
            // Null becomes an empty string so that Contains in shown always gets a string. An
            // empty filter matches every line, and the rebuild runs after every set.
            this.RaiseAndSetIfChanged(ref _filter, value ?? "");
            refill();
        }
    }
    public string CopyCommandText => _localizer["copy"];
    public string ClearButtonText => _localizer["clear"];
    public string SwitchText => _localizer["switch_level"];
    public ReactiveCommand<Unit, Unit> OnCopyCommand { get; }
    public ReactiveCommand<Unit, Unit> OnClearCommand { get; }
    public ReactiveCommand<Unit, Unit> OnSwitchCommand { get; }

    /// <summary>
    /// Starts (once) moving the logged lines onto the UI thread; lines logged before are waiting in the channel.
    /// </summary>
    public void UpdateLog(CancellationToken token)
    {
        // The ??= makes every later call a no-op, so only one reader ever drains the channel.
        // Cancelling the token ends ReadAllAsync and with it the forwarding loop.
        _reader ??= Task.Run(async () =>
        {
            await foreach (var line in _incoming.Reader.ReadAllAsync(token))
            {
                Dispatcher.UIThread.Post(() => add(line));
            }
        }, token);
    }

    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

    /// <summary>
    /// Every level except None is accepted no matter what the window shows. Lines below LoggerLevel
    /// are still stored and appear later if the level is stepped down.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        if (!IsEnabled(logLevel))
        {
            return;
        }
        // Produces, for example, "09:15:02.004 [Information] started", followed by the exception's
        // ToString when one is given.
        var text = $"{DateTime.Now:HH:mm:ss.fff} [{logLevel}] {formatter(state, exception)}";
        if (exception != null)
        {
            text += " " + exception;
        }
        _incoming.Writer.TryWrite((logLevel, text));
    }

    /// <summary>
    /// A display level of None hides every line. The text match ignores case, so a filter of "warn"
    /// matches "[Warning]".
    /// </summary>
    private bool shown((LogLevel Level, string Text) line) =>
        line.Level >= _level && _level != LogLevel.None && line.Text.Contains(_filter, StringComparison.OrdinalIgnoreCase);

    private void add((LogLevel Level, string Text) line)
    {
        _lines.Add(line);
        // Once the 10001st line arrives, the oldest line is dropped. If that line was shown, it
        // must be Items[0], because Items keeps shown lines in history order, so removing the
        // first item keeps the two lists aligned.
        if (_lines.Count > MaxLines)
        {
            var dropped = _lines[0];
            _lines.RemoveAt(0);
            if (shown(dropped) && Items.Count > 0)
            {
                Items.RemoveAt(0);
            }
        }
        if (shown(line))
        {
            Items.Add(line.Text);
        }
    }

    private void refill()
    {
        // Rebuilds the whole view from history, one full pass over up to MaxLines entries for each
        // filter or level change.
        Items.Clear();
        Items.AddRange(_lines.Where(shown).Select(x => x.Text));
    }

    private void clear()
    {
        _lines.Clear();
        Items.Clear();
    }

    private void switchLevel()
    {
        // Cycles to the next level in _levels, then raises change notices for both the level and
        // its color before the view is rebuilt.
        _level = _levels[(Array.IndexOf(_levels, _level) + 1) % _levels.Length];
        this.RaisePropertyChanged(nameof(LoggerLevel));
        this.RaisePropertyChanged(nameof(LevelColor));
        refill();
    }

    private async Task copy()
    {
        // SelectedItems is typed as object, so OfType keeps only the string lines. An empty
        // selection gives an empty text, and nothing is copied.
        var text = string.Join(Environment.NewLine, SelectedItems.OfType<string>());
        // The clipboard is reached through the desktop window bound to this view model. Under any
        // other application lifetime, or when no window matches, window is null and the copy does
        // nothing.
        var window = (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.Windows.FirstOrDefault(w => w.DataContext == this);
        if (window?.Clipboard != null && text.Length > 0)
        {
            await window.Clipboard.SetTextAsync(text);
        }
    }
}
