/*
 * Fills an in-memory document with rectangular and round duct sizes, one rectangular duct in each
 * of three systems, and one family instance whose parameter holds a GenericAHUData as XML. It
 * selects the three ducts and the instance, runs GenericAHUCommand against that selection and
 * prints the Result it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using BelviLix.Plugins.Features1.UI;
using BelviLixFeatures1Utility;

namespace GenericAHUExample
{
    /// <summary>
    /// Does Revit's part, with the Revit stand-in, and runs the generic air handling unit
    /// command. It runs on Windows, where WPF does.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Sizes are written in mm and divided by this to get the document's feet, so 600 mm is
        /// stored as 600 / 304.8 ≈ 1.9685 ft.
        /// </summary>
        const double MillimetersInFoot = 304.8;

        /// <summary>
        /// WPF windows, such as the command's dialog, must be created on a single-threaded
        /// apartment thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Document doc = new Document();
            DuctSizeSettings ductSizes = DuctSizeSettings.GetDuctSizeSettings(doc);
            // Nominal, inner and outer size are the same value and both flags are true, so every
            // size passes the UsedInSizeLists filter of RevitCommon.GetDuctSizes.
            foreach (double size in new double[] { 200, 250, 300, 400, 500, 600, 800 })
                ductSizes.AddSize(DuctShape.Rectangular, new MEPSize(size / MillimetersInFoot, size / MillimetersInFoot, size / MillimetersInFoot, true, true));
            foreach (double size in new double[] { 160, 200, 250, 315, 400, 500 })
                ductSizes.AddSize(DuctShape.Round, new MEPSize(size / MillimetersInFoot, size / MillimetersInFoot, size / MillimetersInFoot, true, true));

            // The stand-in's picks take the first selected element that fits: for a connection
            // the duct of its system, for loading a unit the placed unit.
            List<ElementId> selection = new List<ElementId>();
            DuctType rectangular = doc.AddElement(new DuctType(ConnectorProfileType.Rectangular));
            foreach (DuctSystemType system in new[] { DuctSystemType.SupplyAir, DuctSystemType.ReturnAir, DuctSystemType.ExhaustAir })
            {
                // The system is added before the duct is built, so the ids run: type 1, then
                // system 2 and duct 3, system 4 and duct 5, system 6 and duct 7.
                Duct duct = doc.AddElement(new Duct(rectangular, doc.AddElement(new MechanicalSystem(system))));
                duct.Width = 600 / MillimetersInFoot;
                duct.Height = 400 / MillimetersInFoot;
                duct.get_Parameter(BuiltInParameter.RBS_PRESSURE_DROP).Set(50 * 0.3048);
                duct.get_Parameter(BuiltInParameter.RBS_DUCT_FLOW_PARAM).Set(1.0);
                selection.Add(duct.Id);
            }

            GenericAHUData stored = new GenericAHUData();
            stored.UnitName = "AHU 01";
            stored.Length = 4000;
            StringWriter xml = new StringWriter();
            new XmlSerializer(typeof(GenericAHUData)).Serialize(xml, stored);
            // The symbol takes id 8 and the instance id 9, so the selection holds ids 3, 5, 7 and
            // 9 in that order.
            FamilyInstance unit = doc.AddElement(new FamilyInstance(doc.AddElement(new FamilySymbol())));
            unit.AddParameter(GAHUUtility.GenericAHUDataParameter).Set(xml.ToString());
            selection.Add(unit.Id);

            UIDocument uiDoc = new UIDocument(doc);
            uiDoc.Selection.SetElementIds(selection);
            string message = "";
            Result result = new GenericAHUCommand().Execute(new ExternalCommandData(new UIApplication(uiDoc)), ref message, new ElementSet());
            Console.WriteLine("The command returned " + result + ".");
        }
    }
}
