/*
 * Edits one duct connection of a generic air handling unit (supply, outdoor, extract or exhaust
 * air) by reading and writing its bound properties directly on the connection data. Flow units and
 * face sizes come from the unit data. The duct's shape and size come from the size combo lists or
 * from a duct picked in the Revit model. Each change to them recomputes which cells of the face
 * position grids can hold the duct, then raises UpdateEvent. Side faces use a grid of 3 rows by 5
 * columns and the Up and Down faces one of 5 rows by 3 columns; each face's grid is built once,
 * cached, and its checked cell is copied back into the connection's row and column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Autodesk.Revit.UI;
using System.Windows;
using BelviLixFeatures1Utility;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using System.Collections.ObjectModel;
using MCREV_Features1_UI;

namespace BelviLix.Plugins.Features1.UI.ViewModels
{
    /// <summary>
    /// Each bound property forwards to m_genericAHUConnectionData or m_genericAHUData, and its
    /// setter raises OnPropertyChanged under the property's own name.
    /// </summary>
    class GenericAHUConnectionVM: CBaseViewModel
    {
        /// <summary>
        /// Connection being edited; updateAHUSidePos writes its AHUSideRow and AHUSideColumn by
        /// reference.
        /// </summary>
        private BelviLixFeatures1Utility.GenericAHUConnectionData m_genericAHUConnectionData;
        /// <summary>
        /// Whole unit: its Length, Width and Height bound the face grids, its FlowUnit sets the
        /// displayed flow unit, and its other enabled connections mark grid cells as taken.
        /// </summary>
        private BelviLixFeatures1Utility.GenericAHUData m_genericAHUData;

        /// <summary>
        /// Raised after a change to duct size, shape, face or checked cell; each call site checks
        /// it for null first.
        /// </summary>
        public UpdateEventHandler UpdateEvent;
        private readonly RelayCommand _onCommandPickDuct;

        /// <summary>
        /// Hidden while the user picks a duct in the model, then shown again with ShowDialog.
        /// </summary>
        Window m_hostWindow = null;
        UIDocument m_uiDoc = null;
        List<double> m_RectSizeList;
        List<double> m_RoundSizeList;
        /// <summary>
        /// Grid currently shown for a Left, Right, Front or Back face: 3 rows, 5 check columns
        /// each. Stays null until such a face is used.
        /// </summary>
        ObservableCollection<AHUSidePosRow> m_AHUSidePos35Array;
        /// <summary>
        /// Grid currently shown for the Up or Down face: 5 rows, of which only the first 3 check
        /// columns are used.
        /// </summary>
        ObservableCollection<AHUSidePosRow> m_AHUSidePos53Array;
        /// <summary>
        /// Grids already built, keyed by face, so switching away from a face and back keeps that
        /// face's checked cell.
        /// </summary>
        Dictionary<BelviLixFeatures1Utility.AHUSideEnum,ObservableCollection<AHUSidePosRow>> m_allAHUSidePos35Array = new Dictionary<AHUSideEnum, ObservableCollection<AHUSidePosRow>>();
        Dictionary<BelviLixFeatures1Utility.AHUSideEnum,ObservableCollection<AHUSidePosRow>> m_allAHUSidePos53Array = new Dictionary<AHUSideEnum, ObservableCollection<AHUSidePosRow>>();

        public GenericAHUConnectionVM(BelviLixFeatures1Utility.GenericAHUConnectionData genericAHUConnectionData,BelviLixFeatures1Utility.GenericAHUData genericAHUData, UIDocument uiDoc, Window hostWindow)
        {
            m_genericAHUConnectionData = genericAHUConnectionData;
            m_genericAHUData = genericAHUData;
            m_hostWindow = hostWindow;
            m_uiDoc = uiDoc;
            _onCommandPickDuct = new RelayCommand(param => this.OnBtnPickDuct());

            // The size lists are filled first. The saved face's grid is then built from the saved
            // row and column. SwitchCurAHUSideDataGrid then finds that cached grid, writes its
            // checked cell back to the data and raises UpdateEvent.
            InitComboxSizeList();

            CreateSingleAHUSidePosArray(m_genericAHUConnectionData.AHUSide, m_genericAHUConnectionData.AHUSideRow, m_genericAHUConnectionData.AHUSideColumn);
            SwitchCurAHUSideDataGrid();
        }

        public ICommand OnCommandPickDuct
        {
            get { return _onCommandPickDuct; }
        }

        /// <summary>
        /// Refuses when the connection cannot be modified; otherwise lets the user pick a duct and
        /// copies its shape, size, pressure drop and flow into this connection.
        /// </summary>
        void OnBtnPickDuct()
        {
            if(!m_genericAHUConnectionData.IfCanModified)
            {
                System.Windows.Forms.MessageBox.Show(MCREV_Features1_UIRes.UI_CannotPickDuct, "BelviLix");
                return;
            }

            // The window is hidden so the model can be clicked; it is shown again at the end
            // whether or not the pick succeeds.
            m_hostWindow.Hide();

            bool boolIfRectangular = false;
            double doubleDiameterWidth = 0;
            double doubleHeigh = 0;
            double dPressureDrop = 0;
            double dFlow = 0;
            // Outdoor and supply air both map to SupplyAir, extract air to ReturnAir and exhaust
            // air to ExhaustAir; any other system passes UndefinedSystemType to the picker.
            DuctSystemType ductSystemType = DuctSystemType.UndefinedSystemType;
            if (m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.OutdoorAir || m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.SupplyAir)
            {
                ductSystemType = DuctSystemType.SupplyAir;
            }
            else if (m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.ExtractAir)
            {
                ductSystemType = DuctSystemType.ReturnAir;
            }
            else if (m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.ExhaustAir)
            {
                ductSystemType = DuctSystemType.ExhaustAir;
            }
            if (GAHUUtility.PickDuctForGAHU(m_uiDoc, MCREV_Features1_UIRes.UI_PickDuctForGAHU, ductSystemType, ref boolIfRectangular, ref doubleDiameterWidth, ref doubleHeigh, ref dPressureDrop, ref dFlow))
            {
                // Shape is set before the sizes, so each size setter's call to
                // UpdateGenericAHUSideEnable already uses width and height, or diameter, as the
                // new shape needs.
                IsRectangular = boolIfRectangular;
                if(boolIfRectangular)
                {
                    RectWidth = doubleDiameterWidth;
                    RectHeight = doubleHeigh;
                    
                }
                else
                {
                    RoundDiameter = doubleDiameterWidth;
                }
                // A value of magnitude 0.001 or less is treated as not reported and keeps the
                // current value; others are rounded to four decimals, so 12.34567 becomes 12.3457.
                if (Math.Abs(dPressureDrop) > 0.001) Pressuedrop = Math.Round(dPressureDrop, 4);
                if (Math.Abs(dFlow) > 0.001 )
                {
                    // The picked flow is in internal units; it is converted to the unit's flow
                    // unit here because the Flow setter converts from that unit back to internal
                    // units before storing it.
                    dFlow = GAHUUtility.FlowConvertFromInternalUnits(dFlow, m_genericAHUData.FlowUnit);
                    Flow = Math.Round(dFlow, 4);
                }

                // Both names are raised because IsRound is derived from the same flag, and the
                // IsRectangular setter only notifies its own name.
                OnPropertyChanged("IsRectangular");
                OnPropertyChanged("IsRound");
            }

            m_hostWindow.ShowDialog();
        }

        /// <summary>
        /// The getter mirrors the data's IfCanModified; the setter ignores its value and only
        /// raises the change notification.
        /// </summary>
        public bool IfCanModifed
        {
            get
            {
                return m_genericAHUConnectionData.IfCanModified;
            }
            set
            {
                OnPropertyChanged("IfCanModifed");
            }
        }

        #region RectWitdth and RectHeight and RoundDiameter

        /// <summary>
        /// Fills the rectangular and round size choices from the sizes defined in the Revit
        /// document.
        /// </summary>
        void InitComboxSizeList()
        {
            //collection for duct rect/round fillter
            m_RectSizeList = BelviLixFeatures1Utility.RevitCommon.GetAllRectDuctSizes(m_uiDoc.Document);
            m_RoundSizeList = BelviLixFeatures1Utility.RevitCommon.GetAllRoundDuctSizes(m_uiDoc.Document);

            if (m_genericAHUConnectionData.IsRectangular)
            {
                // The stored size is added when the document's list lacks it (exact double
                // equality), so the combo can show the current value. Sorting keeps the list
                // ascending after the append.
                if (!m_RectSizeList.Contains(m_genericAHUConnectionData.Width))
                    m_RectSizeList.Add(m_genericAHUConnectionData.Width);
                if (!m_RectSizeList.Contains(m_genericAHUConnectionData.Height))
                    m_RectSizeList.Add(m_genericAHUConnectionData.Height);

                m_RectSizeList.Sort();
            }
            else
            {
                if (!m_RoundSizeList.Contains(m_genericAHUConnectionData.Diameter))
                    m_RoundSizeList.Add(m_genericAHUConnectionData.Diameter);

                m_RoundSizeList.Sort();
            }

        }

        public List<double> RectSizeList
        {
            get { return m_RectSizeList; }
        }

        public List<double> RoundSizeList
        {
            get { return m_RoundSizeList; }
        }

        /// <summary>
        /// The size and shape setters share one pattern: store into the data, notify, recompute
        /// enabled cells on every cached grid, then raise UpdateEvent.
        /// </summary>
        public double RectWidth
        {
            get
            {
                return m_genericAHUConnectionData.Width;
            }
            set
            {
                m_genericAHUConnectionData.Width = value;
                OnPropertyChanged("RectWidth");

                UpdateGenericAHUSideEnable();

                if (UpdateEvent != null)
                    UpdateEvent();
            }
        }

        public double RectHeight
        {
            get
            {
                return m_genericAHUConnectionData.Height;
            }
            set
            {
                m_genericAHUConnectionData.Height = value;
                OnPropertyChanged("RectHeight");

                UpdateGenericAHUSideEnable();

                if (UpdateEvent != null)
                    UpdateEvent();
            }
        }

        public double RoundDiameter
        {
            get
            {
                return m_genericAHUConnectionData.Diameter;
            }
            set
            {
                m_genericAHUConnectionData.Diameter = value;
                OnPropertyChanged("RoundDiameter");

                UpdateGenericAHUSideEnable();

                if (UpdateEvent != null)
                    UpdateEvent();
            }
        }

        public bool IsRectangular
        {
            get
            {
                return m_genericAHUConnectionData.IsRectangular;
            }
            set
            {
                m_genericAHUConnectionData.IsRectangular = value;
                OnPropertyChanged("IsRectangular");

                UpdateGenericAHUSideEnable();

                if (UpdateEvent != null)
                    UpdateEvent();
            }
        }

        /// <summary>
        /// Inverse view of the same IsRectangular flag, so setting IsRound to false makes the
        /// connection rectangular.
        /// </summary>
        public bool IsRound
        {
            get
            {
                return !m_genericAHUConnectionData.IsRectangular ;
            }
            set
            {
                m_genericAHUConnectionData.IsRectangular = !value;
                OnPropertyChanged("IsRound");

                UpdateGenericAHUSideEnable();

                if (UpdateEvent != null)
                    UpdateEvent();
            }
        }

        #endregion
        
      
        /// <summary>
        /// A face visited for the first time gets a new grid built without a saved cell, so its
        /// first enabled cell is checked. The visibility flags are re-notified because both are
        /// derived from the face.
        /// </summary>
        public AHUSideEnum AHUSide
        {
            get
            {
                return m_genericAHUConnectionData.AHUSide;
            }
            set
            {
               m_genericAHUConnectionData.AHUSide = value;
               OnPropertyChanged("AHUSide");

               SwitchCurAHUSideDataGrid();
               OnPropertyChanged("IfShowSide35");
               OnPropertyChanged("IfShowSide53");

                if (UpdateEvent != null)
                    UpdateEvent();
            }
        }

        public double Pressuedrop
        {
            get
            {
                return m_genericAHUConnectionData.Pressuedrop;
            }
            set
            {
                m_genericAHUConnectionData.Pressuedrop = value;
                OnPropertyChanged("Pressuedrop");
            }
        }

        /// <summary>
        /// Flow is stored in internal units and shown in the unit's FlowUnit, converted on every
        /// get and set. Changing FlowUnitType therefore changes the displayed number but not the
        /// stored flow.
        /// </summary>
        public double Flow
        {
            get
            {
                return GAHUUtility.FlowConvertFromInternalUnits(m_genericAHUConnectionData.Flow, m_genericAHUData.FlowUnit);
            }
            set
            {
                m_genericAHUConnectionData.Flow = GAHUUtility.FlowConvertToInternalUnits(value, m_genericAHUData.FlowUnit);
                OnPropertyChanged("Flow");
            }
        }

        /// <summary>
        /// Builds a new two-entry map on each read, pairing each flow unit choice with its label.
        /// </summary>
        public IDictionary<FlowUnitEnum, string> FlowUnitArrayValue
        {
            get
            {
                return new Dictionary<FlowUnitEnum, string>()
                {
                    { FlowUnitEnum.Ls, "L/s" },
                    { FlowUnitEnum.m3h, "m3/h"},
                };
            }
        }

        /// <summary>
        /// The flow unit belongs to the unit data, not to this connection. Flow is notified so the
        /// displayed value is reconverted from the stored internal value.
        /// </summary>
        public FlowUnitEnum FlowUnitType
        {
            get
            {
                return m_genericAHUData.FlowUnit;
            }
            set
            {
                m_genericAHUData.FlowUnit = value;
                OnPropertyChanged("FlowUnitType");
                OnPropertyChanged("Flow");
            }
        }
        public bool IfZoneHeader
        {
            get
            {
                return m_genericAHUConnectionData.IfZoneHeader;
            }
            set
            {
                m_genericAHUConnectionData.IfZoneHeader = value;
                OnPropertyChanged("IfZoneHeader");
            }
        }

        public string ZoneHeader
        {
            get
            {
                return m_genericAHUConnectionData.ZoneHeader;
            }
            set
            {
                m_genericAHUConnectionData.ZoneHeader = value;
                OnPropertyChanged("ZoneHeader");
            }
        }

        public bool IfFilterSection
        {
            get
            {
                return m_genericAHUConnectionData.IfFilterSection;
            }
            set
            {
                m_genericAHUConnectionData.IfFilterSection = value;
                OnPropertyChanged("IfFilterSection");
            }
        }

        public string FilterSection
        {
            get
            {
                return m_genericAHUConnectionData.FilterSection;
            }
            set
            {
                m_genericAHUConnectionData.FilterSection = value;
                OnPropertyChanged("FilterSection");
            }
        }

        public bool IfSilencer
        {
            get
            {
                return m_genericAHUConnectionData.IfSilencer;
            }
            set
            {
                m_genericAHUConnectionData.IfSilencer = value;
                OnPropertyChanged("IfSilencer");
            }
        }

        public string Silencer
        {
            get
            {
                return m_genericAHUConnectionData.Silencer;
            }
            set
            {
                m_genericAHUConnectionData.Silencer = value;
                OnPropertyChanged("Silencer");
            }
        }

        public bool IfDamper
        {
            get
            {
                return m_genericAHUConnectionData.IfDamper;
            }
            set
            {
                m_genericAHUConnectionData.IfDamper = value;
                OnPropertyChanged("IfDamper");
            }
        }

        public string Damper
        {
            get
            {
                return m_genericAHUConnectionData.Damper;
            }
            set
            {
                m_genericAHUConnectionData.Damper = value;
                OnPropertyChanged("Damper");
            }
        }

        public bool IfOther
        {
            get
            {
                return m_genericAHUConnectionData.IfOther;
            }
            set
            {
                m_genericAHUConnectionData.IfOther = value;
                OnPropertyChanged("IfOther");
            }
        }

        public string Other
        {
            get
            {
                return m_genericAHUConnectionData.Other;
            }
            set
            {
                m_genericAHUConnectionData.Other = value;
                OnPropertyChanged("Other");
            }
        }

        #region AHUSide position datagrid
        /// <summary>
        /// Header text chosen by the connection's air system; an unlisted system yields an empty
        /// string.
        /// </summary>
        public string EquiptmentHeader
        {
            get
            {
                if (m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.SupplyAir)
                    return MCREV_Features1_UIRes.UI_EquipmentSupplyAirHeader;
                else if(m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.OutdoorAir)
                    return MCREV_Features1_UIRes.UI_EquipmentOutdoorAirHeader;
                else if (m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.ExtractAir)
                    return MCREV_Features1_UIRes.UI_EquipmentExtractAirHeader;
                else if (m_genericAHUConnectionData.SystemEnum == AHUSystemEnum.ExhaustAir)
                    return MCREV_Features1_UIRes.UI_EquipmentExhaustAirHeader;
                else
                    return "";
            }
        }
        /// <summary>
        /// Builds and caches the grid for one face and checks one cell. The saved row and column
        /// are used when they fall inside the grid; otherwise the first enabled cell is checked,
        /// and failing that the top-left cell.
        /// </summary>
        void CreateSingleAHUSidePosArray(AHUSideEnum sideEnum, int AHUSideRow, int AHUSideColumn)
        {
            if(sideEnum == AHUSideEnum.Left || sideEnum == AHUSideEnum.Right || sideEnum == AHUSideEnum.Up || sideEnum ==AHUSideEnum.Down || sideEnum == AHUSideEnum.Front || sideEnum == AHUSideEnum.Back)
            {    
                if (sideEnum == AHUSideEnum.Left || sideEnum == AHUSideEnum.Right || sideEnum == AHUSideEnum.Front || sideEnum == AHUSideEnum.Back)
                {
                    ObservableCollection<AHUSidePosRow> AHUSidePos35Array = new ObservableCollection<AHUSidePosRow>();
                    for (int i = 0; i < 3; i++)
                    {
                        AHUSidePosRow row = new AHUSidePosRow();
                        row.CheckEvent += new CheckEventHandler(updateAHUSidePos);
                        AHUSidePos35Array.Add(row);
                    }

                    // The grid is cached before UpdateGenericAHUSideEnable runs, so its rows get
                    // the enabled flags the fallback below reads. Callers build a face only when
                    // it is not yet cached.
                    m_allAHUSidePos35Array.Add(sideEnum, AHUSidePos35Array);

                    UpdateGenericAHUSideEnable();

                    // Every cell is cleared, then the saved cell is checked whether or not it is
                    // enabled; row 1, column 3 checks IfCheckedColum4 of row 1. A row outside 0 to
                    // 2 or a column outside 0 to 4, such as the -1, -1 passed by
                    // SwitchCurAHUSideDataGrid, leaves find false.
                    bool find = false;
                    for (int g = 0; g < AHUSidePos35Array.Count; g++)
                    {
                        AHUSidePos35Array[g].IfCheckedColum1 = false;
                        AHUSidePos35Array[g].IfCheckedColum2 = false;
                        AHUSidePos35Array[g].IfCheckedColum3 = false;
                        AHUSidePos35Array[g].IfCheckedColum4 = false;
                        AHUSidePos35Array[g].IfCheckedColum5 = false;

                        if (g == AHUSideRow)
                        {
                            if (AHUSideColumn == 0) { AHUSidePos35Array[g].IfCheckedColum1 = true; find = true; }
                            else if (AHUSideColumn == 1) { AHUSidePos35Array[g].IfCheckedColum2 = true; find = true; }
                            else if (AHUSideColumn == 2) { AHUSidePos35Array[g].IfCheckedColum3 = true; find = true; }
                            else if (AHUSideColumn == 3) { AHUSidePos35Array[g].IfCheckedColum4 = true; find = true; }
                            else if (AHUSideColumn == 4) { AHUSidePos35Array[g].IfCheckedColum5 = true; find = true; }
                        }
                    }

                    // Fallback: rows are scanned top to bottom and, within a row, columns left to
                    // right. If row 0 is fully disabled and row 1's first enabled column is the
                    // second, then row 1's IfCheckedColum2 is checked and the scan stops.
                    if (!find)
                    {
                        for (int j = 0; j < AHUSidePos35Array.Count; j++)
                        {
                            if (AHUSidePos35Array[j].IfCheckedColum1Enabled)
                            {
                                AHUSidePos35Array[j].IfCheckedColum1 = true;
                                find = true;
                            }
                            else if (AHUSidePos35Array[j].IfCheckedColum2Enabled)
                            {
                                AHUSidePos35Array[j].IfCheckedColum2 = true;
                                find = true;
                            }
                            else if (AHUSidePos35Array[j].IfCheckedColum3Enabled)
                            {
                                AHUSidePos35Array[j].IfCheckedColum3 = true;
                                find = true;
                            }
                            else if (AHUSidePos35Array[j].IfCheckedColum4Enabled)
                            {
                                AHUSidePos35Array[j].IfCheckedColum4 = true;
                                find = true;
                            }
                            else if (AHUSidePos35Array[j].IfCheckedColum5Enabled)
                            {
                                AHUSidePos35Array[j].IfCheckedColum5 = true;
                                find = true;
                            }

                            if (find)
                            {
                                break;
                            }
                        }
                    }

                    // When no cell is enabled, the top-left cell is checked anyway, so the grid
                    // still has a checked cell.
                    if (!find)
                        AHUSidePos35Array[0].IfCheckedColum1 = true;

                }
            }

            // Same steps for the Up and Down faces with 5 rows; a saved column is used only when
            // it is 0 to 2, and the fallback scans only the first three columns.
            if (sideEnum == AHUSideEnum.Up || sideEnum == AHUSideEnum.Down)
            {
                ObservableCollection<AHUSidePosRow> AHUSidePos53Array = new ObservableCollection<AHUSidePosRow>();
                for (int i = 0; i < 5; i++)
                {
                    AHUSidePosRow row = new AHUSidePosRow();
                    row.CheckEvent += new CheckEventHandler(updateAHUSidePos);
                    AHUSidePos53Array.Add(row);
                }
                m_allAHUSidePos53Array.Add(sideEnum, AHUSidePos53Array);

                UpdateGenericAHUSideEnable();

                bool find = false;
                for (int g = 0; g < AHUSidePos53Array.Count; g++)
                {
                    AHUSidePos53Array[g].IfCheckedColum1 = false;
                    AHUSidePos53Array[g].IfCheckedColum2 = false;
                    AHUSidePos53Array[g].IfCheckedColum3 = false;
                    AHUSidePos53Array[g].IfCheckedColum4 = false;
                    AHUSidePos53Array[g].IfCheckedColum5 = false;

                    if (g == AHUSideRow)
                    {
                        if (AHUSideColumn == 0) { AHUSidePos53Array[g].IfCheckedColum1 = true; find = true; }
                        else if (AHUSideColumn == 1) { AHUSidePos53Array[g].IfCheckedColum2 = true; find = true; }
                        else if (AHUSideColumn == 2) { AHUSidePos53Array[g].IfCheckedColum3 = true; find = true; }
                    }
                }

                if (!find)
                {
                    for (int j = 0; j < AHUSidePos53Array.Count; j++)
                    {
                        if (AHUSidePos53Array[j].IfCheckedColum1Enabled)
                        {
                            AHUSidePos53Array[j].IfCheckedColum1 = true;
                            find = true;
                        }
                        else if (AHUSidePos53Array[j].IfCheckedColum2Enabled)
                        {
                            AHUSidePos53Array[j].IfCheckedColum2 = true;
                            find = true;
                        }
                        else if (AHUSidePos53Array[j].IfCheckedColum3Enabled)
                        {
                            AHUSidePos53Array[j].IfCheckedColum3 = true;
                            find = true;
                        }

                        if (find)
                        {
                            break;
                        }
                    }
                }

                if (!find)
                    AHUSidePos53Array[0].IfCheckedColum1 = true;
            }
        }

        /// <summary>
        /// Derived from the current face; the setter ignores its value and only re-raises the
        /// notification.
        /// </summary>
        public bool IfShowSide35
        {
            get
            {
                return m_genericAHUConnectionData.AHUSide == AHUSideEnum.Left || m_genericAHUConnectionData.AHUSide == AHUSideEnum.Right
                    || m_genericAHUConnectionData.AHUSide == AHUSideEnum.Front || m_genericAHUConnectionData.AHUSide == AHUSideEnum.Back;
            }
            set
            {
                OnPropertyChanged("IfShowSide35");
            }
        }

        public bool IfShowSide53
        {
            get
            {
                return m_genericAHUConnectionData.AHUSide == AHUSideEnum.Up || m_genericAHUConnectionData.AHUSide == AHUSideEnum.Down;
            }
            set
            {
                OnPropertyChanged("IfShowSide53");
            }
        }
       
        public ObservableCollection<AHUSidePosRow> AHUSidePos35Array
        {
            get
            {
                return m_AHUSidePos35Array;
            }
            set
            {
                m_AHUSidePos35Array = value;
                OnPropertyChanged("AHUSidePos35Array");
            }
        }

        public ObservableCollection<AHUSidePosRow> AHUSidePos53Array
        {
            get
            {
                return m_AHUSidePos53Array;
            }
            set
            {
                m_AHUSidePos53Array = value;
                OnPropertyChanged("AHUSidePos53Array");
            }
        }

        /// <summary>
        /// TryGetValue writes straight into the shown-grid field and leaves it null on a miss; the
        /// grid is then built with no saved cell and looked up again. updateAHUSidePos then stores
        /// the grid's checked cell in the connection. Only the field for the current face's kind
        /// changes.
        /// </summary>
        void SwitchCurAHUSideDataGrid()
        {
            if (IfShowSide35)
            {
                if (!m_allAHUSidePos35Array.TryGetValue(m_genericAHUConnectionData.AHUSide, out m_AHUSidePos35Array))
                {
                    CreateSingleAHUSidePosArray(m_genericAHUConnectionData.AHUSide, -1, -1);
                    if (!m_allAHUSidePos35Array.TryGetValue(m_genericAHUConnectionData.AHUSide, out m_AHUSidePos35Array))
                    { return; }
                }
                updateAHUSidePos();
                OnPropertyChanged("AHUSidePos35Array");
               
            }
            if (IfShowSide53)
            {
                if (!m_allAHUSidePos53Array.TryGetValue(m_genericAHUConnectionData.AHUSide, out m_AHUSidePos53Array))
                {
                    CreateSingleAHUSidePosArray(m_genericAHUConnectionData.AHUSide, -1, -1);
                    if (!m_allAHUSidePos53Array.TryGetValue(m_genericAHUConnectionData.AHUSide, out m_AHUSidePos53Array))
                    { return; }
                }
                updateAHUSidePos();
                OnPropertyChanged("AHUSidePos53Array");
            }
        }

        /// <summary>
        /// Sets the check state of one cell, row posX and column posY, in the visible grid; indexes
        /// outside the grid change nothing.
        /// </summary>
        void setCheckStateAHUSide(int posX,int posY,bool bCheck)
        {
            if(IfShowSide35)
            {
                for (int i = 0; i < m_AHUSidePos35Array.Count; i++)
                {
                    if (posX == i)
                    {
                        if (posY == 0)
                            m_AHUSidePos35Array[i].IfCheckedColum1 = bCheck;
                        if (posY == 1)
                            m_AHUSidePos35Array[i].IfCheckedColum2 = bCheck;
                        if (posY == 2)
                            m_AHUSidePos35Array[i].IfCheckedColum3 = bCheck;
                        if (posY == 3)
                            m_AHUSidePos35Array[i].IfCheckedColum4 = bCheck;
                        if (posY == 4)
                            m_AHUSidePos35Array[i].IfCheckedColum5 = bCheck;
                    }
                }
            }

            if (IfShowSide53)
            {
                for (int i = 0; i < m_AHUSidePos53Array.Count; i++)
                {
                    if (posX == i)
                    {
                        if (posY == 0)
                            m_AHUSidePos53Array[i].IfCheckedColum1 = bCheck;
                        if (posY == 1)
                            m_AHUSidePos53Array[i].IfCheckedColum2 = bCheck;
                        if (posY == 2)
                            m_AHUSidePos53Array[i].IfCheckedColum3 = bCheck;
                    }
                }
            }
        }

        /// <summary>
        /// The last checked cell in scan order wins, and -1, -1 results when none is checked. When
        /// neither grid exists, the ref arguments keep their values.
        /// </summary>
        void getCheckPosInAHUSide(ref int posX, ref int posY)
        {
            if (m_AHUSidePos35Array == null && m_AHUSidePos53Array == null)
                return;

            posX = -1;
            posY = -1;
            if (IfShowSide35 && m_AHUSidePos35Array != null)
            {

                for (int i = 0; i < m_AHUSidePos35Array.Count; i++)
                {
                    if (m_AHUSidePos35Array[i].IfCheckedColum1)
                    { posX = i; posY = 0; }
                    if (m_AHUSidePos35Array[i].IfCheckedColum2)
                    { posX = i; posY = 1; }
                    if (m_AHUSidePos35Array[i].IfCheckedColum3)
                    { posX = i; posY = 2;  }
                    if (m_AHUSidePos35Array[i].IfCheckedColum4)
                    { posX = i; posY = 3;  }
                    if (m_AHUSidePos35Array[i].IfCheckedColum5)
                    { posX = i; posY = 4; }
                }
            }
            if (IfShowSide53 && m_AHUSidePos53Array != null)
            {
                for (int i = 0; i < m_AHUSidePos53Array.Count; i++)
                {
                    if (m_AHUSidePos53Array[i].IfCheckedColum1)
                    { posX = i; posY = 0; }
                    if (m_AHUSidePos53Array[i].IfCheckedColum2)
                    { posX = i; posY = 1; }
                    if (m_AHUSidePos53Array[i].IfCheckedColum3)
                    { posX = i; posY = 2; }
                }
            }
        }

        /// <summary>
        /// Handler for every row's CheckEvent, and also called after a grid switch; copies the
        /// checked cell into the connection's row and column fields and raises UpdateEvent.
        /// </summary>
        public void updateAHUSidePos()
        {
            getCheckPosInAHUSide(ref m_genericAHUConnectionData.AHUSideRow, ref m_genericAHUConnectionData.AHUSideColumn);

            if (UpdateEvent != null)
                UpdateEvent();
        }

        

        /// <summary>
        /// Sets each cell's enabled flag on every cached grid. A cell is enabled when the duct,
        /// centered on it, stays within the face's bounds plus a tolerance. It must also not hold
        /// another of the unit's connections.
        /// </summary>
        public void UpdateGenericAHUSideEnable()
        {
            double width = m_genericAHUConnectionData.Width;
            double height = m_genericAHUConnectionData.Height;

            // A round duct uses its diameter for both width and height.
            if (!m_genericAHUConnectionData.IsRectangular)
            {
                width = m_genericAHUConnectionData.Diameter;
                height = m_genericAHUConnectionData.Diameter;
            }

            // Merged view of both caches. Their keys are separate faces, and the ContainsKey guard
            // keeps Add from ever meeting a duplicate key.
            Dictionary<AHUSideEnum, ObservableCollection<AHUSidePosRow>> allAHUSidePosArray = new Dictionary<AHUSideEnum, ObservableCollection<AHUSidePosRow>>();
            foreach(KeyValuePair<AHUSideEnum,ObservableCollection<AHUSidePosRow>> pair in m_allAHUSidePos35Array)
            {
                if(!allAHUSidePosArray.ContainsKey(pair.Key))
                    allAHUSidePosArray.Add(pair.Key, pair.Value);
            }
            foreach (KeyValuePair<AHUSideEnum, ObservableCollection<AHUSidePosRow>> pair in m_allAHUSidePos53Array)
            {
                if (!allAHUSidePosArray.ContainsKey(pair.Key))
                    allAHUSidePosArray.Add(pair.Key, pair.Value);
            }
            Dictionary<AHUSideEnum, List<int>> occupyPosInAHUSide = new Dictionary<AHUSideEnum, List<int>>();

            // Only connections the unit has switched on, and of a different air system from this
            // one, count as occupants; this connection's own cell is not blocked.
            List<GenericAHUConnectionData> otherGenericAHUConList = new List<GenericAHUConnectionData>();
            if(m_genericAHUData.IfExhaustAir && m_genericAHUConnectionData.SystemEnum != AHUSystemEnum.ExhaustAir)
            {
                otherGenericAHUConList.Add(m_genericAHUData.ExhaustAirConnection);
            }
            if (m_genericAHUData.IfExtractAir && m_genericAHUConnectionData.SystemEnum != AHUSystemEnum.ExtractAir)
            {
                otherGenericAHUConList.Add(m_genericAHUData.ExtractAirConnection);
            }
            if (m_genericAHUData.IfSupplyAir && m_genericAHUConnectionData.SystemEnum != AHUSystemEnum.SupplyAir)
            {
                otherGenericAHUConList.Add(m_genericAHUData.SupplyAirConnection);
            }
            if (m_genericAHUData.IfOutdoorAir && m_genericAHUConnectionData.SystemEnum != AHUSystemEnum.OutdoorAir)
            {
                otherGenericAHUConList.Add(m_genericAHUData.OutdoorAirConnection);
            }

            foreach(GenericAHUConnectionData genericAHUcon in otherGenericAHUConList)
            {
                // A connection with a negative row or column has no placed cell and blocks
                // nothing.
                if (genericAHUcon.AHUSideRow < 0 || genericAHUcon.AHUSideColumn < 0)
					continue;

                if (!occupyPosInAHUSide.ContainsKey(genericAHUcon.AHUSide))
                    occupyPosInAHUSide.Add(genericAHUcon.AHUSide, new List<int>());

                // A cell is encoded as row times 10 plus column, so row 2, column 3 gives 23;
                // codes are unique because columns run 0 to 4.
                int pos = genericAHUcon.AHUSideRow * 10 + genericAHUcon.AHUSideColumn;
                occupyPosInAHUSide[genericAHUcon.AHUSide].Add(pos);
            }

            // Tolerance added to each half face size, letting the duct edge overhang the face by
            // up to 1.0 model length unit.
            double diff = 1.0;

            // The face bounds depend on the face. Up and Down use unit Width by Length, Front and
            // Back use Width by Height, and Left and Right use Length by Height. fanWidth bounds
            // the duct's height axis and fanLength its width axis.
            double fanLength = m_genericAHUData.Width;
            double fanWidth = m_genericAHUData.Height;
            int maxRow = 3;
            int maxColumn = 5;
            foreach (KeyValuePair<AHUSideEnum, ObservableCollection<AHUSidePosRow>> pair in allAHUSidePosArray)
            {
                AHUSideEnum AHUSide = pair.Key;
                ObservableCollection<AHUSidePosRow> curAHUSidePosArray = pair.Value;

                if (AHUSide == AHUSideEnum.Up || AHUSide == AHUSideEnum.Down)
                {
                    maxRow = 5; maxColumn = 3;
                    fanLength = m_genericAHUData.Width;
                    fanWidth = m_genericAHUData.Length;
                }
                else if(AHUSide == AHUSideEnum.Front || AHUSide == AHUSideEnum.Back)
                {
                    maxRow = 3; maxColumn = 5;
                    fanLength = m_genericAHUData.Width;
                    fanWidth = m_genericAHUData.Height;
                }
                else if (AHUSide == AHUSideEnum.Left || AHUSide == AHUSideEnum.Right)
                {
                    maxRow = 3; maxColumn = 5;
                    fanLength = m_genericAHUData.Length;
                    fanWidth = m_genericAHUData.Height;
                }
                
                for (int j = 0; j < maxRow; j++)
                {
                    for (int i = 0; i < maxColumn; i++)
                    {
                        XYZ innerP = null, heightNormv = null, lengthNormv = null, AHUcenter = null;
                        // Returns the cell's point, two directions lying in the face and the
                        // unit's center, given face, row, column and unit size.
                        GAHUUtility.GetGenericAHUSidePosition(AHUSide, j, i, m_genericAHUData.Length, m_genericAHUData.Width, m_genericAHUData.Height, ref innerP, ref heightNormv, ref lengthNormv, ref AHUcenter);

                        heightNormv = heightNormv.Normalize();
                        lengthNormv = lengthNormv.Normalize();

                        // The duct's width is measured along this direction, perpendicular to both
                        // face directions, while its height is measured along heightNormv.
                        XYZ widthNormv = lengthNormv.CrossProduct(heightNormv);

                        // Each value is the signed distance from the unit center to one duct edge
                        // along one axis. With fanWidth 4, duct height 2 and the cell 1.5 above
                        // center, the edges sit at 2.5 and 0.5, under the limit 4 / 2 + 1 = 3, so
                        // this axis fits.
                        double heightTopVal = (innerP + (height / 2.0 * heightNormv) - AHUcenter).DotProduct(heightNormv);
                        double heightDownVal = (innerP + (-height / 2.0 * heightNormv) - AHUcenter).DotProduct(heightNormv);
                        double lengthStartVal = (innerP + (width / 2.0 * widthNormv) - AHUcenter).DotProduct(widthNormv);
                        double lengthEndVal = (innerP + (-width / 2.0 * widthNormv) - AHUcenter).DotProduct(widthNormv);

                        bool bValid = true;

                        if (Math.Abs(heightTopVal) > fanWidth / 2.0 + diff || Math.Abs(heightDownVal) > fanWidth / 2.0 + diff
                            || Math.Abs(lengthStartVal) > fanLength / 2.0 + diff || Math.Abs(lengthEndVal) > fanLength / 2.0 + diff)
                        {
                            bValid = false;
                        }

                        // A cell taken by another connection is disabled even when the duct fits
                        // there.
                        if (occupyPosInAHUSide.ContainsKey(AHUSide))
                        {
                            int curPos = j * 10 + i;
                            if (occupyPosInAHUSide[AHUSide].Contains(curPos))
                                bValid = false;
                        }

                        // Rows past the grid's count are skipped, and column index i maps to
                        // IfCheckedColum(i+1)Enabled.
                        if (j < curAHUSidePosArray.Count)
                        {
                            if (i == 0)
                                curAHUSidePosArray[j].IfCheckedColum1Enabled = bValid;
                            else if (i == 1)
                                curAHUSidePosArray[j].IfCheckedColum2Enabled = bValid;
                            else if (i == 2)
                                curAHUSidePosArray[j].IfCheckedColum3Enabled = bValid;
                            else if (i == 3)
                                curAHUSidePosArray[j].IfCheckedColum4Enabled = bValid;
                            else if (i == 4)
                                curAHUSidePosArray[j].IfCheckedColum5Enabled = bValid;
                        }
                    }
                }
            }
            
            // Both grids are notified so whichever one is visible refreshes its enabled cells.
            OnPropertyChanged("AHUSidePos35Array");
            OnPropertyChanged("AHUSidePos53Array");
        }

        #endregion
    }
}
