using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace BelviLixFeatures1Utility
{
    /// <summary>
    /// Reads of the Revit document that more than one feature uses.
    /// </summary>
    public static class RevitCommon
    {
        /// <summary>
        /// The rectangular duct sizes of the document's size list, in mm. Each call returns a new
        /// list, which the caller may change.
        /// </summary>
        public static List<double> GetAllRectDuctSizes(Document doc)
        {
            return GetDuctSizes(doc, DuctShape.Rectangular);
        }

        /// <summary>
        /// The round duct diameters of the document's size list, in mm, in a new list.
        /// </summary>
        public static List<double> GetAllRoundDuctSizes(Document doc)
        {
            return GetDuctSizes(doc, DuctShape.Round);
        }

        /// <summary>
        /// Sizes that the document keeps but does not show in its size lists are left out.
        /// </summary>
        static List<double> GetDuctSizes(Document doc, DuctShape ductShape)
        {
            return DuctSizeSettings.GetDuctSizeSettings(doc)[ductShape]
                .Where(size => size.UsedInSizeLists)
                .Select(size => GAHUUtility.FeetToMillimeters(size.NominalDiameter))
                .ToList();
        }
    }
}
