/*
 * Keeps exactly one checkbox checked across the cells of whichever of the two side-position grids
 * is visible. Checking a box clears every other named cell checkbox in each visible grid.
 * Unchecking a box by hand re-checks it, so the selection can move but cannot be emptied. A shared
 * flag stops the handlers from reacting to the IsChecked changes they make themselves.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelviLix.Plugins.Features1.UI.Views
{
    /// <summary>
    /// Interaction logic for GenericAHUConnectionV.xaml
    /// </summary>
    public partial class GenericAHUConnectionV : UserControl
    {
        /// <summary>
        /// Set while a handler changes IsChecked itself; clearing other boxes fires their Unchecked
        /// handler, which would otherwise re-check them at once.
        /// </summary>
        private bool bInProgramCheck = false;

        public GenericAHUConnectionV()
        {
            InitializeComponent();
        }

        private void CheckAll_Checked(object sender, RoutedEventArgs e)
        {
            if (!(sender is CheckBox))
                return;

            if (bInProgramCheck)
                return;

            this.bInProgramCheck = true;

            CheckBox cb = sender as CheckBox;

            // Only a visible grid is scanned, so checkboxes in a hidden grid keep their states.
            if (this.SidePosGrid35.IsVisible)
            {
                // Get column checkboxes
                Dictionary<int, string> dict_cb = new Dictionary<int, string>() { { 0, "SideGrid35_Col1" }, { 1, "SideGrid35_Col2" }, { 2, "SideGrid35_Col3" }, { 3, "SideGrid35_Col4" }, { 4, "SideGrid35_Col5" } };

                // ContainerFromIndex gives null for rows with no generated container, so those
                // rows are skipped and their checkboxes are not cleared.
                for (int i = 0; i < this.SidePosGrid35.Items.Count; i++)
                {
                    DataGridRow row = (DataGridRow)SidePosGrid35.ItemContainerGenerator.ContainerFromIndex(i);

                    if (row != null)
                    {
                        for (int j = 0; j < SidePosGrid35.Columns.Count; j++)
                        {
                            DataGridTemplateColumn templateColumn = SidePosGrid35.Columns[j] as DataGridTemplateColumn;

                            var checkBoxContent = templateColumn.GetCellContent(row) as FrameworkElement;

                            if (checkBoxContent != null && templateColumn != null)
                            {
                                // The column index picks the element name inside that column's
                                // cell template, e.g. column 2 looks up SideGrid35_Col3; the
                                // sender is compared by reference so it stays checked.
                                var check = templateColumn.CellTemplate.FindName(dict_cb[j], checkBoxContent) as CheckBox;

                                if (check != null && cb != check)
                                    check.IsChecked = false;
                            }
                        }
                    }
                }
            }

            if (this.SidePosGrid53.IsVisible)
            {
                // Get column checkboxes
                Dictionary<int, string> dict_cb = new Dictionary<int, string>() { { 0, "SideGrid53_Col1" }, { 1, "SideGrid53_Col2" }, { 2, "SideGrid53_Col3" } };

                // Same scan as above for the three-column grid, whose name map has entries only
                // for column indexes 0 to 2.
                for (int i = 0; i < this.SidePosGrid53.Items.Count; i++)
                {
                    DataGridRow row = (DataGridRow)SidePosGrid53.ItemContainerGenerator.ContainerFromIndex(i);

                    if (row != null)
                    {
                        for (int j = 0; j < SidePosGrid53.Columns.Count; j++)
                        {
                            DataGridTemplateColumn templateColumn = SidePosGrid53.Columns[j] as DataGridTemplateColumn;

                            var checkBoxContent = templateColumn.GetCellContent(row) as FrameworkElement;

                            if (checkBoxContent != null && templateColumn != null)
                            {
                                var check = templateColumn.CellTemplate.FindName(dict_cb[j], checkBoxContent) as CheckBox;

                                if (check != null && cb != check)
                                    check.IsChecked = false;
                            }
                        }
                    }
                }
            }

            // Reset only after both grids are processed, so every Unchecked event raised during
            // the scan was ignored.
            this.bInProgramCheck = false;
        }

        private void CheckAll_UnChecked(object sender, RoutedEventArgs e)
        {
            if (!(sender is CheckBox))
                return;

            if (bInProgramCheck)
                return;

            // Re-checking the sender raises Checked again; the flag makes CheckAll_Checked return
            // at once, so the other boxes are not cleared a second time.
            this.bInProgramCheck = true;

            (sender as CheckBox).IsChecked = true;

            this.bInProgramCheck = false;
        }
    }
}
