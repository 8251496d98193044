/*
 * Carries the inputs and results of one reader operation between a caller and DirectIM1100U. The
 * card methods read sectorNo, blockNo, keyType, keyValue, blockValue and FunctionTimeout, and they
 * write uid and blockValue back. The output-control fields combine into Ocout, which Beep sends.
 */
namespace IM1100URW
{
    public class MifareParam
    {
        private string _uid ;
        private int _sectorNo ;
        private int _blockNo;
        private byte[] _blockValue ;
        private byte[] _retblockValue;
                               
        private string _keyType = "";
        private string _keyValue = "";
        private string _status = "";
        private string _Info = "";


        private int _FunctionTimeout;

        private string _ocled;
        private string _ocbeep;
        private string _occontrol;
        private string _ocout;




        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        public int sectorNo
        {
            get { return _sectorNo; }
            set { _sectorNo = value; }
        }
        public int blockNo
        {
            get { return _blockNo; }
            set { _blockNo = value; }

        }
        public byte[] blockValue
        {
            get { return _blockValue; }
            set { _blockValue = value; }
        }
        public byte[] retblockValue
        {

            get { return _retblockValue; }
            set { _retblockValue = value; }
        }
        public string keyType
        {
            get { return _keyType; }
            set { _keyType = value; }
        }
        public string keyValue
        {
            get { return _keyValue; }
            set { _keyValue = value; }
        }
        public string status
        {
            get { return _status; }
            set { _status = value; }

        }
        public string Info
        {
            get { return _Info; }
            set { _Info = value; }
        }

        public int FunctionTimeout
        {
            get { return _FunctionTimeout; }
            set { _FunctionTimeout = value; }
        }

        /// <summary>
        /// Block buffers start at 32 bytes, the size that WriteBlock copies. FunctionTimeout starts
        /// at 20, which SerialWrite uses as milliseconds.
        /// </summary>
        public MifareParam()
        {
            _blockValue = new byte[32];
            _retblockValue = new byte[32];
            FunctionTimeout = 20;

        }

        public string Ocled
        {
            get { return _ocled; }
            set { _ocled = value; }
        }

        public string Ocbeep
        {
            get { return _ocbeep; }
            set { _ocbeep = value; }
        }

        public string Occontrol
        {
            get { return _occontrol; }
            // Ocout is computed only here, from the current Ocled or Ocbeep, so those must be set
            // first, and later changes to them don't reach Ocout. A value of "00" gives "00" plus
            // Ocled, and "01" gives "01" plus Ocbeep. Any other value v gives "02" plus v, so "5"
            // gives "025".
            set {
                _occontrol = value;
                if (_occontrol == "00") {
                    _ocout = "00" + _ocled;
                } else if (_occontrol == "01") {
                    _ocout = "01" + _ocbeep;
                } else {
                    _ocout = "02" + _occontrol;
                }
            }
        }

        public string Ocout
        {
            get { return _ocout; }
        }
        
    }
}
