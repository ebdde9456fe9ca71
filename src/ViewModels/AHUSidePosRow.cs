/*
 * Holds one row of five columns as five pairs of flags, one ticked and one enabled per column. A
 * ticked setter stores the value, raises PropertyChanged for its property and then CheckEvent. An
 * enabled setter raises only PropertyChanged, so enabling or disabling a cell never starts a save.
 * Neither kind compares the new value with the old one, so setting the same value again still
 * raises both notifications.
 */
namespace BelviLix.Plugins.Features1.UI.ViewModels
{
    /// <summary>
    /// One row of a side's grid of cells: whether each column's cell is ticked and whether it can
    /// take the duct. Ticking or clearing a cell raises CheckEvent, so that the connection saves
    /// its place again.
    /// </summary>
    public class AHUSidePosRow : CBaseViewModel
    {
        /// <summary>
        /// Called with no arguments, so a handler learns only that some cell of some row changed
        /// and has to read the rows itself to find the new state.
        /// </summary>
        public event CheckEventHandler CheckEvent;

        /// <summary>
        /// All ten flags start false, so a new row has no cell ticked and none enabled until its
        /// owner sets them.
        /// </summary>
        private bool m_ifCheckedColum1;
        private bool m_ifCheckedColum2;
        private bool m_ifCheckedColum3;
        private bool m_ifCheckedColum4;
        private bool m_ifCheckedColum5;
        private bool m_ifCheckedColum1Enabled;
        private bool m_ifCheckedColum2Enabled;
        private bool m_ifCheckedColum3Enabled;
        private bool m_ifCheckedColum4Enabled;
        private bool m_ifCheckedColum5Enabled;

        public bool IfCheckedColum1
        {
            get
            {
                return m_ifCheckedColum1;
            }
            set
            {
                // The field is written before either notification, so both the binding and a
                // CheckEvent handler already read the new value.
                m_ifCheckedColum1 = value;
                OnPropertyChanged("IfCheckedColum1");
                // With no subscriber the change is only stored and shown, and nothing is saved.
                if (CheckEvent != null)
                    CheckEvent();
            }
        }

        public bool IfCheckedColum2
        {
            get
            {
                return m_ifCheckedColum2;
            }
            set
            {
                m_ifCheckedColum2 = value;
                OnPropertyChanged("IfCheckedColum2");
                if (CheckEvent != null)
                    CheckEvent();
            }
        }

        public bool IfCheckedColum3
        {
            get
            {
                return m_ifCheckedColum3;
            }
            set
            {
                m_ifCheckedColum3 = value;
                OnPropertyChanged("IfCheckedColum3");
                if (CheckEvent != null)
                    CheckEvent();
            }
        }

        public bool IfCheckedColum4
        {
            get
            {
                return m_ifCheckedColum4;
            }
            set
            {
                m_ifCheckedColum4 = value;
                OnPropertyChanged("IfCheckedColum4");
                if (CheckEvent != null)
                    CheckEvent();
            }
        }

        public bool IfCheckedColum5
        {
            get
            {
                return m_ifCheckedColum5;
            }
            set
            {
                m_ifCheckedColum5 = value;
                OnPropertyChanged("IfCheckedColum5");
                if (CheckEvent != null)
                    CheckEvent();
            }
        }

        /// <summary>
        /// Ticking is not checked against this flag, so setting IfCheckedColum1 stores the value
        /// whatever this flag holds.
        /// </summary>
        public bool IfCheckedColum1Enabled
        {
            get
            {
                return m_ifCheckedColum1Enabled;
            }
            set
            {
                m_ifCheckedColum1Enabled = value;
                OnPropertyChanged("IfCheckedColum1Enabled");
            }
        }

        public bool IfCheckedColum2Enabled
        {
            get
            {
                return m_ifCheckedColum2Enabled;
            }
            set
            {
                m_ifCheckedColum2Enabled = value;
                OnPropertyChanged("IfCheckedColum2Enabled");
            }
        }

        public bool IfCheckedColum3Enabled
        {
            get
            {
                return m_ifCheckedColum3Enabled;
            }
            set
            {
                m_ifCheckedColum3Enabled = value;
                OnPropertyChanged("IfCheckedColum3Enabled");
            }
        }

        public bool IfCheckedColum4Enabled
        {
            get
            {
                return m_ifCheckedColum4Enabled;
            }
            set
            {
                m_ifCheckedColum4Enabled = value;
                OnPropertyChanged("IfCheckedColum4Enabled");
            }
        }

        /// <summary>
        /// Each column has its own fields and properties, and nothing indexes them, so code that
        /// walks the five columns has to name each property.
        /// </summary>
        public bool IfCheckedColum5Enabled
        {
            get
            {
                return m_ifCheckedColum5Enabled;
            }
            set
            {
                m_ifCheckedColum5Enabled = value;
                OnPropertyChanged("IfCheckedColum5Enabled");
            }
        }
    }
}
