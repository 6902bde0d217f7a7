/*
 * Holds one printer's key, asset number, model, location, connection type and black-and-white
 * versus colour impression and sheet counts as a plain mutable record, where every property
 * directly reads and writes its own backing field with no validation.
 */
namespace BrareTra.RALNOTEC.IDMIntegration
{
    internal class IDMLocalPrinter
    {
        private string _printerKey;
        /// <summary>
        /// Backs the AssetNumber property; no property carries this field's own name.
        /// </summary>
        private string _printerKeyNumber;
        /// <summary>
        /// Only stored; no meaning is given to its values and none are checked.
        /// </summary>
        private int _connectionType;
        private bool _colorDevice;
        private string _manufacturerModel;
        /// <summary>
        /// Impression and sheet counts start at 0 and accept any int, negatives included, and
        /// nothing ties them to ColorDevice, so a device marked black-and-white can still hold
        /// colour counts.
        /// </summary>
        private int _impressionCountBW;
        private int _impressionCountColor;
        private int _sheetCountBW;
        private int _sheetCountColor;
        private string _location;

        public string PrinterKey
        {
            get
            {
                return _printerKey;
            }
            set
            {
                _printerKey = value;
            }
        }

        /// <summary>
        /// Reads and writes _printerKeyNumber and is kept apart from PrinterKey.
        /// </summary>
        public string AssetNumber
        {
            get
            {
                return _printerKeyNumber;
            }
            set
            {
                _printerKeyNumber = value;
            }
        }

        public int ConnectionType
        {
            get
            {
                return _connectionType;
            }
            set
            {
                _connectionType = value;
            }
        }

        public bool ColorDevice
        {
            get
            {
                return _colorDevice;
            }
            set
            {
                _colorDevice = value;
            }
        }

        public string ManufacturerModel
        {
            get
            {
                return _manufacturerModel;
            }
            set
            {
                _manufacturerModel = value;
            }
        }

        public int ImpressionCountBW
        {
            get
            {
                return _impressionCountBW;
            }
            set
            {
                _impressionCountBW = value;
            }
        }

        public int ImpressionCountColor
        {
            get
            {
                return _impressionCountColor;
            }
            set
            {
                _impressionCountColor = value;
            }
        }

        public int SheetCountBW
        {
            get
            {
                return _sheetCountBW;
            }
            set
            {
                _sheetCountBW = value;
            }
        }

        public int SheetCountColor
        {
            get
            {
                return _sheetCountColor;
            }
            set
            {
                _sheetCountColor = value;
            }
        }

        /// <summary>
        /// Like the other string properties, Location stays null until it is set.
        /// </summary>
        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }
    }
}
