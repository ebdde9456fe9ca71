// Stand-in for Revit's API (Autodesk.Revit.DB), which no registry serves: a plain replacement
// with Revit's type and member names, holding only the members this project calls. Not Revit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A point or a vector, with real vector arithmetic.
    /// </summary>
    public class XYZ
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public XYZ(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        public double X
        {
            get
            {
                return m_x;
            }
        }

        public double Y
        {
            get
            {
                return m_y;
            }
        }

        public double Z
        {
            get
            {
                return m_z;
            }
        }

        public double DotProduct(XYZ source)
        {
            return m_x * source.m_x + m_y * source.m_y + m_z * source.m_z;
        }

        public XYZ CrossProduct(XYZ source)
        {
            return new XYZ(m_y * source.m_z - m_z * source.m_y, m_z * source.m_x - m_x * source.m_z, m_x * source.m_y - m_y * source.m_x);
        }

        public XYZ Normalize()
        {
            return 1.0 / Math.Sqrt(DotProduct(this)) * this;
        }

        public static XYZ operator +(XYZ left, XYZ right)
        {
            return new XYZ(left.m_x + right.m_x, left.m_y + right.m_y, left.m_z + right.m_z);
        }

        public static XYZ operator -(XYZ left, XYZ right)
        {
            return new XYZ(left.m_x - right.m_x, left.m_y - right.m_y, left.m_z - right.m_z);
        }

        public static XYZ operator *(double value, XYZ right)
        {
            return new XYZ(value * right.m_x, value * right.m_y, value * right.m_z);
        }
    }

    /// <summary>
    /// ElementId does not override Equals or ==, so two ids with the same value compare unequal and
    /// do not match as dictionary keys. Revit's ElementId compares by value. Code that compares ids
    /// should use IntegerValue, as GetElement does.
    /// </summary>
    public class ElementId
    {
        private readonly int m_id;

        public ElementId(int id)
        {
            m_id = id;
        }

        public int IntegerValue
        {
            get
            {
                return m_id;
            }
        }
    }

    public enum BuiltInParameter
    {
        RBS_PRESSURE_DROP,
        RBS_DUCT_FLOW_PARAM
    }

    public enum ConnectorProfileType
    {
        Round,
        Rectangular
    }

    /// <summary>
    /// A value of an element, kept as text or as a number in internal units.
    /// </summary>
    public class Parameter
    {
        private object m_value;

        public string AsString()
        {
            return m_value as string;
        }

        public double AsDouble()
        {
            return m_value is double ? (double)m_value : 0.0;
        }

        /// <summary>
        /// Stores the value at once, with no transaction; Revit throws when a parameter is set
        /// outside an open transaction.
        /// </summary>
        public bool Set(string value)
        {
            m_value = value;
            return true;
        }

        public bool Set(double value)
        {
            m_value = value;
            return true;
        }
    }

    public class Element
    {
        private readonly Dictionary<string, Parameter> m_parameters = new Dictionary<string, Parameter>();
        private ElementId m_id;
        private Document m_document;

        public ElementId Id
        {
            get
            {
                return m_id;
            }
            internal set
            {
                m_id = value;
            }
        }

        public Document Document
        {
            get
            {
                return m_document;
            }
            internal set
            {
                m_document = value;
            }
        }

        /// <summary>
        /// Null when the element has no parameter of that name.
        /// </summary>
        public Parameter LookupParameter(string name)
        {
            Parameter parameter = null;
            m_parameters.TryGetValue(name, out parameter);
            return parameter;
        }

        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            return LookupParameter(parameterId.ToString());
        }

        /// <summary>
        /// Stand-in only: gives the element a parameter, which in Revit comes from its family or
        /// category. A built-in parameter is named by its BuiltInParameter name.
        /// </summary>
        public Parameter AddParameter(string name)
        {
            Parameter parameter = new Parameter();
            m_parameters[name] = parameter;
            return parameter;
        }
    }

    /// <summary>
    /// The elements that were selected when a command started.
    /// </summary>
    public class ElementSet
    {
    }

    public class FamilySymbol : Element
    {
    }

    public class FamilyInstance : Element
    {
        private readonly FamilySymbol m_symbol;

        /// <summary>
        /// Revit's FamilyInstance has no public constructor; its instances come from the document's
        /// creation methods.
        /// </summary>
        public FamilyInstance(FamilySymbol symbol)
        {
            m_symbol = symbol;
        }

        public FamilySymbol Symbol
        {
            get
            {
                return m_symbol;
            }
        }
    }

    public class Reference
    {
        private readonly ElementId m_elementId;

        public Reference(Element element)
        {
            m_elementId = element.Id;
        }

        public ElementId ElementId
        {
            get
            {
                return m_elementId;
            }
        }
    }

    /// <summary>
    /// The document's project information.
    /// </summary>
    public class ProjectInfo : Element
    {
        private string m_name;
        private string m_clientName;
        private string m_address;
        private string m_issueDate;
        private string m_number;
        private string m_author;

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string ClientName
        {
            get
            {
                return m_clientName;
            }
            set
            {
                m_clientName = value;
            }
        }

        public string Address
        {
            get
            {
                return m_address;
            }
            set
            {
                m_address = value;
            }
        }

        public string IssueDate
        {
            get
            {
                return m_issueDate;
            }
            set
            {
                m_issueDate = value;
            }
        }

        public string Number
        {
            get
            {
                return m_number;
            }
            set
            {
                m_number = value;
            }
        }

        public string Author
        {
            get
            {
                return m_author;
            }
            set
            {
                m_author = value;
            }
        }
    }

    /// <summary>
    /// A model: its elements and its duct size settings.
    /// </summary>
    public class Document
    {
        private readonly List<Element> m_elements = new List<Element>();
        private readonly DuctSizeSettings m_ductSizeSettings = new DuctSizeSettings();
        private readonly ProjectInfo m_projectInformation = new ProjectInfo();

        internal List<Element> Elements
        {
            get
            {
                return m_elements;
            }
        }

        public ProjectInfo ProjectInformation
        {
            get
            {
                return m_projectInformation;
            }
        }

        internal DuctSizeSettings DuctSizeSettings
        {
            get
            {
                return m_ductSizeSettings;
            }
        }

        /// <summary>
        /// Stand-in only: places an element in the model under the next id. Revit creates
        /// elements through its own creation methods.
        /// </summary>
        public T AddElement<T>(T element) where T : Element
        {
            element.Id = new ElementId(m_elements.Count + 1);
            element.Document = this;
            m_elements.Add(element);
            return element;
        }

        public Element GetElement(ElementId id)
        {
            return m_elements.FirstOrDefault(e => e.Id.IntegerValue == id.IntegerValue);
        }

        public Element GetElement(Reference reference)
        {
            return GetElement(reference.ElementId);
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> m_elements;

        public FilteredElementCollector(Document document)
        {
            m_elements = document.Elements;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            m_elements = m_elements.Where(type.IsInstanceOfType);
            return this;
        }

        public IEnumerator<Element> GetEnumerator()
        {
            return m_elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A size of a duct size list, in internal units (feet).
    /// </summary>
    public class MEPSize
    {
        private readonly double m_nominalDiameter;
        private readonly bool m_usedInSizeLists;

        /// <summary>
        /// Keeps only the nominal size and UsedInSizeLists and drops the inner and outer diameters
        /// and usedInSizing, whereas Revit's MEPSize keeps all five and returns them.
        /// </summary>
        public MEPSize(double nominalDiameter, double innerDiameter, double outerDiameter, bool usedInSizeLists, bool usedInSizing)
        {
            m_nominalDiameter = nominalDiameter;
            m_usedInSizeLists = usedInSizeLists;
        }

        public double NominalDiameter
        {
            get
            {
                return m_nominalDiameter;
            }
        }

        public bool UsedInSizeLists
        {
            get
            {
                return m_usedInSizeLists;
            }
        }
    }

    public class MEPSystem : Element
    {
    }

    /// <summary>
    /// A duct or pipe, sized in internal units (feet).
    /// </summary>
    public class MEPCurve : Element
    {
        private readonly MEPSystem m_system;
        private double m_width;
        private double m_height;
        private double m_diameter;

        /// <summary>
        /// Revit's MEPCurve has no public constructor.
        /// </summary>
        public MEPCurve(MEPSystem system)
        {
            m_system = system;
        }

        public MEPSystem MEPSystem
        {
            get
            {
                return m_system;
            }
        }

        public double Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }

        public double Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }

        public double Diameter
        {
            get
            {
                return m_diameter;
            }
            set
            {
                m_diameter = value;
            }
        }
    }
}
