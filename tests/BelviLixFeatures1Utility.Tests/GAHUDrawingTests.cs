/*
 * Builds a GenericAHUData unit's geometry with GAHUDrawing and checks the solids it adds to a
 * C3dGmodel against the cells that GAHUUtility.GetGenericAHUSidePosition gives for the same 3000
 * by 1200 by 1500 box. The helpers turn a solid's double arrays into XYZ points and compare them
 * within a small distance, so the test checks placement and direction rather than exact doubles.
 */
using System;
using Autodesk.Revit.DB;
using BelviLixFeatures1Utility;
using Qdraw;
using Xunit;

namespace BelviLixFeatures1Utility.Tests
{
    public class GAHUDrawingTests
    {
        static XYZ ToXYZ(double[] point)
        {
            return new XYZ(point[0], point[1], point[2]);
        }

        /// <summary>
        /// Returns a cell's inner point and passes the side's outward normal out through the
        /// argument that GAHUUtilityTests checks against that normal.
        /// </summary>
        static XYZ Cell(AHUSideEnum side, int row, int column, ref XYZ normal)
        {
            XYZ innerP = null, heightNormv = null, center = null;
            GAHUUtility.GetGenericAHUSidePosition(side, row, column, 3000, 1200, 1500, ref innerP, ref heightNormv, ref normal, ref center);
            return innerP;
        }

        static void AssertSame(XYZ expected, XYZ actual)
        {
            // Squared distance under 1e-9 lets points up to about 3.2e-5 apart pass.
            Assert.True((expected - actual).DotProduct(expected - actual) < 1e-9, "points differ");
        }

        [Fact]
        public void ModelHoldsTheBoxAndADuctOutOfTheCellOfEachConnectionThatIsOn()
        {
            GenericAHUData unit = new GenericAHUData();
            // With extract and exhaust off, only the outdoor and supply connections add ducts, so
            // the model holds three solids including the box.
            unit.IfExtractAir = false;
            unit.IfExhaustAir = false;
            unit.OutdoorAirConnection.AHUSide = AHUSideEnum.Left;
            unit.OutdoorAirConnection.AHUSideRow = 1;
            unit.OutdoorAirConnection.AHUSideColumn = 2;
            unit.SupplyAirConnection.IsRectangular = false;
            unit.SupplyAirConnection.Diameter = 315;
            unit.SupplyAirConnection.AHUSide = AHUSideEnum.Up;
            unit.SupplyAirConnection.AHUSideRow = 4;
            unit.SupplyAirConnection.AHUSideColumn = 0;
            C3dGmodel model = new C3dGmodel();

            new GAHUDrawing(unit).CreateAHUGmModel(model);

            Assert.Equal(3, model.Solids.Count);
            C3dSolid box = model.Solids[0];
            AssertSame(new XYZ(0, 0, 0), ToXYZ(box.Origin));
            // A box is an origin plus three edge vectors, so their sum is the far corner and must
            // equal the full length, width and height.
            AssertSame(new XYZ(3000, 1200, 1500), ToXYZ(box.Edges[0]) + ToXYZ(box.Edges[1]) + ToXYZ(box.Edges[2]));

            XYZ normal = null;
            C3dSolid rectangular = model.Solids[1];
            XYZ width = ToXYZ(rectangular.Edges[0]), height = ToXYZ(rectangular.Edges[1]), axis = ToXYZ(rectangular.Edges[2]);
            // The rectangular duct's origin is a corner of its end face, so half of each edge
            // reaches the face centre, which must sit on the cell. Its 500 by 400 size is not set
            // by this test.
            AssertSame(Cell(AHUSideEnum.Left, 1, 2, ref normal), ToXYZ(rectangular.Origin) + 0.5 * width + 0.5 * height);
            Assert.Equal(500, Math.Sqrt(width.DotProduct(width)), 6);
            Assert.Equal(400, Math.Sqrt(height.DotProduct(height)), 6);
            // The normal has unit length, so this holds only for an axis parallel to it; the next
            // check rules out the inward direction.
            Assert.Equal(Math.Sqrt(axis.DotProduct(axis)), axis.DotProduct(normal), 6);
            Assert.True(axis.DotProduct(normal) > 0);

            C3dSolid round = model.Solids[2];
            axis = ToXYZ(round.Edges[0]);
            // Row 4 is the last of the five rows on the top side; a round duct's origin is its end
            // circle's centre, and 157.5 is half of 315.
            AssertSame(Cell(AHUSideEnum.Up, 4, 0, ref normal), ToXYZ(round.Origin));
            Assert.Equal(157.5, round.Radius);
            Assert.Equal(Math.Sqrt(axis.DotProduct(axis)), axis.DotProduct(normal), 6);
            Assert.True(axis.DotProduct(normal) > 0);
        }
    }
}
