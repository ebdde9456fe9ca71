using System.IO;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BelviLix.Plugins.Features1.UI.ViewModels;
using BelviLix.Plugins.Features1.UI.Views;
using BelviLixFeatures1Utility;

namespace BelviLix.Plugins.Features1.UI
{
    /// <summary>
    /// The Revit command that opens the generic air handling unit dialog over a new unit.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class GenericAHUCommand : IExternalCommand
    {
        /// <summary>
        /// The export's Excel template, which the build copies beside this assembly.
        /// </summary>
        const string ExcelTemplateName = "GenericAHUTemplate.xlsx";

        /// <summary>
        /// Succeeded when the dialog was closed with OK, which it allows only with a valid unit
        /// name; Cancelled otherwise.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string excelTemplate = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ExcelTemplateName);

            GenericAHUV window = new GenericAHUV();
            window.DataContext = new GenericAHUVM(new GenericAHUData(), excelTemplate, commandData.Application.ActiveUIDocument, window);
            if (window.ShowDialog() == true)
                return Result.Succeeded;
            return Result.Cancelled;
        }
    }
}
