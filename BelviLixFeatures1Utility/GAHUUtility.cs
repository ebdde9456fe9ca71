using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace BelviLixFeatures1Utility
{
    /// <summary>
    /// The generic air handling unit's geometry, unit conversions and picks in the model.
    /// </summary>
    public static class GAHUUtility
    {
        /// <summary>
        /// The text parameter of a unit's family instance that holds the unit as XML.
        /// </summary>
        public const string GenericAHUDataParameter = "GenericAHUData";

        /// <summary>
        /// Revit keeps lengths in feet and pressures in kg/(ft s2), a foot being 0.3048 m.
        /// </summary>
        const double FootInMeters = 0.3048;

        /// <summary>
        /// Revit's internal flow unit is the cubic foot per second.
        /// </summary>
        static readonly double LitersPerSecondInInternalUnit = Math.Pow(FootInMeters, 3) * 1000.0;

        /// <summary>
        /// Rounded to a tenth of a mm, so that a size read from Revit equals the same size typed
        /// in mm.
        /// </summary>
        internal static double FeetToMillimeters(double feet)
        {
            return Math.Round(feet * FootInMeters * 1000.0, 1);
        }

        static double FlowUnitsInInternalUnit(FlowUnitEnum flowUnit)
        {
            if (flowUnit == FlowUnitEnum.m3h)
                return LitersPerSecondInInternalUnit * 3.6;
            return LitersPerSecondInInternalUnit;
        }

        public static double FlowConvertFromInternalUnits(double flow, FlowUnitEnum flowUnit)
        {
            return flow * FlowUnitsInInternalUnit(flowUnit);
        }

        public static double FlowConvertToInternalUnits(double flow, FlowUnitEnum flowUnit)
        {
            return flow / FlowUnitsInInternalUnit(flowUnit);
        }

        /// <summary>
        /// The box runs from the origin to (length, width, height). For the cell (row, column) of
        /// a side it gives the cell's centre on that side (innerP), the direction in which the
        /// rows follow each other (heightNormv), the side's outward normal (lengthNormv) and the
        /// box's centre. The columns follow each other along lengthNormv x heightNormv. Up and
        /// Down have 5 rows along the length and 3 columns along the width; the other sides have 3
        /// rows from the top down and 5 columns. The cells divide the side evenly.
        /// </summary>
        public static void GetGenericAHUSidePosition(AHUSideEnum side, int row, int column, double length, double width, double height, ref XYZ innerP, ref XYZ heightNormv, ref XYZ lengthNormv, ref XYZ center)
        {
            center = new XYZ(length / 2.0, width / 2.0, height / 2.0);
            heightNormv = new XYZ(0, 0, -1);
            int rowCount = 3;
            int columnCount = 5;
            double rowExtent = height;
            double columnExtent = length;
            double depth = width;

            if (side == AHUSideEnum.Left)
                lengthNormv = new XYZ(0, 1, 0);
            else if (side == AHUSideEnum.Right)
                lengthNormv = new XYZ(0, -1, 0);
            else if (side == AHUSideEnum.Front || side == AHUSideEnum.Back)
            {
                lengthNormv = new XYZ(side == AHUSideEnum.Front ? -1 : 1, 0, 0);
                columnExtent = width;
                depth = length;
            }
            else
            {
                lengthNormv = new XYZ(0, 0, side == AHUSideEnum.Up ? 1 : -1);
                heightNormv = new XYZ(1, 0, 0);
                rowCount = 5;
                columnCount = 3;
                rowExtent = length;
                columnExtent = width;
                depth = height;
            }

            XYZ columnNormv = lengthNormv.CrossProduct(heightNormv);
            innerP = center + depth / 2.0 * lengthNormv
                + (row + 0.5 - rowCount / 2.0) * rowExtent / rowCount * heightNormv
                + (column + 0.5 - columnCount / 2.0) * columnExtent / columnCount * columnNormv;
        }

        /// <summary>
        /// Lets the user pick one family instance. Returns null when the pick is cancelled.
        /// </summary>
        public static FamilyInstance PickSingleGAHU(UIDocument uiDoc, string prompt)
        {
            Element picked = PickElement(uiDoc, prompt, element => element is FamilyInstance);
            return picked as FamilyInstance;
        }

        /// <summary>
        /// True when no other placed instance shares the family type of this one.
        /// </summary>
        public static bool IsUniqueFamilyInstance(FamilyInstance fi)
        {
            return new FilteredElementCollector(fi.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Count(other => other.Symbol.Id.IntegerValue == fi.Symbol.Id.IntegerValue) == 1;
        }

        /// <summary>
        /// The unit stored on the instance, or null when the instance holds none.
        /// </summary>
        public static GenericAHUData GetGenericAHUData(FamilyInstance fi)
        {
            Parameter parameter = fi.LookupParameter(GenericAHUDataParameter);
            if (parameter == null || string.IsNullOrEmpty(parameter.AsString()))
                return null;

            using (StringReader reader = new StringReader(parameter.AsString()))
            {
                return (GenericAHUData)new XmlSerializer(typeof(GenericAHUData)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Lets the user pick one duct of the given system type and reads its shape, its sizes in
        /// mm, its pressure drop in Pa and its flow in internal units. Returns false, and leaves
        /// the values as they are, when the pick is cancelled.
        /// </summary>
        public static bool PickDuctForGAHU(UIDocument uiDoc, string prompt, DuctSystemType ductSystemType, ref bool isRectangular, ref double widthOrDiameter, ref double height, ref double pressureDrop, ref double flow)
        {
            Duct duct = PickElement(uiDoc, prompt, element => IsDuctOfSystem(element, ductSystemType)) as Duct;
            if (duct == null)
                return false;

            isRectangular = duct.DuctType.Shape != ConnectorProfileType.Round;
            if (isRectangular)
            {
                widthOrDiameter = FeetToMillimeters(duct.Width);
                height = FeetToMillimeters(duct.Height);
            }
            else
            {
                widthOrDiameter = FeetToMillimeters(duct.Diameter);
            }
            pressureDrop = duct.get_Parameter(BuiltInParameter.RBS_PRESSURE_DROP).AsDouble() / FootInMeters;
            flow = duct.get_Parameter(BuiltInParameter.RBS_DUCT_FLOW_PARAM).AsDouble();
            return true;
        }

        static bool IsDuctOfSystem(Element element, DuctSystemType ductSystemType)
        {
            Duct duct = element as Duct;
            MechanicalSystem system = duct == null ? null : duct.MEPSystem as MechanicalSystem;
            return system != null && system.SystemType == ductSystemType;
        }

        /// <summary>
        /// Null when the user cancels the pick.
        /// </summary>
        static Element PickElement(UIDocument uiDoc, string prompt, Predicate<Element> allow)
        {
            try
            {
                Reference reference = uiDoc.Selection.PickObject(ObjectType.Element, new PickFilter(allow), prompt);
                return uiDoc.Document.GetElement(reference);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Lets the user pick only the elements that the predicate allows.
        /// </summary>
        class PickFilter : ISelectionFilter
        {
            private readonly Predicate<Element> m_allow;

            public PickFilter(Predicate<Element> allow)
            {
                m_allow = allow;
            }

            public bool AllowElement(Element elem)
            {
                return m_allow(elem);
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }
    }
}
