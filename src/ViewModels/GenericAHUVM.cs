/*
 * Runs the dialog for editing one generic air handling unit, with a live 3D preview of it.
 * GenericAHUVM wraps a GenericAHUData object and exposes its fields as bindable properties. It
 * builds one GenericAHUConnectionVM per air connection (outdoor, supply, extract, exhaust) over
 * that same data object. Each connection view model's UpdateEvent, and most unit-level setters,
 * call UpdateGeometryModel, which replaces the AHUModel preview. Commands close the window, export
 * the data through an Excel template, or pick an existing unit in the Revit model and swap its
 * data in. The file also holds a boolean-inverting binding converter, a delegate-based ICommand
 * and two parameterless delegate types.
 */
using MCREV_Features1_UI;
using BelviLixFeatures1Utility;
using BelviLix.Plugins.Features1.UI.Views;
using Qdraw;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.IO;
using Autodesk.Revit.DB;

namespace BelviLix.Plugins.Features1.UI.ViewModels
{
    /// <summary>
    /// Every property reads and writes through m_genericAHUData, so that object holds all edits
    /// made in the dialog. When EditExistAHUBtn_Click replaces it, the connection view models must
    /// be rebuilt and every bound property re-notified.
    /// </summary>
    class GenericAHUVM : CBaseViewModel
    {
        /// <summary>
        /// The dialog window owned by this view model. The commands set its DialogResult and close
        /// it, and the edit command hides it and shows it again.
        /// </summary>
        Window m_myWnd = null;
        Autodesk.Revit.UI.UIDocument m_uiDoc;
        private GenericAHUData m_genericAHUData;
        /// <summary>
        /// Path of the Excel template. It is checked with File.Exists only when an export is
        /// requested, not in the constructor.
        /// </summary>
        private string m_excelTemplate;

        /// <summary>
        /// 0 to 3 select the outdoor, supply, extract and exhaust tabs.
        /// UpdateCurrentTabIndexByCheckBox sets 4 when no connection is checked.
        /// </summary>
        private int m_tabIndex = 0;
        private GenericAHUConnectionVM m_OutdoorAirVM;
        private GenericAHUConnectionVM m_SupplyAirVM;
        private GenericAHUConnectionVM m_ExtractAirVM;
        private GenericAHUConnectionVM m_ExhaustAirVM;

        public RelayCommand m_OnOkCommand;
        public RelayCommand m_OnCancelCommand;
        public RelayCommand m_ExportToExcelCommand;
        public RelayCommand m_EditExistAHUCommand;

        /// <summary>
        /// Current preview model. It stays null only until the constructor's first
        /// UpdateGeometryModel call, and that null is how the first build is recognised.
        /// </summary>
        private CGeometryModel m_AHUModelGeo;

        /// <summary>
        /// The order of calls matters. The connection view models must exist before
        /// UpdateGeometryModel and before any size or tab setter, because those setters call into
        /// all four of them.
        /// </summary>
        public GenericAHUVM(GenericAHUData genericAHUData, string excelTemplate, Autodesk.Revit.UI.UIDocument uiDoc,Window myWnd)
        {
            m_myWnd = myWnd;
            m_uiDoc = uiDoc;
            m_genericAHUData = genericAHUData;
            m_excelTemplate = excelTemplate;

            initCommandData();
            InitSystemConnectionData();
            UpdateGeometryModel();
        }

        /// <summary>
        /// Returns the live data object, not a copy, so callers see every edit made in the dialog,
        /// including data swapped in by the edit command.
        /// </summary>
        public GenericAHUData GetGenericAHUData()
        {
            return m_genericAHUData;
        }

        /// <summary>
        /// Each connection view model receives its own connection object plus the whole shared data
        /// object. The edit command calls this again after replacing m_genericAHUData, because the
        /// old view models still point at the old data's connection objects. The new instances are
        /// then announced through the OutdoorAirVM…ExhaustAirVM notifications.
        /// </summary>
        void InitSystemConnectionData()
        {
            m_OutdoorAirVM = new GenericAHUConnectionVM(m_genericAHUData.OutdoorAirConnection, m_genericAHUData, m_uiDoc, m_myWnd);
            // Any change a connection view model reports through UpdateEvent rebuilds the whole
            // preview model.
            m_OutdoorAirVM.UpdateEvent += new UpdateEventHandler(UpdateGeometryModel);
            m_SupplyAirVM = new GenericAHUConnectionVM(m_genericAHUData.SupplyAirConnection, m_genericAHUData, m_uiDoc, m_myWnd);
            m_SupplyAirVM.UpdateEvent += new UpdateEventHandler(UpdateGeometryModel);
            m_ExtractAirVM = new GenericAHUConnectionVM(m_genericAHUData.ExtractAirConnection, m_genericAHUData, m_uiDoc, m_myWnd);
            m_ExtractAirVM.UpdateEvent += new UpdateEventHandler(UpdateGeometryModel);
            m_ExhaustAirVM = new GenericAHUConnectionVM(m_genericAHUData.ExhaustAirConnection, m_genericAHUData, m_uiDoc, m_myWnd);
            m_ExhaustAirVM.UpdateEvent += new UpdateEventHandler(UpdateGeometryModel);
        }

