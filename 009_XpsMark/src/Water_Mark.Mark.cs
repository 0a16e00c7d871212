using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace XpsMark
{
    partial class Water_Mark
    {
        /// <summary>
        /// Writes textString in the middle of the chosen pages of xpsOriginalFile and saves the
        /// result as xpsNewFile; AddWaterMarkFlag becomes 1 once it is saved.
        /// </summary>
        private void Addmark()
        {
            SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(fontAColor, fontRColor, fontGColor, fontBColor));
            XpsStamp.Save(Path.Combine(xpsPath, xpsOriginalFile), Path.Combine(xpsPath, xpsNewFile),
                OutputPageFlag == 0 ? null : ConvertString(OutputPage),
                () => MakeText(brush), XpsStamp.Angle(direction), true);
            AddWaterMarkFlag = 1;
        }

        // Each line of textString is a row of letters textSpace apart, rows rowSpace apart.
        private UIElement MakeText(Brush brush)
        {
            StackPanel rows = new StackPanel();
            foreach (string line in textString.Split('\n'))
            {
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, rowSpace) };
                foreach (char letter in line)
                {
                    TextBlock text = new TextBlock { Text = letter.ToString(), Foreground = brush, FontSize = fontSize, Margin = new Thickness(0, 0, textSpace, 0) };
                    if (!string.IsNullOrEmpty(fontType))
                    {
                        text.FontFamily = new FontFamily(fontType);
                    }
                    text.FontWeight = fontBold ? FontWeights.Bold : FontWeights.Normal;
                    text.FontStyle = fontItalic ? FontStyles.Italic : FontStyles.Normal;
                    if (fontUnderline)
                    {
                        text.TextDecorations = TextDecorations.Underline;
                    }
                    row.Children.Add(text);
                }
                rows.Children.Add(row);
            }
            return rows;
        }
    }
}
