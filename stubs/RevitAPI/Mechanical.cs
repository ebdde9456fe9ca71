// Stand-in for Revit's API (Autodesk.Revit.DB.Mechanical), which no registry serves: a plain
// replacement with Revit's type and member names, holding only the members this project calls.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType
    {
        UndefinedSystemType,
        SupplyAir,
        ReturnAir,
        ExhaustAir
    }

    public enum DuctShape
    {
        Round,
        Rectangular
    }

    public class MechanicalSystem : MEPSystem
    {
        private readonly DuctSystemType m_systemType;

        public MechanicalSystem(DuctSystemType systemType)
        {
            m_systemType = systemType;
        }

        public DuctSystemType SystemType
        {
            get
            {
                return m_systemType;
            }
        }
    }

    public class DuctType : Element
    {
        private readonly ConnectorProfileType m_shape;

        public DuctType(ConnectorProfileType shape)
        {
            m_shape = shape;
        }

        public ConnectorProfileType Shape
        {
            get
            {
                return m_shape;
            }
        }
    }

    public class Duct : MEPCurve
    {
        private readonly DuctType m_ductType;

        /// <summary>
        /// A duct has its pressure drop and flow parameters from the start, as in Revit.
        /// </summary>
        public Duct(DuctType ductType, MEPSystem system) : base(system)
        {
            m_ductType = ductType;
            AddParameter(BuiltInParameter.RBS_PRESSURE_DROP.ToString());
            AddParameter(BuiltInParameter.RBS_DUCT_FLOW_PARAM.ToString());
        }

        public DuctType DuctType
        {
            get
            {
                return m_ductType;
            }
        }
    }

    public class DuctSizes : IEnumerable<MEPSize>
    {
        private readonly List<MEPSize> m_sizes = new List<MEPSize>();

        internal void Add(MEPSize size)
        {
            m_sizes.Add(size);
        }

        public IEnumerator<MEPSize> GetEnumerator()
        {
            return m_sizes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The duct size lists of a document, one for each shape.
    /// </summary>
    public class DuctSizeSettings
    {
        private readonly Dictionary<DuctShape, DuctSizes> m_sizes = new Dictionary<DuctShape, DuctSizes>();

        public static DuctSizeSettings GetDuctSizeSettings(Document aDoc)
        {
            return aDoc.DuctSizeSettings;
        }

        public DuctSizes this[DuctShape ductShape]
        {
            get
            {
                if (!m_sizes.ContainsKey(ductShape))
                    m_sizes.Add(ductShape, new DuctSizes());
                return m_sizes[ductShape];
            }
        }

        public bool AddSize(DuctShape ductShape, MEPSize mepSize)
        {
            this[ductShape].Add(mepSize);
            return true;
        }
    }
}
