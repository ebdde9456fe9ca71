/*
 * Defines the keys that tie the Excel template to GAHUExport: a template cell whose text equals a
 * key is replaced by that key's text, and most keys also mark where values go. Each key begins
 * with '#'.
 */
namespace BelviLixFeatures1Utility
{
    /// <summary>
    /// The keys of the export's label texts. The Excel template holds a key in each cell where
    /// the export writes that label's text.
    /// </summary>
    public static class GAHUExportLabel
    {
        /// <summary>
        /// GAHUExport gives these six keys no value, so a template cell that holds one only
        /// receives its label's text.
        /// </summary>
        public const string ReportTitle = "#ReportTitle";
        public const string LabelProjectInformation = "#LabelProjectInformation";
        public const string LabelGAHU = "#LabelGAHU";
        public const string LabelGAHUEquiptment = "#LabelGAHUEquiptment";
        public const string LabelGAHUPosition = "#LabelGAHUPosition";
        public const string LabelGAHUView = "#LabelGAHUView";
        /// <summary>
        /// From here to LabelAHUHeight, each key's value goes into the cell right of its label.
        /// </summary>
        public const string LabelProjectName = "#LabelProjectName";
        public const string LabelClientName = "#LabelClientName";
        public const string LabelProjectAddress = "#LabelProjectAddress";
        public const string LabelDate = "#LabelDate";
        public const string LabelProjectNumber = "#LabelProjectNumber";
        public const string LabelAuthor = "#LabelAuthor";
        public const string LabelAHUName = "#LabelAHUName";
        public const string LabelAHUWidth = "#LabelAHUWidth";
        public const string LabelAHUDepth = "#LabelAHUDepth";
        public const string LabelAHUHeight = "#LabelAHUHeight";
        /// <summary>
        /// The system keys mark columns: a connection's values go into the column of its system's
        /// key.
        /// </summary>
        public const string LabelOutdoorAir = "#LabelOutdoorAir";
        public const string LabelSupplyAir = "#LabelSupplyAir";
        public const string LabelExtractAir = "#LabelExtractAir";
        public const string LabelExhaustAir = "#LabelExhaustAir";
        /// <summary>
        /// Connection item keys mark rows. Together with LabelAHUSide and LabelAHUPlace, they take
        /// one value per active connection.
        /// </summary>
        public const string LabelConnectionSize = "#LabelConnectionSize";
        public const string LabelConnectionPressureDrop = "#LabelConnectionPressureDrop";
        public const string LabelConnectionFlow = "#LabelConnectionFlow";
        /// <summary>
        /// Gets no value of its own; only its text is written.
        /// </summary>
        public const string LabelConnectionFlowUnit = "#LabelConnectionFlowUnit";
        public const string LabelZoneheater = "#LabelZoneheater";
        public const string LabelFiltersection = "#LabelFiltersection";
        public const string LabelSilenser = "#LabelSilenser";
        public const string LabelDamper = "#LabelDamper";
        public const string LabelOther = "#LabelOther";
        /// <summary>
        /// Common equipment keys take single values to their right, like the project keys.
        /// </summary>
        public const string LabelCommonHeatexchanger = "#LabelCommonHeatexchanger";
        public const string LabelCommonHeater = "#LabelCommonHeater";
        public const string LabelCommonCooling = "#LabelCommonCooling";
        public const string LabelCommonInspection = "#LabelCommonInspection";
        public const string LabelCommonControlsystem = "#LabelCommonControlsystem";
        public const string LabelCommonOther = "#LabelCommonOther";
        public const string LabelAHUSide = "#LabelAHUSide";
        public const string LabelAHUPlace = "#LabelAHUPlace";
        /// <summary>
        /// Side keys are not positions: the export looks up their text to name a connection's side,
        /// so each needs an entry in the label texts.
        /// </summary>
        public const string LabelAHUSideLeft = "#LabelAHUSideLeft";
        public const string LabelAHUSideRight = "#LabelAHUSideRight";
        public const string LabelAHUSideFront = "#LabelAHUSideFront";
        public const string LabelAHUSideBack = "#LabelAHUSideBack";
        public const string LabelAHUSideTop = "#LabelAHUSideTop";
        public const string LabelAHUSideBottom = "#LabelAHUSideBottom";
    }
}
