/*
 * Fills an Excel template with one air handling unit's data and saves the result under a new path.
 * ExportExcel opens the template with ClosedXML and passes each worksheet to FillSheet. FillSheet
 * first replaces every cell that holds a known label key with that label's text and remembers
 * where each key sat. It then writes project and unit values beside their labels, and each active
 * connection's values where its item's row meets its system's column. Any exception while reading,
 * filling or saving makes the export return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ClosedXML.Excel;

namespace BelviLixFeatures1Utility
{
    /// <summary>
    /// Writes a unit into a copy of the Excel template. Each cell of the template that holds a
    /// label key gets that label's text; a single value goes into the cell right of its label,
    /// and a connection's value into the row of its item's label and the column of its system's
    /// label.
    /// </summary>
    public class GAHUExport
    {
        /// <summary>
        /// The label whose text names each side in the export.
        /// </summary>
        static readonly Dictionary<AHUSideEnum, string> SideLabels = new Dictionary<AHUSideEnum, string>
        {
            { AHUSideEnum.Left, GAHUExportLabel.LabelAHUSideLeft },
            { AHUSideEnum.Right, GAHUExportLabel.LabelAHUSideRight },
            { AHUSideEnum.Front, GAHUExportLabel.LabelAHUSideFront },
            { AHUSideEnum.Back, GAHUExportLabel.LabelAHUSideBack },
            { AHUSideEnum.Up, GAHUExportLabel.LabelAHUSideTop },
            { AHUSideEnum.Down, GAHUExportLabel.LabelAHUSideBottom },
        };

        private UIDocument m_uiDoc;
        private GenericAHUData m_genericAHUData;
        /// <summary>
        /// Maps label keys, such as those of GAHUExportLabel, to their texts. A key missing here
        /// stays untouched in the template and gets no value. When a connection is filled in,
        /// ConnectionValues indexes this map directly with its side label's key, so a missing side
        /// label makes the export return false.
        /// </summary>
        private Dictionary<string, string> m_excelLableStrs;

        public GAHUExport(UIDocument uiDoc, GenericAHUData genericAHUData, Dictionary<string, string> excelLableStrs)
        {
            m_uiDoc = uiDoc;
            m_genericAHUData = genericAHUData;
            m_excelLableStrs = excelLableStrs;
        }

        /// <summary>
        /// Returns false, and throws nothing, when the template can't be read or the file can't
        /// be written.
        /// </summary>
        public bool ExportExcel(string templatePath, string filePath)
        {
            try
            {
                // The template is only read: the filled workbook goes to filePath, and nothing is
                // saved if filling throws.
                using (XLWorkbook workbook = new XLWorkbook(templatePath))
                {
                    // Each sheet uses only its own label cells, so a value lands on a sheet only
                    // if its label key is on that sheet.
                    foreach (IXLWorksheet sheet in workbook.Worksheets)
                        FillSheet(sheet);
                    workbook.SaveAs(filePath);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        void FillSheet(IXLWorksheet sheet)
        {
            // Maps each key to the cell that held it. When a key appears in several cells, all of
            // them get the text, but values are placed only from the one enumerated last.
            Dictionary<string, IXLCell> labelCells = new Dictionary<string, IXLCell>();
            // Copied to a list so the loop walks a fixed set of cells while it rewrites their
            // values.
            foreach (IXLCell cell in sheet.CellsUsed().ToList())
            {
                string key = cell.GetString();
                if (m_excelLableStrs.ContainsKey(key))
                {
                    labelCells[key] = cell;
                    cell.Value = m_excelLableStrs[key];
                }
            }

            IXLCell labelCell;
            foreach (KeyValuePair<string, XLCellValue> value in SingleValues())
            {
                // For example, a depth label in B4 puts Length in C4; values whose label is not on
                // the sheet are skipped.
                if (labelCells.TryGetValue(value.Key, out labelCell))
                    labelCell.CellRight().Value = value.Value;
            }

            // The three arrays share one order (outdoor, supply, extract, exhaust), so index i
            // ties a connection to its flag and its system's label.
            GenericAHUConnectionData[] connections = { m_genericAHUData.OutdoorAirConnection, m_genericAHUData.SupplyAirConnection, m_genericAHUData.ExtractAirConnection, m_genericAHUData.ExhaustAirConnection };
            bool[] connectionsOn = { m_genericAHUData.IfOutdoorAir, m_genericAHUData.IfSupplyAir, m_genericAHUData.IfExtractAir, m_genericAHUData.IfExhaustAir };
            string[] systemLabels = { GAHUExportLabel.LabelOutdoorAir, GAHUExportLabel.LabelSupplyAir, GAHUExportLabel.LabelExtractAir, GAHUExportLabel.LabelExhaustAir };
            for (int i = 0; i < connections.Length; i++)
            {
                IXLCell systemCell;
                // A connection that is off, or whose system label is not on this sheet, writes
                // nothing.
                if (!connectionsOn[i] || !labelCells.TryGetValue(systemLabels[i], out systemCell))
                    continue;

                foreach (KeyValuePair<string, XLCellValue> value in ConnectionValues(connections[i]))
                {
                    // For example, the flow label in row 12 and the supply air label in column E
                    // put supply air's flow in E12.
                    if (labelCells.TryGetValue(value.Key, out labelCell))
                        sheet.Cell(labelCell.Address.RowNumber, systemCell.Address.ColumnNumber).Value = value.Value;
                }
            }
        }

        /// <summary>
        /// An equipment's text counts only while its box is ticked.
        /// </summary>
        static string Equipment(bool ifEquipment, string equipment)
        {
            // An unticked box gives an empty cell while the stored text stays on the unit.
            return ifEquipment ? equipment : "";
        }

        /// <summary>
        /// The texts and whole-mm sizes go straight into XLCellValue. The depth label takes Length,
        /// the unit's extent along X.
        /// </summary>
        Dictionary<string, XLCellValue> SingleValues()
        {
            ProjectInfo projectInfo = m_uiDoc.Document.ProjectInformation;
            AHUCommonData common = m_genericAHUData.AHUCommonData;
            // Other has no tick box, so its text is always written.
            return new Dictionary<string, XLCellValue>
            {
                { GAHUExportLabel.LabelProjectName, projectInfo.Name },
                { GAHUExportLabel.LabelClientName, projectInfo.ClientName },
                { GAHUExportLabel.LabelProjectAddress, projectInfo.Address },
                { GAHUExportLabel.LabelDate, projectInfo.IssueDate },
                { GAHUExportLabel.LabelProjectNumber, projectInfo.Number },
                { GAHUExportLabel.LabelAuthor, projectInfo.Author },
                { GAHUExportLabel.LabelAHUName, m_genericAHUData.UnitName },
                { GAHUExportLabel.LabelAHUWidth, m_genericAHUData.Width },
                { GAHUExportLabel.LabelAHUDepth, m_genericAHUData.Length },
                { GAHUExportLabel.LabelAHUHeight, m_genericAHUData.Height },
                { GAHUExportLabel.LabelCommonHeatexchanger, Equipment(common.IfHeatExchanger, common.HeatExchanger) },
                { GAHUExportLabel.LabelCommonHeater, Equipment(common.IfHeater, common.Heater) },
                { GAHUExportLabel.LabelCommonCooling, Equipment(common.IfCooling, common.Cooling) },
                { GAHUExportLabel.LabelCommonInspection, Equipment(common.IfInspection, common.Inspection) },
                { GAHUExportLabel.LabelCommonControlsystem, Equipment(common.IfControlSystem, common.ControlSystem) },
                { GAHUExportLabel.LabelCommonOther, common.Other },
            };
        }

        /// <summary>
        /// The side is written as the text of its side's label, and the place as its row and
        /// column counted from 1.
        /// </summary>
        Dictionary<string, XLCellValue> ConnectionValues(GenericAHUConnectionData connection)
        {
            // A round connection writes its diameter as a number; a rectangular one writes text
            // such as "500 x 400" for width 500 and height 400.
            XLCellValue size = connection.Diameter;
            if (connection.IsRectangular)
                size = connection.Width + " x " + connection.Height;

            // Flow is converted to the unit's FlowUnit and rounded to two places, so 0.5 internal
            // units give 14.16 L/s. The side is written as its label's text. The place counts from
            // 1, so row 0, column 2 gives "1, 3".
            return new Dictionary<string, XLCellValue>
            {
                { GAHUExportLabel.LabelConnectionSize, size },
                { GAHUExportLabel.LabelConnectionPressureDrop, connection.Pressuedrop },
                { GAHUExportLabel.LabelConnectionFlow, Math.Round(GAHUUtility.FlowConvertFromInternalUnits(connection.Flow, m_genericAHUData.FlowUnit), 2) },
                { GAHUExportLabel.LabelAHUSide, m_excelLableStrs[SideLabels[connection.AHUSide]] },
                { GAHUExportLabel.LabelAHUPlace, (connection.AHUSideRow + 1) + ", " + (connection.AHUSideColumn + 1) },
                { GAHUExportLabel.LabelZoneheater, Equipment(connection.IfZoneHeader, connection.ZoneHeader) },
                { GAHUExportLabel.LabelFiltersection, Equipment(connection.IfFilterSection, connection.FilterSection) },
                { GAHUExportLabel.LabelSilenser, Equipment(connection.IfSilencer, connection.Silencer) },
                { GAHUExportLabel.LabelDamper, Equipment(connection.IfDamper, connection.Damper) },
                { GAHUExportLabel.LabelOther, Equipment(connection.IfOther, connection.Other) },
            };
        }
    }
}
