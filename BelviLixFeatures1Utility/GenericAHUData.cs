/*
 * Holds a generic air handling unit as plain settable classes, stored as XML on the unit's family
 * instance and read back with XmlSerializer. GenericAHUData owns the box sizes, the flow display
 * unit, one on/off flag per connection, the four GenericAHUConnectionData objects and one
 * AHUCommonData. Drawing and export read the flags to choose which connections to show or fill,
 * then read each connection's shape, sizes, side and cell. XmlSerializer calls the parameterless
 * constructors before it sets members, so a value absent from stored XML keeps the default set
 * there.
 */
namespace BelviLixFeatures1Utility
{
    /// <summary>
    /// GetGenericAHUSidePosition gives these outward normals: Left +Y, Right -Y, Front -X, Back +X,
    /// Up +Z, Down -Z. XmlSerializer stores member names, so renaming a member breaks stored units,
    /// while reordering does not.
    /// </summary>
    public enum AHUSideEnum
    {
        Left,
        Right,
        Up,
        Down,
        Front,
        Back
    }

    /// <summary>
    /// The four air connections of a unit.
    /// </summary>
    public enum AHUSystemEnum
    {
        OutdoorAir,
        SupplyAir,
        ExtractAir,
        ExhaustAir
    }

    /// <summary>
    /// The unit in which the dialog shows flows: L/s or m3/h.
    /// </summary>
    public enum FlowUnitEnum
    {
        /// <summary>
        /// One internal flow unit, a cubic foot per second, is about 28.32 L/s or, times 3.6,
        /// 101.94 m3/h.
        /// </summary>
        Ls,
        m3h
    }

    /// <summary>
    /// A generic air handling unit: its box in mm (Length along X, Width along Y, Height along
    /// Z), its four connections and its common equipment. It is stored on a family instance as
    /// XML, so every member that makes up the unit is public and settable.
    /// </summary>
    public class GenericAHUData
    {
        private string m_unitName;
        private string m_description;
        /// <summary>
        /// Whole mm; the drawing's box runs from the origin to (length, width, height).
        /// </summary>
        private int m_length;
        private int m_width;
        private int m_height;
        /// <summary>
        /// Sets only how flows are shown and exported; connections keep Flow in the internal unit
        /// whatever this is.
        /// </summary>
        private FlowUnitEnum m_flowUnit;
        /// <summary>
        /// Each flag decides whether GAHUDrawing draws its connection and whether GAHUExport fills
        /// its column; the connection's data is kept while the flag is off.
        /// </summary>
        private bool m_ifOutdoorAir;
        private bool m_ifSupplyAir;
        private bool m_ifExtractAir;
        private bool m_ifExhaustAir;
        private GenericAHUConnectionData m_outdoorAirConnection;
        private GenericAHUConnectionData m_supplyAirConnection;
        private GenericAHUConnectionData m_extractAirConnection;
        private GenericAHUConnectionData m_exhaustAirConnection;
        /// <summary>
        /// Shared equipment; unlike the connections, it has no on/off flag.
        /// </summary>
        private AHUCommonData m_commonData;

        /// <summary>
        /// A new unit with all four connections on: outdoor and exhaust air on the front, supply
        /// and extract air on the back.
        /// </summary>
        public GenericAHUData()
        {
            // Texts start empty rather than null, so XML and the export get an empty string for
            // them.
            m_unitName = "";
            m_description = "";
            // On Front and Back the default box gives cells 1200 / 5 = 240 mm wide and 1500 / 3 =
            // 500 mm high; on Left and Right they are 3000 / 5 = 600 mm wide.
            m_length = 3000;
            m_width = 1200;
            m_height = 1500;
            m_flowUnit = FlowUnitEnum.Ls;
            // All four connections start on, so a new unit draws and exports four ducts.
            m_ifOutdoorAir = true;
            m_ifSupplyAir = true;
            m_ifExtractAir = true;
            m_ifExhaustAir = true;
            // Each unit starts with its own connection and common data objects.
            m_outdoorAirConnection = new GenericAHUConnectionData(AHUSystemEnum.OutdoorAir);
            m_supplyAirConnection = new GenericAHUConnectionData(AHUSystemEnum.SupplyAir);
            m_extractAirConnection = new GenericAHUConnectionData(AHUSystemEnum.ExtractAir);
            m_exhaustAirConnection = new GenericAHUConnectionData(AHUSystemEnum.ExhaustAir);
            m_commonData = new AHUCommonData();
        }

