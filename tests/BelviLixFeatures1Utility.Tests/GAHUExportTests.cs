/*
 * Runs GAHUExport.ExportExcel on the template workbook beside the test binaries and reads the
 * written file back with ClosedXML. Every label is found by its text, and a value is read either
 * from the cell to the label's right or, for a connection, from the cell where an item's row meets
 * a system's column. A second test gives a file that is not a workbook and expects false and no
 * output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BelviLixFeatures1Utility;
using ClosedXML.Excel;
using Xunit;

namespace BelviLixFeatures1Utility.Tests
{
    public class GAHUExportTests
    {
        static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GenericAHUTemplate.xlsx");

        /// <summary>
        /// Each label's text is its key's name, so a test can find it on the sheet.
        /// </summary>
        static Dictionary<string, string> Labels()
        {
            // Maps each public static field's value, the label key, to the field's name; two
            // fields with the same value would make ToDictionary throw.
            return typeof(GAHUExportLabel).GetFields(BindingFlags.Public | BindingFlags.Static)
                .ToDictionary(field => (string)field.GetValue(null), field => field.Name);
        }

        static IXLCell Find(IXLWorksheet sheet, string text)
        {
            // Single throws unless exactly one used cell holds the text, so a bare call also
            // checks that the text was written once.
            return sheet.CellsUsed().Single(cell => cell.GetString() == text);
        }

        static IXLCell ConnectionCell(IXLWorksheet sheet, string item, string system)
        {
            // Connection values form a grid: item labels name rows and system labels name columns.
            return sheet.Cell(Find(sheet, item).Address.RowNumber, Find(sheet, system).Address.ColumnNumber);
        }

        [Fact]
        public void ExportWritesLabelsAndTheUnitsValuesBesideThem()
        {
            Document doc = new Document();
            doc.ProjectInformation.Name = "Project X";
            doc.ProjectInformation.Author = "Ann";
            GenericAHUData unit = new GenericAHUData();
            unit.UnitName = "AHU 1";
            unit.FlowUnit = FlowUnitEnum.m3h;
            // Supply and exhaust are off, so their columns are expected to stay empty at the end.
            unit.IfSupplyAir = false;
            unit.IfExhaustAir = false;
            unit.AHUCommonData.IfHeater = true;
            unit.AHUCommonData.Heater = "Water coil";
            // The heat exchanger text is set yet its cell is expected empty below, unlike the
            // heater, whose IfHeater flag is on.
            unit.AHUCommonData.HeatExchanger = "Rotor";
            unit.OutdoorAirConnection.Flow = 1.0;
            unit.OutdoorAirConnection.Pressuedrop = 150;
            unit.OutdoorAirConnection.AHUSideRow = 0;
            unit.OutdoorAirConnection.AHUSideColumn = 1;
            unit.OutdoorAirConnection.IfFilterSection = true;
            unit.OutdoorAirConnection.FilterSection = "F7";
            unit.ExtractAirConnection.IsRectangular = false;
            unit.ExtractAirConnection.Diameter = 315;
            unit.ExtractAirConnection.AHUSide = AHUSideEnum.Up;
            unit.ExtractAirConnection.Damper = "D1";
            Dictionary<string, string> labels = Labels();
            // Overriding one label's text shows that the export writes the texts it is given; the
            // bare Find below checks that it appears once.
            labels[GAHUExportLabel.LabelConnectionFlowUnit] = "m3/h";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

            Assert.True(new GAHUExport(new UIDocument(doc), unit, labels).ExportExcel(Template, file));

            using (XLWorkbook workbook = new XLWorkbook(file))
            {
                IXLWorksheet sheet = workbook.Worksheet(1);
                Assert.Equal("Project X", Find(sheet, "LabelProjectName").CellRight().GetString());
                Assert.Equal("Ann", Find(sheet, "LabelAuthor").CellRight().GetString());
                Assert.Equal("AHU 1", Find(sheet, "LabelAHUName").CellRight().GetString());
                // Width and depth are not set by this test, so they come from the unit's defaults.
                Assert.Equal(1200, Find(sheet, "LabelAHUWidth").CellRight().GetDouble());
                Assert.Equal(3000, Find(sheet, "LabelAHUDepth").CellRight().GetDouble());
                Assert.Equal("Water coil", Find(sheet, "LabelCommonHeater").CellRight().GetString());
                Assert.Equal("", Find(sheet, "LabelCommonHeatexchanger").CellRight().GetString());
                Find(sheet, "m3/h");

                // Outdoor size and side are not set here, so 500 x 400 and the front side are the
                // connection's defaults.
                Assert.Equal("500 x 400", ConnectionCell(sheet, "LabelConnectionSize", "LabelOutdoorAir").GetString());
                Assert.Equal(150, ConnectionCell(sheet, "LabelConnectionPressureDrop", "LabelOutdoorAir").GetDouble());
                // Flow is held in internal units: 1.0 cubic foot per second is 101.9406477312
                // m3/h, expected rounded to 101.94.
                Assert.Equal(101.94, ConnectionCell(sheet, "LabelConnectionFlow", "LabelOutdoorAir").GetDouble());
                Assert.Equal("LabelAHUSideFront", ConnectionCell(sheet, "LabelAHUSide", "LabelOutdoorAir").GetString());
                // Row 0 and column 1 are expected one-based, as 1, 2.
                Assert.Equal("1, 2", ConnectionCell(sheet, "LabelAHUPlace", "LabelOutdoorAir").GetString());
                Assert.Equal("F7", ConnectionCell(sheet, "LabelFiltersection", "LabelOutdoorAir").GetString());

                // A round connection's size is its diameter, written as a number rather than text.
                Assert.Equal(315, ConnectionCell(sheet, "LabelConnectionSize", "LabelExtractAir").GetDouble());
                Assert.Equal("LabelAHUSideTop", ConnectionCell(sheet, "LabelAHUSide", "LabelExtractAir").GetString());
                // Damper D1 is set yet its cell is expected empty, as with the heat exchanger.
                Assert.Equal("", ConnectionCell(sheet, "LabelDamper", "LabelExtractAir").GetString());

                foreach (string item in new[] { "LabelConnectionSize", "LabelConnectionFlow", "LabelAHUSide" })
                {
                    Assert.True(ConnectionCell(sheet, item, "LabelSupplyAir").IsEmpty());
                    Assert.True(ConnectionCell(sheet, item, "LabelExhaustAir").IsEmpty());
                }
            }
            File.Delete(file);
        }

        [Fact]
        public void ExportFromATemplateThatCannotBeReadReturnsFalse()
        {
            string template = Path.GetTempFileName();
            File.WriteAllText(template, "not a workbook");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

            // A template that cannot be read must give false rather than throw, and must leave no
            // output file behind.
            Assert.False(new GAHUExport(new UIDocument(new Document()), new GenericAHUData(), Labels()).ExportExcel(template, file));
            Assert.False(File.Exists(file));
            File.Delete(template);
        }
    }
}
