using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using BelviLixFeatures1Utility;
using Xunit;

namespace BelviLixFeatures1Utility.Tests
{
    public class GAHUUtilityTests
    {
        /// <summary>
        /// Revit lengths are in feet, so millimetre sizes are divided by this before they are set.
        /// </summary>
        const double MillimetersInFoot = 304.8;

        [Fact]
        public void FlowConvertsBetweenInternalUnitsAndTheDialogsUnits()
        {
            // One cubic foot per second is 28.316846592 L/s, or 101.9406477312 m3/h.
            Assert.Equal(28.316846592, GAHUUtility.FlowConvertFromInternalUnits(1.0, FlowUnitEnum.Ls), 9);
            // 0.3048³ m³ is 0.028316846592 m³; times 1000 gives litres and times 3600 more gives
            // m3/h, and the inverse calls must give the flows back.
            Assert.Equal(101.9406477312, GAHUUtility.FlowConvertFromInternalUnits(1.0, FlowUnitEnum.m3h), 9);
            Assert.Equal(2.0, GAHUUtility.FlowConvertToInternalUnits(2 * 101.9406477312, FlowUnitEnum.m3h), 9);
            Assert.Equal(0.5, GAHUUtility.FlowConvertToInternalUnits(0.5 * 28.316846592, FlowUnitEnum.Ls), 9);
        }

