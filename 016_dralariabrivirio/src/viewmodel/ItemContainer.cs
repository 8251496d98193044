/*
 * Builds an editable form for one Unit: a header row with its localized internal type, then a
 * label and text box per property in two-column grids. When a box loses focus, Unit is replaced
 * with a copy whose matching property holds the box's text.
 */
namespace dralaria.brivirio.viewmodel;

using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Layout;
using primitives.dto.meta;

public class ItemContainer : StackPanel
{
    /// <summary>
    /// Replaced rather than mutated on each edit, so readers should fetch it again after focus
    /// changes.
    /// </summary>
    public Unit Unit { get; private set; }

    public ItemContainer(Unit unit)
    {
        Unit = unit;

        var typeLabel = new Label
        {
            Content = unit.LocalizedInternalType,
            VerticalAlignment = VerticalAlignment.Center,
            FontSize = 16
        };
        Grid.SetColumn(typeLabel, 1);

        var header = new Grid();
        header.ColumnDefinitions.Add(new ColumnDefinition());
        header.ColumnDefinitions.Add(new ColumnDefinition());
        header.Children.Add(new Label
        {
            Content = "Name:",
            VerticalAlignment = VerticalAlignment.Center,
            FontSize = 16
        });
        header.Children.Add(typeLabel);
        Children.Add(header);

        foreach (var p in unit.Properties)
        {
            var valueBox = new TextBox
            {
                Name = p.Id,
                Text = p.Value?.ToString(),
                VerticalAlignment = VerticalAlignment.Center,
                FontSize = 16
            };
            valueBox.LostFocus += Value_LostFocus;
            Grid.SetColumn(valueBox, 1);

            var row = new Grid();
            row.ColumnDefinitions.Add(new ColumnDefinition());
            row.ColumnDefinitions.Add(new ColumnDefinition());
            row.Children.Add(new Label
            {
                Content = p.Name + ":",
                VerticalAlignment = VerticalAlignment.Center,
                FontSize = 16
            });
            row.Children.Add(valueBox);
            Children.Add(row);
        }
    }

    private void Value_LostFocus(object? sender, RoutedEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            var prop = Unit.Properties.FirstOrDefault(p => p.Id == textBox.Name);
            var others = Unit.Properties.Where(p => p.Id != prop.Id);
            var changed = prop;
            // The value becomes the box's string text, whatever its original type.
            changed.Value = textBox.Text;
            // The edited property is appended last, so it moves to the end of Properties; Ids a,
            // b, c with b edited become a, c, b.
            var all = others.Append(changed);
            Unit = Unit with { Properties = all.ToArray() };
        }
    }
}
