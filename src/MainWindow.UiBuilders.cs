/*
 * Builds the main window's WinUI elements in code: bordered cells for a comparison table, the text
 * and icons that go in them, and settings rows whose switches are locked on the free edition. The
 * table helpers are static; Cell, Mark and Val return elements that the caller places with
 * AddTableCell. SettingsBuilder appends each row to its panel in call order, so panel, isFree and
 * owner must be set before any Add call. An e-mail check tests only the shape of an address.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using System;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Text.Json;
using System.Net.Http;
using System.Text.RegularExpressions;
using Windows.System;
using Windows.Networking.Connectivity;
using BitCheck.Controls;
using Windows.Storage;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        private static readonly HttpClient _sharedHttpClient = new HttpClient { Timeout = TimeSpan.FromMinutes(10) };
        /// <summary>Add a table cell with an optional bottom rule.</summary>
        internal static void AddTableCell(Grid table, UIElement el, int row, int col, SolidColorBrush? bg = null, bool rule = true)
        {
            // The Border is the grid child, so its background and bottom rule cover the whole
            // cell; rule false gives zero thickness, for example on a last row.
            var border = new Border
            {
                Child = el,
                Background = bg,
                BorderBrush = Brush(0xF1, 0xF5, 0xF9),
                BorderThickness = new Thickness(0, 0, 0, rule ? 1 : 0),
            };
            // Row and column are set on the Border rather than on el, because the Border is the
            // direct child of the grid, and the table must already define that row and column.
            Grid.SetRow(border, row);
            Grid.SetColumn(border, col);
            table.Children.Add(border);
        }

        internal static TextBlock Cell(string text, SolidColorBrush fg,
            HorizontalAlignment align) => new TextBlock
        {
            Text = text, FontSize = 11.5,
            FontWeight = Microsoft.UI.Text.FontWeights.Bold,
            CharacterSpacing = 60, Foreground = fg,
            HorizontalAlignment = align,
            Margin = new Thickness(14, 9, 14, 9),
        };

        /// <summary>
        /// When yes is true the first glyph is drawn at size 14, bold, in fg. When it is false the
        /// second glyph is drawn at size 12 in a fixed slate brush, and fg is ignored.
        /// </summary>
        internal static UIElement Mark(bool yes, SolidColorBrush fg) => new FontIcon
        {
            Glyph = yes ? "\uE73E" : "\uE738",
            FontSize = yes ? 14 : 12,
            FontWeight = yes ? Microsoft.UI.Text.FontWeights.Bold : Microsoft.UI.Text.FontWeights.Normal,
            Foreground = yes ? fg : Brush(0x94, 0xA3, 0xB8),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 9, 0, 9),
        };

        internal static UIElement Val(string v, bool bold) => new TextBlock
        {
            Text = v, FontSize = 13,
            FontWeight = bold ? Microsoft.UI.Text.FontWeights.SemiBold : Microsoft.UI.Text.FontWeights.Normal,
            Foreground = Brush(0x0F, 0x17, 0x2A),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 9, 0, 9),
        };

        private static bool IsValidEmail(string s) =>
            !string.IsNullOrWhiteSpace(s) &&
            Regex.IsMatch(s.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]{2,}$");

        /// <summary>Builds settings rows into a panel; paid-only rows are locked on the free edition.</summary>
        private sealed class SettingsBuilder
        {
            /// <summary>
            /// Left null by default, so every Add call throws until panel and owner are assigned.
            /// </summary>
            public StackPanel panel;
            public bool isFree;
            public MainWindow owner;

            internal void AddSectionHeader(string title)
            {
                panel.Children.Add(new TextBlock
                {
                    Text = title, FontSize = 11.5,
                    FontWeight = Microsoft.UI.Text.FontWeights.Bold,
                    CharacterSpacing = 80, Foreground = Brush(0x64, 0x74, 0x8B),
                    Margin = new Thickness(0, 12, 0, 2),
                });
            }

            internal ToggleSwitch AddToggleRow(string label, string hint, bool value, bool proOnly)
            {
                // Only a paid-only row on the free edition is locked. The non-short-circuit &
                // gives the same result as && here.
                bool locked = proOnly & isFree;
                // A locked row is drawn at 0.6 opacity, and a bottom rule separates it from the
                // next row.
                var row = new Grid
                {
                    Padding = new Thickness(0, 7, 0, 7),
                    BorderBrush = Brush(0xF1, 0xF5, 0xF9), BorderThickness = new Thickness(0, 0, 0, 1),
                    Opacity = locked ? 0.6 : 1,
                };
                // The star column takes the remaining width for the text, so the Auto column keeps
                // the switch against the right edge.
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var textStack = new StackPanel { Spacing = 1, VerticalAlignment = VerticalAlignment.Center };
                var titleLine = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };
                titleLine.Children.Add(new TextBlock { Text = label, FontSize = 14, TextWrapping = TextWrapping.Wrap });
                // The PRO badge is added only to locked rows, so paid-only rows on the paid
                // edition look like ordinary rows.
                if (locked)
                {
                    titleLine.Children.Add(new Border
                    {
                        Background = Brush(0xE0, 0xE7, 0xFF),
                        CornerRadius = new CornerRadius(4),
                        Padding = new Thickness(5, 1, 5, 2),
                        VerticalAlignment = VerticalAlignment.Center,
                        Child = new TextBlock
                        {
                            Text = "PRO", FontSize = 9.5,
                            FontWeight = Microsoft.UI.Text.FontWeights.Bold,
                            Foreground = Brush(0x43, 0x38, 0xCA),
                        },
                    });
                }
                textStack.Children.Add(titleLine);
                // No hint line is added for null or empty hints, so the label stays centred on its
                // own.
                if (!string.IsNullOrEmpty(hint))
                {
                    textStack.Children.Add(new TextBlock
                    {
                        Text = hint, FontSize = 12,
                        Foreground = Brush(0x64, 0x74, 0x8B),
                        TextWrapping = TextWrapping.Wrap,
                    });
                }
                row.Children.Add(textStack);

                // A locked switch is always off and disabled whatever value says, so a caller
                // reading IsOn gets false for a paid-only setting on the free edition.
                var toggle = new ToggleSwitch
                {
                    IsOn = !locked & value,
                    IsEnabled = !locked,
                    OnContent = "",
                    OffContent = "",
                    MinWidth = 0,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                };
                Grid.SetColumn(toggle, 1);
                row.Children.Add(toggle);
                panel.Children.Add(row);
                // The switch is returned so the caller can read its state or handle its changes.
                return toggle;
            }

            internal void OnUpsellClick(object s, RoutedEventArgs ev)
            {
                // Forwards to the owner's upsell handler with null for both the sender and the
                // event arguments.
                owner.UpsellButton_Click(null, null);
            }
        }

        private sealed partial class DriveAction
        {
            public MainWindow owner;
            public string drive;
            public string action;

            /// <summary>
            /// True when the card's DriveLetter equals drive under ==.
            /// </summary>
            internal bool MatchesDrive(DriveCard c) => c.DriveLetter == drive;
        }
    }
}