        /// <summary>
        /// Each row gives a side, its outward normal, the grid's rows and columns, and the box
        /// extents the rows and columns span: the four upright sides take 3 rows over the 1500
        /// height, top and bottom 5 rows over the 3000 length.
        /// </summary>
        [Theory]
        [InlineData(AHUSideEnum.Left, 0, 1, 0, 3, 5, 1500, 3000)]
        [InlineData(AHUSideEnum.Right, 0, -1, 0, 3, 5, 1500, 3000)]
        [InlineData(AHUSideEnum.Front, -1, 0, 0, 3, 5, 1500, 1200)]
        [InlineData(AHUSideEnum.Back, 1, 0, 0, 3, 5, 1500, 1200)]
        [InlineData(AHUSideEnum.Up, 0, 0, 1, 5, 3, 3000, 1200)]
        [InlineData(AHUSideEnum.Down, 0, 0, -1, 5, 3, 3000, 1200)]
        public void CellsSpreadOverTheirSideAsItsGrid(AHUSideEnum side, int normalX, int normalY, int normalZ, int rows, int columns, double rowExtent, double columnExtent)
        {
            XYZ normal = new XYZ(normalX, normalY, normalZ);
            // Half the box's size along the normal, for Left 1200 / 2 = 600, is how far each inner
            // point should lie from center along it.
            double halfDepth = System.Math.Abs(normal.DotProduct(new XYZ(3000, 1200, 1500))) / 2.0;
            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    XYZ innerP = null, heightNormv = null, lengthNormv = null, center = null;
                    GAHUUtility.GetGenericAHUSidePosition(side, row, column, 3000, 1200, 1500, ref innerP, ref heightNormv, ref lengthNormv, ref center);

                    XYZ offset = innerP - center;
                    Assert.Equal(1.0, lengthNormv.DotProduct(normal), 9);
                    Assert.Equal(0.0, heightNormv.DotProduct(normal), 9);
                    Assert.Equal(halfDepth, offset.DotProduct(normal), 6);
                    // Cells are centred in an even grid about center: for Left, row 0 of 3 over
                    // 1500 lies at 0.5 × 500 − 750 = −500 and row 2 at +500.
                    Assert.Equal((row + 0.5) * rowExtent / rows - rowExtent / 2.0, offset.DotProduct(heightNormv), 6);
                    Assert.Equal((column + 0.5) * columnExtent / columns - columnExtent / 2.0, offset.DotProduct(lengthNormv.CrossProduct(heightNormv)), 6);
                }
            }
        }

        [Fact]
        public void PickingAUnitLoadsItsDataOnlyWhenItIsUniqueAndHoldsSome()
        {
            Document doc = new Document();
            FamilySymbol symbol = doc.AddElement(new FamilySymbol());
            FamilyInstance unit = doc.AddElement(new FamilyInstance(symbol));
            GenericAHUData stored = new GenericAHUData();
            stored.UnitName = "AHU 1";
            stored.Length = 4000;
            stored.FlowUnit = FlowUnitEnum.m3h;
            stored.ExtractAirConnection.AHUSide = AHUSideEnum.Up;
            stored.ExtractAirConnection.AHUSideRow = 4;
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(GenericAHUData)).Serialize(writer, stored);
            // The data goes on the instance as XML text in the parameter the utility reads.
            unit.AddParameter(GAHUUtility.GenericAHUDataParameter).Set(writer.ToString());
            UIDocument uiDoc = new UIDocument(doc);

            // With nothing selected no pick can succeed, and the utility is expected to return
            // null.
            Assert.Null(GAHUUtility.PickSingleGAHU(uiDoc, "Pick a unit"));

            // The family symbol comes first but is passed over, so the instance is picked.
            uiDoc.Selection.SetElementIds(new List<ElementId> { symbol.Id, unit.Id });
            FamilyInstance picked = GAHUUtility.PickSingleGAHU(uiDoc, "Pick a unit");
            Assert.Same(unit, picked);
            Assert.True(GAHUUtility.IsUniqueFamilyInstance(picked));
            GenericAHUData loaded = GAHUUtility.GetGenericAHUData(picked);
            Assert.Equal("AHU 1", loaded.UnitName);
            Assert.Equal(4000, loaded.Length);
            Assert.Equal(FlowUnitEnum.m3h, loaded.FlowUnit);
            // The extract connection's system reads as ExtractAir though the stored data never set
            // it.
            Assert.Equal(AHUSystemEnum.ExtractAir, loaded.ExtractAirConnection.SystemEnum);
            Assert.Equal(AHUSideEnum.Up, loaded.ExtractAirConnection.AHUSide);
            Assert.Equal(4, loaded.ExtractAirConnection.AHUSideRow);

            // A second instance of the same symbol ends uniqueness, and it has no data parameter,
            // so null is expected from it.
            FamilyInstance second = doc.AddElement(new FamilyInstance(symbol));
            Assert.False(GAHUUtility.IsUniqueFamilyInstance(unit));
            Assert.Null(GAHUUtility.GetGenericAHUData(second));
        }

        [Fact]
        public void PickingADuctOfTheSystemReadsItsShapeSizesPressureDropAndFlow()
        {
            Document doc = new Document();
            Duct rectangular = doc.AddElement(new Duct(new DuctType(ConnectorProfileType.Rectangular), new MechanicalSystem(DuctSystemType.SupplyAir)));
            rectangular.Width = 500 / MillimetersInFoot;
            rectangular.Height = 400 / MillimetersInFoot;
            // The stored 120 × 0.3048 = 36.576 is expected back as 120, while flow comes back as
            // stored, in internal units.
            rectangular.get_Parameter(BuiltInParameter.RBS_PRESSURE_DROP).Set(120 * 0.3048);
            rectangular.get_Parameter(BuiltInParameter.RBS_DUCT_FLOW_PARAM).Set(1.5);
            Duct round = doc.AddElement(new Duct(new DuctType(ConnectorProfileType.Round), new MechanicalSystem(DuctSystemType.ExhaustAir)));
            round.Diameter = 315 / MillimetersInFoot;
            UIDocument uiDoc = new UIDocument(doc);
            uiDoc.Selection.SetElementIds(new List<ElementId> { rectangular.Id, round.Id });

            bool isRectangular = false;
            double widthOrDiameter = 0, height = 0, pressureDrop = 0, flow = 0;
            Assert.True(GAHUUtility.PickDuctForGAHU(uiDoc, "Pick a duct", DuctSystemType.SupplyAir, ref isRectangular, ref widthOrDiameter, ref height, ref pressureDrop, ref flow));
            Assert.True(isRectangular);
            Assert.Equal(500, widthOrDiameter);
            Assert.Equal(400, height);
            Assert.Equal(120, pressureDrop, 9);
            Assert.Equal(1.5, flow);

            // The selection still holds both ducts; the supply duct is passed over by system, and
            // the round duct's unset pressure drop reads 0, replacing the earlier 120.
            Assert.True(GAHUUtility.PickDuctForGAHU(uiDoc, "Pick a duct", DuctSystemType.ExhaustAir, ref isRectangular, ref widthOrDiameter, ref height, ref pressureDrop, ref flow));
            Assert.False(isRectangular);
            Assert.Equal(315, widthOrDiameter);
            Assert.Equal(0, pressureDrop);

            // No selected duct is in the return system, so false comes back and the ref values
            // keep what the last pick wrote.
            Assert.False(GAHUUtility.PickDuctForGAHU(uiDoc, "Pick a duct", DuctSystemType.ReturnAir, ref isRectangular, ref widthOrDiameter, ref height, ref pressureDrop, ref flow));
            Assert.Equal(315, widthOrDiameter);
        }

        [Fact]
        public void DuctSizeListsHoldTheDocumentsListedSizesInMillimeters()
        {
            Document doc = new Document();
            DuctSizeSettings settings = DuctSizeSettings.GetDuctSizeSettings(doc);
            // The 250 size differs only in its fourth argument, false, and is expected to be left
            // out, so only 200 comes back.
            settings.AddSize(DuctShape.Rectangular, new MEPSize(200 / MillimetersInFoot, 0, 0, true, true));
            settings.AddSize(DuctShape.Rectangular, new MEPSize(250 / MillimetersInFoot, 0, 0, false, true));
            settings.AddSize(DuctShape.Round, new MEPSize(315 / MillimetersInFoot, 0, 0, true, true));

            List<double> rectSizes = RevitCommon.GetAllRectDuctSizes(doc);
            Assert.Equal(new List<double> { 200 }, rectSizes);
            Assert.Equal(new List<double> { 315 }, RevitCommon.GetAllRoundDuctSizes(doc));

            // Changing the returned list must not change the next call's result, so each call
            // builds a new list.
            rectSizes.Add(400);
            Assert.Equal(new List<double> { 200 }, RevitCommon.GetAllRectDuctSizes(doc));
        }
    }
}
