// Stand-in for Revit's API (Autodesk.Revit.UI, .UI.Selection and .Exceptions), which no registry
// serves: a plain replacement with Revit's type and member names, holding only the members this
// project calls. Not Revit: a pick takes what the caller put into the selection.
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.Exceptions
{
    /// <summary>
    /// Thrown when the user cancels a pick, as Revit does on Esc.
    /// </summary>
    public class OperationCanceledException : System.Exception
    {
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Element
    }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);

        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private readonly Document m_document;
        private ICollection<ElementId> m_elementIds = new List<ElementId>();

        internal Selection(Document document)
        {
            m_document = document;
        }

        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            m_elementIds = elementIds;
        }

        /// <summary>
        /// Returns the first selected element that the filter allows; with none, the user is taken
        /// to have cancelled the pick.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            foreach (ElementId id in m_elementIds)
            {
                Element element = m_document.GetElement(id);
                if (element != null && selectionFilter.AllowElement(element))
                    return new Reference(element);
            }
            throw new Autodesk.Revit.Exceptions.OperationCanceledException();
        }
    }
}

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        private readonly Document m_document;
        private readonly Selection.Selection m_selection;

        public UIDocument(Document document)
        {
            m_document = document;
            m_selection = new Selection.Selection(document);
        }

        public Document Document
        {
            get
            {
                return m_document;
            }
        }

        public Selection.Selection Selection
        {
            get
            {
                return m_selection;
            }
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TransactionAttribute : System.Attribute
    {
        private readonly TransactionMode m_mode;

        public TransactionAttribute(TransactionMode mode)
        {
            m_mode = mode;
        }

        public TransactionMode Mode
        {
            get
            {
                return m_mode;
            }
        }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Succeeded,
        Cancelled
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class UIApplication
    {
        private readonly UIDocument m_activeUIDocument;

        /// <summary>
        /// Stand-in only: Revit makes its application itself, with the document open in it.
        /// </summary>
        public UIApplication(UIDocument activeUIDocument)
        {
            m_activeUIDocument = activeUIDocument;
        }

        public UIDocument ActiveUIDocument
        {
            get
            {
                return m_activeUIDocument;
            }
        }
    }

    public class ExternalCommandData
    {
        private readonly UIApplication m_application;

        /// <summary>
        /// Stand-in only: Revit hands this to a command it runs.
        /// </summary>
        public ExternalCommandData(UIApplication application)
        {
            m_application = application;
        }

        public UIApplication Application
        {
            get
            {
                return m_application;
            }
        }
    }
}
