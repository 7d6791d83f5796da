using BitCheck.Services;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace BitCheck.Controls
{
    /// <summary>FREE / PRO / ULTRA feature comparison, shown in the compare dialog.</summary>
    public sealed partial class VersionTable : UserControl
    {
        public VersionTable()
        {
            InitializeComponent();
        }

        private static SolidColorBrush Brush(int r, int g, int b)
            => new(Windows.UI.Color.FromArgb(255, (byte)r, (byte)g, (byte)b));

        public void Initialize(LocalizationService loc)
        {
            // Tiers as the app grants them: file and print for everyone, the online account,
            // background running, update prompts and e-mail from PRO, automatic e-mail in ULTRA only.
            var rows = new[]
            {
                (Key: "Feature_Detection", Free: true, Pro: true, Ultra: true),
                (Key: "Feature_Export", Free: true, Pro: true, Ultra: true),
                (Key: "Feature_Print", Free: true, Pro: true, Ultra: true),
                (Key: "Feature_Cloud", Free: false, Pro: true, Ultra: true),
                (Key: "Feature_Panel", Free: false, Pro: true, Ultra: true),
                (Key: "Feature_Monitoring", Free: false, Pro: true, Ultra: true),
                (Key: "Feature_AutoUpdate", Free: false, Pro: true, Ultra: true),
                (Key: "Feature_Email", Free: false, Pro: true, Ultra: true),
                (Key: "Feature_EmailAuto", Free: false, Pro: false, Ultra: true),
            };

            TableGrid.Children.Clear();
            TableGrid.RowDefinitions.Clear();
            // Row 0 is the header, so data row i lands in grid row i + 1.
            for (int r = 0; r <= rows.Length; r++)
                TableGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var headerBg = Brush(248, 250, 252);
            var proFrame = Brush(245, 243, 255);
            var ultraFrame = Brush(238, 242, 255);
            var ultraText = Brush(30, 27, 75);

            MainWindow.AddTableCell(TableGrid, MainWindow.Cell(loc.GetString("Compare_Feature").ToUpperInvariant(), Brush(100, 116, 139), HorizontalAlignment.Left), 0, 0, headerBg, true);
            MainWindow.AddTableCell(TableGrid, MainWindow.Cell("FREE", Brush(100, 116, 139), HorizontalAlignment.Center), 0, 1, headerBg, true);
            MainWindow.AddTableCell(TableGrid, MainWindow.Cell("PRO", Brush(255, 255, 255), HorizontalAlignment.Center), 0, 2, Brush(79, 70, 229), true);
            MainWindow.AddTableCell(TableGrid, MainWindow.Cell("ULTRA", Brush(255, 255, 255), HorizontalAlignment.Center), 0, 3, ultraText, true);

            for (int i = 0; i < rows.Length; i++)
            {
                var row = rows[i];
                // The last row has no bottom rule, the table's own border closes it.
                bool rule = i < rows.Length - 1;
                var label = new TextBlock
                {
                    Text = loc.GetString(row.Key),
                    FontSize = 13.5,
                    Foreground = Brush(30, 41, 59),
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(14, 9, 8, 9),
                };
                MainWindow.AddTableCell(TableGrid, label, i + 1, 0, null, rule);
                MainWindow.AddTableCell(TableGrid, MainWindow.Mark(row.Free, Brush(22, 163, 74)), i + 1, 1, null, rule);
                MainWindow.AddTableCell(TableGrid, MainWindow.Mark(row.Pro, Brush(67, 56, 202)), i + 1, 2, proFrame, rule);
                MainWindow.AddTableCell(TableGrid, MainWindow.Mark(row.Ultra, ultraText), i + 1, 3, ultraFrame, rule);
            }
        }
    }
}