        public string UnitName
        {
            get
            {
                return m_unitName;
            }
            set
            {
                m_unitName = value;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        /// <summary>
        /// Along X. It is exported under the depth label, split into columns on Left and Right and
        /// into rows on Up and Down.
        /// </summary>
        public int Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        /// <summary>
        /// Along Y; split into columns on Front, Back, Up and Down.
        /// </summary>
        public int Width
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

        /// <summary>
        /// Along Z; split into rows on Left, Right, Front and Back.
        /// </summary>
        public int Height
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

        /// <summary>
        /// The export converts each connection's Flow into this unit.
        /// </summary>
        public FlowUnitEnum FlowUnit
        {
            get
            {
                return m_flowUnit;
            }
            set
            {
                m_flowUnit = value;
            }
        }

        public bool IfOutdoorAir
        {
            get
            {
                return m_ifOutdoorAir;
            }
            set
            {
                m_ifOutdoorAir = value;
            }
        }

        public bool IfSupplyAir
        {
            get
            {
                return m_ifSupplyAir;
            }
            set
            {
                m_ifSupplyAir = value;
            }
        }

        public bool IfExtractAir
        {
            get
            {
                return m_ifExtractAir;
            }
            set
            {
                m_ifExtractAir = value;
            }
        }

        public bool IfExhaustAir
        {
            get
            {
                return m_ifExhaustAir;
            }
            set
            {
                m_ifExhaustAir = value;
            }
        }

        /// <summary>
        /// Drawn and exported only while IfOutdoorAir is set.
        /// </summary>
        public GenericAHUConnectionData OutdoorAirConnection
        {
            get
            {
                return m_outdoorAirConnection;
            }
            set
            {
                m_outdoorAirConnection = value;
            }
        }

        public GenericAHUConnectionData SupplyAirConnection
        {
            get
            {
                return m_supplyAirConnection;
            }
            set
            {
                m_supplyAirConnection = value;
            }
        }

        public GenericAHUConnectionData ExtractAirConnection
        {
            get
            {
                return m_extractAirConnection;
            }
            set
            {
                m_extractAirConnection = value;
            }
        }

        public GenericAHUConnectionData ExhaustAirConnection
        {
            get
            {
                return m_exhaustAirConnection;
            }
            set
            {
                m_exhaustAirConnection = value;
            }
        }

        /// <summary>
        /// Exported as single values beside the common equipment labels.
        /// </summary>
        public AHUCommonData AHUCommonData
        {
            get
            {
                return m_commonData;
            }
            set
            {
                m_commonData = value;
            }
        }
    }

    /// <summary>
    /// The equipment that the unit's connections share.
    /// </summary>
    public class AHUCommonData
    {
        /// <summary>
        /// Each If flag pairs with the text after it, and the export writes the text only while the
        /// flag is set. m_other has no flag and is always written.
        /// </summary>
        private bool m_ifHeatExchanger;
        private string m_heatExchanger;
        private bool m_ifHeater;
        private string m_heater;
        private bool m_ifCooling;
        private string m_cooling;
        private bool m_ifInspection;
        private string m_inspection;
        private bool m_ifControlSystem;
        private string m_controlSystem;
        private string m_other;

        /// <summary>
        /// The flags start false, so a new unit exports no equipment text until a box is ticked.
        /// </summary>
        public AHUCommonData()
        {
            m_heatExchanger = "";
            m_heater = "";
            m_cooling = "";
            m_inspection = "";
            m_controlSystem = "";
            m_other = "";
        }

        public bool IfHeatExchanger
        {
            get
            {
                return m_ifHeatExchanger;
            }
            set
            {
                m_ifHeatExchanger = value;
            }
        }

        public string HeatExchanger
        {
            get
            {
                return m_heatExchanger;
            }
            set
            {
                m_heatExchanger = value;
            }
        }

        public bool IfHeater
        {
            get
            {
                return m_ifHeater;
            }
            set
            {
                m_ifHeater = value;
            }
        }

        public string Heater
        {
            get
            {
                return m_heater;
            }
            set
            {
                m_heater = value;
            }
        }

        public bool IfCooling
        {
            get
            {
                return m_ifCooling;
            }
            set
            {
                m_ifCooling = value;
            }
        }

        public string Cooling
        {
            get
            {
                return m_cooling;
            }
            set
            {
                m_cooling = value;
            }
        }

        public bool IfInspection
        {
            get
            {
                return m_ifInspection;
            }
            set
            {
                m_ifInspection = value;
            }
        }

        public string Inspection
        {
            get
            {
                return m_inspection;
            }
            set
            {
                m_inspection = value;
            }
        }

        public bool IfControlSystem
        {
            get
            {
                return m_ifControlSystem;
            }
            set
            {
                m_ifControlSystem = value;
            }
        }

        public string ControlSystem
        {
            get
            {
                return m_controlSystem;
            }
            set
            {
                m_controlSystem = value;
            }
        }

        public string Other
        {
            get
            {
                return m_other;
            }
            set
            {
                m_other = value;
            }
        }
    }

    /// <summary>
    /// One air connection: its duct (sizes in mm), its cell on a side of the unit, its pressure
    /// drop in Pa, its flow in Revit's internal unit and its equipment. Row and column are -1
    /// until the dialog places the connection.
    /// </summary>
    public class GenericAHUConnectionData
    {
        private AHUSystemEnum m_systemEnum;
        private bool m_ifCanModified;
        /// <summary>
        /// Rectangular connections use Width and Height, round ones Diameter. Drawing and export
        /// ignore the other sizes, which are kept.
        /// </summary>
        private bool m_isRectangular;
        private double m_width;
        private double m_height;
        private double m_diameter;
        /// <summary>
        /// In Pa; PickDuctForGAHU gets it by dividing Revit's internal value by 0.3048.
        /// </summary>
        private double m_pressuedrop;
        /// <summary>
        /// Revit's internal flow unit; PickDuctForGAHU copies the duct's flow parameter without
        /// converting it.
        /// </summary>
        private double m_flow;
        /// <summary>
        /// As in AHUCommonData, each text is exported only while its If flag is set.
        /// </summary>
        private bool m_ifZoneHeader;
        private string m_zoneHeader;
        private bool m_ifFilterSection;
        private string m_filterSection;
        private bool m_ifSilencer;
        private string m_silencer;
        private bool m_ifDamper;
        private string m_damper;
        private bool m_ifOther;
        private string m_other;

        // Fields, not properties: the view model passes them by ref.
        public AHUSideEnum AHUSide;
        /// <summary>
        /// Counted from 0. On Left, Right, Front and Back, rows run 0 to 2 from the top and columns
        /// 0 to 4. On Up and Down there are 5 rows along X and 3 columns along Y. The export writes
        /// both plus one.
        /// </summary>
        public int AHUSideRow;
        public int AHUSideColumn;

        public GenericAHUConnectionData()
        {
            m_zoneHeader = "";
            m_filterSection = "";
            m_silencer = "";
            m_damper = "";
            m_other = "";
            m_ifCanModified = true;
            m_isRectangular = true;
            // The default duct is rectangular, 500 by 400 mm, or 400 mm across when switched to
            // round.
            m_width = 500;
            m_height = 400;
            m_diameter = 400;
            AHUSide = AHUSideEnum.Front;
            AHUSideRow = -1;
            AHUSideColumn = -1;
        }

        /// <summary>
        /// this() runs first and sets Front, so only supply and extract air move to Back.
        /// </summary>
        public GenericAHUConnectionData(AHUSystemEnum systemEnum) : this()
        {
            m_systemEnum = systemEnum;
            if (systemEnum == AHUSystemEnum.SupplyAir || systemEnum == AHUSystemEnum.ExtractAir)
                AHUSide = AHUSideEnum.Back;
        }

        public AHUSystemEnum SystemEnum
        {
            get
            {
                return m_systemEnum;
            }
            set
            {
                m_systemEnum = value;
            }
        }

        public bool IfCanModified
        {
            get
            {
                return m_ifCanModified;
            }
            set
            {
                m_ifCanModified = value;
            }
        }

        public bool IsRectangular
        {
            get
            {
                return m_isRectangular;
            }
            set
            {
                m_isRectangular = value;
            }
        }

        /// <summary>
        /// In mm. On Front it runs along Y with Height vertical; on Up it runs along Y with Height
        /// along X.
        /// </summary>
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

        /// <summary>
        /// In mm; the drawing's cylinder takes half of it as radius, for example 200 mm for 400.
        /// </summary>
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

        /// <summary>
        /// Exported as stored, without rounding.
        /// </summary>
        public double Pressuedrop
        {
            get
            {
                return m_pressuedrop;
            }
            set
            {
                m_pressuedrop = value;
            }
        }

        /// <summary>
        /// In the internal unit, cubic feet per second; with FlowUnit m3h, the export turns 0.5
        /// into 50.97.
        /// </summary>
        public double Flow
        {
            get
            {
                return m_flow;
            }
            set
            {
                m_flow = value;
            }
        }

        public bool IfZoneHeader
        {
            get
            {
                return m_ifZoneHeader;
            }
            set
            {
                m_ifZoneHeader = value;
            }
        }

        public string ZoneHeader
        {
            get
            {
                return m_zoneHeader;
            }
            set
            {
                m_zoneHeader = value;
            }
        }

        public bool IfFilterSection
        {
            get
            {
                return m_ifFilterSection;
            }
            set
            {
                m_ifFilterSection = value;
            }
        }

        public string FilterSection
        {
            get
            {
                return m_filterSection;
            }
            set
            {
                m_filterSection = value;
            }
        }

        public bool IfSilencer
        {
            get
            {
                return m_ifSilencer;
            }
            set
            {
                m_ifSilencer = value;
            }
        }

        public string Silencer
        {
            get
            {
                return m_silencer;
            }
            set
            {
                m_silencer = value;
            }
        }

        public bool IfDamper
        {
            get
            {
                return m_ifDamper;
            }
            set
            {
                m_ifDamper = value;
            }
        }

        public string Damper
        {
            get
            {
                return m_damper;
            }
            set
            {
                m_damper = value;
            }
        }

        public bool IfOther
        {
            get
            {
                return m_ifOther;
            }
            set
            {
                m_ifOther = value;
            }
        }

        public string Other
        {
            get
            {
                return m_other;
            }
            set
            {
                m_other = value;
            }
        }
    }
}
