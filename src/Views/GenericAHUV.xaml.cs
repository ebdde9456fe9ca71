/*
 * Window whose dimension text boxes accept only input that leaves a positive whole number.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace BelviLix.Plugins.Features1.UI.Views
{
    /// <summary>
    /// Interaction logic for GenericAHUV.xaml
    /// </summary>
    public partial class GenericAHUV : Window
    {
        public GenericAHUV()
        {
            InitializeComponent();
        }

        private bool IsNumeric(string value)
        {
            if (value == "")
                return false;

            try
            {
                Convert.ToDouble(value);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        private void DimensionTextCheck(object sender, TextCompositionEventArgs e)
        {
            if (sender is TextBox)
            {
                // Digits only, with at least one nonzero digit: "10" and "007" match, while "0",
                // "00", "" and "1.5" do not.
                Regex regex = new Regex(@"^[0-9]*[1-9][0-9]*$");
                string svalue = "";
                TextBox tb = (TextBox)sender;
                if (tb != null && tb.Text != null)
                {
                    // Tests the text that results: the typed text replaces any selection.
                    svalue = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength).Insert(tb.SelectionStart, e.Text);
                }
                else
                    svalue = e.Text;
                // Setting Handled discards the typed text, e.g. typing "0" into an empty box gives
                // "0", which fails the pattern and is dropped.
                e.Handled = !regex.IsMatch(svalue);
            }
        }
    }
}