        /// <summary>
        /// All four commands use the single-argument RelayCommand constructor, so CanExecute is
        /// always true. Each lambda ignores the command parameter.
        /// </summary>
        void initCommandData()
        {
            m_OnOkCommand = new RelayCommand(param => this.OKBtn_Click());
            m_OnCancelCommand = new RelayCommand(param => this.CancelBtn_Click());
            m_ExportToExcelCommand = new RelayCommand(param => this.ExportToExcelBtn_Click());
            m_EditExistAHUCommand = new RelayCommand(param => this.EditExistAHUBtn_Click());
        }

        public ICommand OnOkCommand
        {
            get
            {
                return m_OnOkCommand;
            }
        }

        public ICommand OnCancelCommand
        {
            get
            {
                return m_OnCancelCommand;
            }
        }

        public ICommand ExportToExcelCommand
        {
            get
            {
                return m_ExportToExcelCommand;
            }
        }

        public ICommand EditExistAHUCommand
        {
            get
            {
                return m_EditExistAHUCommand;
            }
        }

        /// <summary>
        /// Shows a message box and returns false on the first problem found. A null, empty or
        /// whitespace-only name is rejected before the character scan, which would otherwise call
        /// Contains on a null string.
        /// </summary>
        public bool CheckUnitName()
        {
            if (string.IsNullOrWhiteSpace(UnitName))
            {
                System.Windows.Forms.MessageBox.Show(MCREV_Features1_UIRes.UI_AHUNameEmpty, "BelviLix");
                return false;
            }

            // A name is rejected if it contains any one of these characters. For example, "AHU-01"
            // passes, while "AHU.01" fails at '.' and the message lists the whole set after the
            // resource text.
            string limitedStr = "{}[]<>~/|.:;?\"\'\\*%";
            for (int i = 0; i < limitedStr.Length; i++)
            {
                if (UnitName.Contains(limitedStr[i]))
                {
                    string msg = MCREV_Features1_UIRes.UI_AHUNameInvaid + " " + limitedStr;
                    System.Windows.Forms.MessageBox.Show(msg, "BelviLix");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The window stays open when the name check fails, so the user can correct the name. Only
        /// a valid name yields DialogResult true.
        /// </summary>
        public void OKBtn_Click()
        {
            if (!CheckUnitName()) return;

            m_myWnd.DialogResult = true;
            m_myWnd.Close();
        }
        public void CancelBtn_Click()
        {
            m_myWnd.DialogResult = false;
            m_myWnd.Close();
        }

        /// <summary>
        /// Fills the caller's dictionary with export label texts keyed by the GAHUExportLabel
        /// constants. Dictionary.Add throws on a key that is already present, so the dictionary
        /// must be empty and the constants must be distinct. The export command therefore passes a
        /// new dictionary each time. A null dictionary is ignored.
        /// </summary>
        void InitExportLableStrings(Dictionary<string, string> excelLableStrs)
        {
            if (excelLableStrs == null) return;


            excelLableStrs.Add(GAHUExportLabel.ReportTitle, MCREV_Features1_UIRes.AHUExcel_ReportTitle);
            excelLableStrs.Add(GAHUExportLabel.LabelProjectInformation, MCREV_Features1_UIRes.AHUExcel_LabelProjectInformation);
            excelLableStrs.Add(GAHUExportLabel.LabelGAHU, MCREV_Features1_UIRes.AHUExcel_LabelGAHU);
            excelLableStrs.Add(GAHUExportLabel.LabelGAHUEquiptment, MCREV_Features1_UIRes.AHUExcel_LabelGAHUEquiptment);
            excelLableStrs.Add(GAHUExportLabel.LabelGAHUPosition, MCREV_Features1_UIRes.AHUExcel_LabelGAHUPosition);
            excelLableStrs.Add(GAHUExportLabel.LabelGAHUView, MCREV_Features1_UIRes.AHUExcel_LabelGAHUView);

            excelLableStrs.Add(GAHUExportLabel.LabelProjectName, MCREV_Features1_UIRes.AHUExcel_LabelProjectName);
            excelLableStrs.Add(GAHUExportLabel.LabelClientName, MCREV_Features1_UIRes.AHUExcel_LabelClientName);
            excelLableStrs.Add(GAHUExportLabel.LabelProjectAddress, MCREV_Features1_UIRes.AHUExcel_LabelProjectAddress);
            excelLableStrs.Add(GAHUExportLabel.LabelDate, MCREV_Features1_UIRes.AHUExcel_LabelDate);
            excelLableStrs.Add(GAHUExportLabel.LabelProjectNumber, MCREV_Features1_UIRes.AHUExcel_LabelProjectNumber);
            excelLableStrs.Add(GAHUExportLabel.LabelAuthor, MCREV_Features1_UIRes.AHUExcel_LabelAuthor);

            excelLableStrs.Add(GAHUExportLabel.LabelAHUName, MCREV_Features1_UIRes.AHUExcel_LabelAHUName);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUWidth, MCREV_Features1_UIRes.AHUExcel_LabelAHUWidth);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUDepth, MCREV_Features1_UIRes.AHUExcel_LabelAHUDepth);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUHeight, MCREV_Features1_UIRes.AHUExcel_LabelAHUHeight);

            excelLableStrs.Add(GAHUExportLabel.LabelOutdoorAir, MCREV_Features1_UIRes.AHUExcel_LabelOutdoorAir);
            excelLableStrs.Add(GAHUExportLabel.LabelSupplyAir, MCREV_Features1_UIRes.AHUExcel_LabelSupplyAir);
            excelLableStrs.Add(GAHUExportLabel.LabelExtractAir, MCREV_Features1_UIRes.AHUExcel_LabelExtractAir);
            excelLableStrs.Add(GAHUExportLabel.LabelExhaustAir, MCREV_Features1_UIRes.AHUExcel_LabelExhaustAir);

            excelLableStrs.Add(GAHUExportLabel.LabelConnectionSize, MCREV_Features1_UIRes.AHUExcel_LabelConnectionSize);
            excelLableStrs.Add(GAHUExportLabel.LabelConnectionPressureDrop, MCREV_Features1_UIRes.AHUExcel_LabelConnectionPressureDrop);
            excelLableStrs.Add(GAHUExportLabel.LabelConnectionFlow, MCREV_Features1_UIRes.AHUExcel_LabelConnectionFlow);
            // The flow unit label follows the unit's setting: m3h gives "m3/h", and every other
            // value gives "L/s".
            if (m_genericAHUData.FlowUnit == FlowUnitEnum.m3h) excelLableStrs.Add(GAHUExportLabel.LabelConnectionFlowUnit, "m3/h");
            else excelLableStrs.Add(GAHUExportLabel.LabelConnectionFlowUnit, "L/s");

            excelLableStrs.Add(GAHUExportLabel.LabelZoneheater, MCREV_Features1_UIRes.AHUExcel_LabelZoneheater);
            excelLableStrs.Add(GAHUExportLabel.LabelFiltersection, MCREV_Features1_UIRes.AHUExcel_LabelFiltersection);

            excelLableStrs.Add(GAHUExportLabel.LabelSilenser, MCREV_Features1_UIRes.AHUExcel_LabelSilenser);
            excelLableStrs.Add(GAHUExportLabel.LabelDamper, MCREV_Features1_UIRes.AHUExcel_LabelDamper);
            excelLableStrs.Add(GAHUExportLabel.LabelOther, MCREV_Features1_UIRes.AHUExcel_LabelOther);

            excelLableStrs.Add(GAHUExportLabel.LabelCommonHeatexchanger, MCREV_Features1_UIRes.AHUExcel_LabelCommonHeatexchanger);
            excelLableStrs.Add(GAHUExportLabel.LabelCommonHeater, MCREV_Features1_UIRes.AHUExcel_LabelCommonHeater);
            excelLableStrs.Add(GAHUExportLabel.LabelCommonCooling, MCREV_Features1_UIRes.AHUExcel_LabelCommonCooling);
            excelLableStrs.Add(GAHUExportLabel.LabelCommonInspection, MCREV_Features1_UIRes.AHUExcel_LabelCommonInspection);
            excelLableStrs.Add(GAHUExportLabel.LabelCommonControlsystem, MCREV_Features1_UIRes.AHUExcel_LabelCommonControlsystem);
            excelLableStrs.Add(GAHUExportLabel.LabelCommonOther, MCREV_Features1_UIRes.AHUExcel_LabelCommonOther);

            excelLableStrs.Add(GAHUExportLabel.LabelAHUSide, MCREV_Features1_UIRes.AHUExcel_LabelAHUSide);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUPlace, MCREV_Features1_UIRes.AHUExcel_LabelAHUPlace);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUSideLeft, MCREV_Features1_UIRes.AHUExcel_LabelAHUSideLeft);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUSideRight, MCREV_Features1_UIRes.AHUExcel_LabelAHUSideRight);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUSideFront, MCREV_Features1_UIRes.AHUExcel_LabelAHUSideFront);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUSideBack, MCREV_Features1_UIRes.AHUExcel_LabelAHUSideBack);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUSideTop, MCREV_Features1_UIRes.AHUExcel_LabelAHUSideTop);
            excelLableStrs.Add(GAHUExportLabel.LabelAHUSideBottom, MCREV_Features1_UIRes.AHUExcel_LabelAHUSideBottom);
        }

        /// <summary>
        /// The template is checked before the save dialog appears, so the user is never asked for a
        /// path that can't be used. A cancelled dialog returns with nothing written.
        /// </summary>
        public void ExportToExcelBtn_Click()
        {

            if (!File.Exists(m_excelTemplate))
            {
                System.Windows.Forms.MessageBox.Show(MCREV_Features1_UIRes.UI_CannotFindExcelTemplate, "BelviLix");
                return;
            }

            System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
            fileDialog.Filter = "Excel file|*.xlsx";
            // The save dialog suggests the unit name as the file name.
            fileDialog.FileName = UnitName;
            fileDialog.FilterIndex = 1;
            fileDialog.RestoreDirectory = true;
            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string filePath = fileDialog.FileName;

            if (filePath == null)
            {
                return;
            }

            // A fresh dictionary per export, so the Add calls in InitExportLableStrings never meet
            // an existing key.
            Dictionary<string, string> excelLableStrs = new Dictionary<string, string>();
            InitExportLableStrings(excelLableStrs);

            GAHUExport gahuExport = new GAHUExport(m_uiDoc, m_genericAHUData, excelLableStrs);
            // ExportExcel's boolean result chooses what follows. On success, the containing folder
            // opens in Explorer. On failure, only a message is shown.
            if (gahuExport.ExportExcel(m_excelTemplate, filePath))
            {
                // The folder is the text before the last backslash. For "D:\Out\AHU1.xlsx" this
                // gives "D:\Out".
                string fileFolder = filePath.Substring(0, filePath.LastIndexOf("\\"));
                System.Diagnostics.Process.Start("explorer.exe", fileFolder);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(MCREV_Features1_UIRes.UI_GAHUExcelExportFailed, "BelviLix");
            }
        }

        /// <summary>
        /// The window is hidden while the user picks an element in the Revit model, then shown
        /// again modally at the end. This happens whether the pick succeeds, is rejected as not
        /// unique, finds no unit data, or returns null.
        /// </summary>
        public void EditExistAHUBtn_Click()
        {
            m_myWnd.Hide();

            FamilyInstance gAHU = GAHUUtility.PickSingleGAHU(m_uiDoc, MCREV_Features1_UIRes.UI_PickGAHU);
            if (gAHU != null)
            {

                // Only a unit that passes IsUniqueFamilyInstance is loaded. Otherwise a warning is
                // shown and the current data stays.
                if (GAHUUtility.IsUniqueFamilyInstance(gAHU))
                {
                    GenericAHUData myGenericAHUData = GAHUUtility.GetGenericAHUData(gAHU);
                    if (myGenericAHUData == null)
                    {
                        System.Windows.Forms.MessageBox.Show(MCREV_Features1_UIRes.UI_NoGAHUWarning, "BelviLix");
                    }
                    else
                    {
                        // The picked unit's data replaces the current data object outright. Edits
                        // made in the dialog before the pick are not carried into it.
                        m_genericAHUData = myGenericAHUData;
                        InitSystemConnectionData();

                        // Every bound property reads through m_genericAHUData, so each one is
                        // re-announced to make the bindings re-read from the new object.
                        OnPropertyChanged("UnitName");
                        OnPropertyChanged("Description");

                        OnPropertyChanged("Length");
                        OnPropertyChanged("Width");
                        OnPropertyChanged("Height");
                        OnPropertyChanged("Length");
                        OnPropertyChanged("OutdoorAirVM");
                        OnPropertyChanged("SupplyAirVM");
                        OnPropertyChanged("ExtractAirVM");
                        OnPropertyChanged("ExhaustAirVM");

                        OnPropertyChanged("IfOutdoorAir");
                        OnPropertyChanged("IfSupplyAir");
                        OnPropertyChanged("IfExtractAir");
                        OnPropertyChanged("IfExhaustAir");

                        OnPropertyChanged("IfOutdoorAirEnable");
                        OnPropertyChanged("IfSupplyAirEnable");
                        OnPropertyChanged("IfExtractAirEnable");
                        OnPropertyChanged("IfExhaustAirEnable");

                        OnPropertyChanged("IfHeatExchangerCommon");
                        OnPropertyChanged("HeatExchangerCommon");
                        OnPropertyChanged("IfHeaterCommon");
                        OnPropertyChanged("HeaterCommon");
                        OnPropertyChanged("IfCoolingCommon");
                        OnPropertyChanged("CoolingCommon");
                        OnPropertyChanged("IfInspectionCommon");
                        OnPropertyChanged("InspectionCommon");
                        OnPropertyChanged("IfControlSystemCommon");
                        OnPropertyChanged("ControlSystemCommon");
                        OnPropertyChanged("OtherCommon");


                        // Passing SupplyAir selects tab 1 when the loaded unit has supply air
                        // checked. Otherwise the first checked connection is selected, or tab 4 if
                        // none is checked.
                        UpdateCurrentTabIndexByCheckBox(AHUSystemEnum.SupplyAir);
                        // Neither the new connection view models nor the tab update rebuild the
                        // preview, so it is rebuilt here from the loaded data.
                        UpdateGeometryModel();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(MCREV_Features1_UIRes.UI_NotUniqueGAHU, "BelviLix");
                }
            }

            m_myWnd.ShowDialog();
        }

        #region Unit

        /// <summary>
        /// Read by CheckUnitName and used as the default export file name.
        /// </summary>
        public string UnitName
        {
            get
            {
                return m_genericAHUData.UnitName;
            }
            set
            {
                m_genericAHUData.UnitName = value;
                OnPropertyChanged("UnitName");
            }
        }

        public string Description
        {
            get
            {
                return m_genericAHUData.Description;
            }
            set
            {
                m_genericAHUData.Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// The connection view models share m_genericAHUData, so the new length is stored before
        /// UpdateGenericAHUSideEnable runs on each of them, and those refreshes read the updated
        /// size. The preview is rebuilt before that.
        /// </summary>
        public int Length
        {
            get
            {
                return m_genericAHUData.Length;
            }
            set
            {
                m_genericAHUData.Length = value;
                OnPropertyChanged("Length");
                UpdateGeometryModel();

                m_OutdoorAirVM.UpdateGenericAHUSideEnable();
                m_SupplyAirVM.UpdateGenericAHUSideEnable();
                m_ExtractAirVM.UpdateGenericAHUSideEnable();
                m_ExhaustAirVM.UpdateGenericAHUSideEnable();
            }
        }

        /// <summary>
        /// Same sequence as Length: store, notify, rebuild the preview, then refresh all four
        /// connection view models.
        /// </summary>
        public int Width
        {
            get
            {
                return m_genericAHUData.Width;
            }
            set
            {
                m_genericAHUData.Width = value;
                OnPropertyChanged("Width");
                UpdateGeometryModel();
                m_OutdoorAirVM.UpdateGenericAHUSideEnable();
                m_SupplyAirVM.UpdateGenericAHUSideEnable();
                m_ExtractAirVM.UpdateGenericAHUSideEnable();
                m_ExhaustAirVM.UpdateGenericAHUSideEnable();
            }
        }

        /// <summary>
        /// Same sequence as Length and Width, for the height.
        /// </summary>
        public int Height
        {
            get
            {
                return m_genericAHUData.Height;
            }
            set
            {
                m_genericAHUData.Height = value;
                OnPropertyChanged("Height");
                UpdateGeometryModel();
                m_OutdoorAirVM.UpdateGenericAHUSideEnable();
                m_SupplyAirVM.UpdateGenericAHUSideEnable();
                m_ExtractAirVM.UpdateGenericAHUSideEnable();
                m_ExhaustAirVM.UpdateGenericAHUSideEnable();
            }
        }

        #endregion

        #region AHUSystem

        /// <summary>
        /// Setting a new instance only notifies the UI. It does not attach UpdateEvent the way
        /// InitSystemConnectionData does.
        /// </summary>
        public GenericAHUConnectionVM OutdoorAirVM
        {
            get
            {
                return m_OutdoorAirVM;
            }
            set
            {
                m_OutdoorAirVM = value;
                OnPropertyChanged("OutdoorAirVM");
            }
        }

        public GenericAHUConnectionVM SupplyAirVM
        {
            get
            {
                return m_SupplyAirVM;
            }
            set
            {
                m_SupplyAirVM = value;
                OnPropertyChanged("SupplyAirVM");
            }
        }

        public GenericAHUConnectionVM ExtractAirVM
        {
            get
            {
                return m_ExtractAirVM;
            }
            set
            {
                m_ExtractAirVM = value;
                OnPropertyChanged("ExtractAirVM");
            }
        }

        public GenericAHUConnectionVM ExhaustAirVM
        {
            get
            {
                return m_ExhaustAirVM;
            }
            set
            {
                m_ExhaustAirVM = value;
                OnPropertyChanged("ExhaustAirVM");
            }
        }

        /// <summary>
        /// Checking or unchecking the connection also moves the selected tab, then rebuilds the
        /// preview with the connection included or left out.
        /// </summary>
        public bool IfOutdoorAir
        {
            get
            {
                return m_genericAHUData.IfOutdoorAir;
            }
            set
            {
                m_genericAHUData.IfOutdoorAir = value;
                OnPropertyChanged("IfOutdoorAir");
                UpdateCurrentTabIndexByCheckBox(AHUSystemEnum.OutdoorAir);
                UpdateGeometryModel();
            }

        }

        /// <summary>
        /// The value comes from the connection's IfCanModified. The setter stores nothing; it only
        /// raises the notification, so the binding re-reads the getter.
        /// </summary>
        public bool IfOutdoorAirEnable
        {
            get
            {
                return m_genericAHUData.OutdoorAirConnection.IfCanModified;
            }
            set
            {
                OnPropertyChanged("IfOutdoorAirEnable");
            }

        }

        /// <summary>
        /// Same pattern as IfOutdoorAir, for supply air, with tab 1 preferred when it is checked.
        /// </summary>
        public bool IfSupplyAir
        {
            get
            {
                return m_genericAHUData.IfSupplyAir;
            }
            set
            {
                m_genericAHUData.IfSupplyAir = value;
                OnPropertyChanged("IfSupplyAir");
                UpdateCurrentTabIndexByCheckBox(AHUSystemEnum.SupplyAir);
                UpdateGeometryModel();
            }

        }

        /// <summary>
        /// Reads the supply connection's IfCanModified. The setter only re-notifies.
        /// </summary>
        public bool IfSupplyAirEnable
        {
            get
            {
                return m_genericAHUData.SupplyAirConnection.IfCanModified;
            }
            set
            {
                OnPropertyChanged("IfSupplyAirEnable");
            }

        }


        /// <summary>
        /// Same pattern as IfOutdoorAir, for extract air, with tab 2 preferred when it is checked.
        /// </summary>
        public bool IfExtractAir
        {
            get
            {
                return m_genericAHUData.IfExtractAir;
            }
            set
            {
                m_genericAHUData.IfExtractAir = value;
                OnPropertyChanged("IfExtractAir");
                UpdateCurrentTabIndexByCheckBox(AHUSystemEnum.ExtractAir);
                UpdateGeometryModel();
            }

        }

        /// <summary>
        /// Reads the extract connection's IfCanModified. The setter only re-notifies.
        /// </summary>
        public bool IfExtractAirEnable
        {
            get
            {
                return m_genericAHUData.ExtractAirConnection.IfCanModified;
            }
            set
            {
                OnPropertyChanged("IfExtractAirEnable");
            }

        }

        /// <summary>
        /// Same pattern as IfOutdoorAir, for exhaust air, with tab 3 preferred when it is checked.
        /// </summary>
        public bool IfExhaustAir
        {
            get
            {
                return m_genericAHUData.IfExhaustAir;
            }
            set
            {
                m_genericAHUData.IfExhaustAir = value;
                OnPropertyChanged("IfExhaustAir");
                UpdateCurrentTabIndexByCheckBox(AHUSystemEnum.ExhaustAir);
                UpdateGeometryModel();
            }

        }

        /// <summary>
        /// Reads the exhaust connection's IfCanModified. The setter only re-notifies.
        /// </summary>
        public bool IfExhaustAirEnable
        {
            get
            {
                return m_genericAHUData.ExhaustAirConnection.IfCanModified;
            }
            set
            {
                OnPropertyChanged("IfExhaustAirEnable");
            }

        }

        /// <summary>
        /// Selecting a tab copies the unit's flow unit into that tab's connection view model only.
        /// Index 1, for example, updates SupplyAirVM alone, and index 4 updates none. After that,
        /// all four connection view models refresh their side enables whatever the index.
        /// </summary>
        public int TabIndex
        {
            get
            {
                return m_tabIndex;
            }
            set
            {
                m_tabIndex = value;
                OnPropertyChanged("TabIndex");

                if (m_tabIndex == 0) m_OutdoorAirVM.FlowUnitType = m_genericAHUData.FlowUnit;
                if (m_tabIndex == 1) m_SupplyAirVM.FlowUnitType = m_genericAHUData.FlowUnit;
                if (m_tabIndex == 2) m_ExtractAirVM.FlowUnitType = m_genericAHUData.FlowUnit;
                if (m_tabIndex == 3) m_ExhaustAirVM.FlowUnitType = m_genericAHUData.FlowUnit;


                m_OutdoorAirVM.UpdateGenericAHUSideEnable();
                m_SupplyAirVM.UpdateGenericAHUSideEnable();
                m_ExtractAirVM.UpdateGenericAHUSideEnable();
                m_ExhaustAirVM.UpdateGenericAHUSideEnable();
            }
        }

        /// <summary>
        /// Picks a tab after a checkbox change. The changed connection wins if it is now checked.
        /// Otherwise the first checked connection in outdoor, supply, extract, exhaust order is
        /// chosen, and 4 if none is checked. Example: supply is unchecked while outdoor is off and
        /// extract is on; the SupplyAir branch fails, IfOutdoorAir is false, IfSupplyAir is false,
        /// and IfExtractAir gives tab 2.
        /// </summary>
        void UpdateCurrentTabIndexByCheckBox(AHUSystemEnum aHUSystemEnum)
        {
            if (aHUSystemEnum == AHUSystemEnum.OutdoorAir && IfOutdoorAir)
            {
                TabIndex = 0;
            }
            else if (aHUSystemEnum == AHUSystemEnum.SupplyAir && IfSupplyAir)
            {
                TabIndex = 1;
            }
            else if (aHUSystemEnum == AHUSystemEnum.ExtractAir && IfExtractAir)
            {
                TabIndex = 2;
            }
            else if (aHUSystemEnum == AHUSystemEnum.ExhaustAir && IfExhaustAir)
            {
                TabIndex = 3;
            }
            else if (IfOutdoorAir) TabIndex = 0;
            else if (IfSupplyAir) TabIndex = 1;
            else if (IfExtractAir) TabIndex = 2;
            else if (IfExhaustAir) TabIndex = 3;
            else TabIndex = 4;
        }

        /// <summary>
        /// The common-equipment properties from here to OtherCommon only forward to AHUCommonData
        /// and notify. They do not rebuild the preview.
        /// </summary>
        public bool IfHeatExchangerCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.IfHeatExchanger;
            }
            set
            {
                m_genericAHUData.AHUCommonData.IfHeatExchanger = value;
                OnPropertyChanged("IfHeatExchangerCommon");
            }
        }

        public string HeatExchangerCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.HeatExchanger;
            }
            set
            {
                m_genericAHUData.AHUCommonData.HeatExchanger = value;
                OnPropertyChanged("HeatExchangerCommon");
            }
        }

        public bool IfHeaterCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.IfHeater;
            }
            set
            {
                m_genericAHUData.AHUCommonData.IfHeater = value;
                OnPropertyChanged("IfHeaterCommon");
            }
        }

        public string HeaterCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.Heater;
            }
            set
            {
                m_genericAHUData.AHUCommonData.Heater = value;
                OnPropertyChanged("HeaterCommon");
            }
        }

        public bool IfCoolingCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.IfCooling;
            }
            set
            {
                m_genericAHUData.AHUCommonData.IfCooling = value;
                OnPropertyChanged("IfCoolingCommon");
            }
        }

        public string CoolingCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.Cooling;
            }
            set
            {
                m_genericAHUData.AHUCommonData.Cooling = value;
                OnPropertyChanged("CoolingCommon");
            }
        }

        public bool IfInspectionCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.IfInspection;
            }
            set
            {
                m_genericAHUData.AHUCommonData.IfInspection = value;
                OnPropertyChanged("IfInspectionCommon");
            }
        }

        public string InspectionCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.Inspection;
            }
            set
            {
                m_genericAHUData.AHUCommonData.Inspection = value;
                OnPropertyChanged("InspectionCommon");
            }
        }

        public bool IfControlSystemCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.IfControlSystem;
            }
            set
            {
                m_genericAHUData.AHUCommonData.IfControlSystem = value;
                OnPropertyChanged("IfControlSystemCommon");
            }
        }

        public string ControlSystemCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.ControlSystem;
            }
            set
            {
                m_genericAHUData.AHUCommonData.ControlSystem = value;
                OnPropertyChanged("ControlSystemCommon");
            }
        }

        public string OtherCommon
        {
            get
            {
                return m_genericAHUData.AHUCommonData.Other;
            }
            set
            {
                m_genericAHUData.AHUCommonData.Other = value;
                OnPropertyChanged("OtherCommon");
            }
        }

        #endregion

        #region ModelCreate

        /// <summary>
        /// Bound to the preview control. UpdateGeometryModel normally replaces this object rather
        /// than changing it in place.
        /// </summary>
        public CGeometryModel AHUModel
        {
            get
            {
                return m_AHUModelGeo;
            }
            set
            {
                m_AHUModelGeo = value;
                OnPropertyChanged("AHUModel");
            }
        }

        /// <summary>
        /// Rebuilds the preview from scratch on every call. GAHUDrawing fills a new C3dGmodel from
        /// the current data, and that model is placed in a new C3dGeometry with fixed view
        /// settings. The result is wrapped in a new CGeometryModel, which is announced as AHUModel.
        /// </summary>
        void UpdateGeometryModel()
        {
            C3dGeometry graphics = new C3dGeometry();
            C3dGmodel model = new C3dGmodel();

            GAHUDrawing gAHUDrawing = new GAHUDrawing(m_genericAHUData);
            gAHUDrawing.CreateAHUGmModel(model);

            graphics.useOriginalPictureOrigin();
            graphics.calculatePictureModel();
            graphics.enableTextVisibilityInRenderedMode(true);
            graphics.setPictureModel(model);
            graphics.setViewAngle(225.0f, 15.0f);
            graphics.setRenderBkgColor(255, 255, 255);

            // RestZoom is true only for the first model this view model builds, while
            // m_AHUModelGeo is still null. Every later rebuild sets it false.
            bool restZoom = false;
            if (m_AHUModelGeo == null) restZoom = true;

            // The previous geometry is disposed before its wrapper is replaced, so each rebuild
            // releases the graphics object it supersedes.
            if(m_AHUModelGeo != null)m_AHUModelGeo.Geometry.Dispose();
            m_AHUModelGeo = new CGeometryModel();
            m_AHUModelGeo.RestZoom = restZoom;
            m_AHUModelGeo.Is3dGeo = true;
            m_AHUModelGeo.Geometry = graphics;
            OnPropertyChanged("AHUModel");
        }


        #endregion
    }

    /// <summary>
    /// Returns the logical negation of a boolean in both directions.
    /// </summary>
    public class InvertBoolean : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert accepts a bool or nullable bool target, and any other target type throws.
            // The value itself must be a boxed bool: null or another type fails at the cast.
            if (targetType != typeof(bool) && targetType != typeof(bool?))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            return !(bool)value;
        }

        /// <summary>
        /// ConvertBack accepts only a plain bool target, not bool?, and negates the value again.
        /// Converting a value forward and back therefore gives the original value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            return !(bool)value;
        }
    }


    /// <summary>
    /// An ICommand that forwards to delegates given at construction.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;        
        /// <summary>
        /// Optional. When null, CanExecute returns true for every parameter.
        /// </summary>
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
        : this(execute, null)
        {
        }

        /// <summary>
        /// A null execute delegate is rejected at once, so Execute never has to check it.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameters)
        {
            return _canExecute == null || _canExecute(parameters);
        }

        /// <summary>
        /// Subscribing passes the handler straight to CommandManager.RequerySuggested. WPF then
        /// raises it whenever it requeries command state, instead of this class raising it itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Passes the parameter to the execute delegate unchanged. CanExecute is not consulted
        /// here, so callers that bypass WPF must check it themselves.
        /// </summary>
        public void Execute(object parameters)
        {
            _execute(parameters);
        }
    }

    public delegate void CheckEventHandler();
    /// <summary>
    /// The signature of GenericAHUConnectionVM.UpdateEvent as subscribed above. GenericAHUVM
    /// attaches UpdateGeometryModel to it for each of the four connections.
    /// </summary>
    public delegate void UpdateEventHandler();

}
