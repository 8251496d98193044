/*
 * Holds the managed form of a device authentication setup and its operator list. BS2NetOperator
 * converts one operator: a user ID string of up to 32 native characters plus a level byte.
 * BS2NetAuthConfig copies 11 schedule IDs, a set of flags, two timeout bytes and an operator
 * count, then converts all 10 operator slots through BS2NetOperator. Its loops use the literals 11
 * and 10 instead of the list Count, so those constants and the constructor capacities have to
 * change together.
 */
using System;
using System.Runtime.InteropServices;

namespace BS2Net
{
    public class BS2NetOperator
    {
        private string _userID;
        private BS2NetOperatorLevel _level;

		public BS2NetOperator()
        {
            _userID = string.Empty;
            _level = BS2NetOperatorLevel.None;
        }

        /// <summary>
        /// Overwrites both fields of an existing operator. The string conversion goes to the shared
        /// helper with a limit of 32 native characters.
        /// </summary>
        unsafe internal static void FromBS2Operator(BS2Operator* source, BS2NetOperator result)
        {
            BS2NetUtils.CharArrayToString(source->userID, 32, out result._userID);
            result._level = (BS2NetOperatorLevel)source->level;
        }

        /// <summary>
        /// Writes the user ID into the native 32-element buffer and the level as a single byte.
        /// </summary>
        unsafe internal static void ToBS2Operator(BS2NetOperator source, BS2Operator* result)
        {
            BS2NetUtils.StringToCharArray(source._userID, result->userID, 32);
            result->level = (byte)source._level;
        }

        public string UserID
        {
            get { return (_userID); }
            set { _userID = value; }
        }

        public BS2NetOperatorLevel Level
        {
            get { return (_level); }
            set { _level = value; }
        }
    }

    /// <summary>
    /// Each bool field maps to a native flag byte and each enum to a native byte. The operator list
    /// has room for 10 entries, and _numOperators is a separate count that no code here checks
    /// against it.
    /// </summary>
    public class BS2NetAuthConfig
    {
        private BS2NetValueArray<UInt32> _authSchedule;
        private bool _useGlobalAPB;
        private BS2NetGlobalApbFailActionType _globalAPBFailAction;
        private bool _useGroupMatching;
        private bool _usePrivateAuth;
        private BS2NetFaceDetectionLevel _faceDetectionLevel;
        private bool _useServerMatching;
        private bool _useFullAccess;
        private byte _matchTimeout;
		private byte _authTimeout;
		private byte _numOperators;

        private BS2NetRefArray<BS2NetOperator> _operators;

        public BS2NetAuthConfig()
        {
            // These capacities must match the literal bounds 11 and 10 in the conversion loops,
            // because a smaller list would make those loops index past its end.
            _authSchedule = new BS2NetValueArray<UInt32>(11);
            _useGlobalAPB = false;
		    _globalAPBFailAction = BS2NetGlobalApbFailActionType.None;
		    _useGroupMatching = false;
		    _usePrivateAuth = false;
		    _faceDetectionLevel = BS2NetFaceDetectionLevel.None;
		    _useServerMatching = false;
		    _useFullAccess = false;
		    _matchTimeout = 0;
		    _authTimeout = 0;
            _numOperators = 0;
            _operators = new BS2NetRefArray<BS2NetOperator>(10);
        }

        /// <summary>
        /// Reads every schedule ID and every operator slot regardless of numOperators, so a count
        /// of 3 still converts all 10 native operator records into the existing objects. Flag bytes
        /// become true for any nonzero value.
        /// </summary>
        unsafe internal static void FromBS2AuthConfig(BS2AuthConfig* source, BS2NetAuthConfig result)
        {
            for (int i = 0; i < 11; i++)
                result._authSchedule[i] = source->authSchedule[i];

            result._useGlobalAPB = source->useGlobalAPB == 0 ? false : true;
		    result._globalAPBFailAction = (BS2NetGlobalApbFailActionType)source->globalAPBFailAction;
		    result._useGroupMatching = source->useGroupMatching == 0 ? false : true;
		    result._usePrivateAuth = source->usePrivateAuth == 0 ? false : true; ;
		    result._faceDetectionLevel = (BS2NetFaceDetectionLevel)source->faceDetectionLevel;
		    result._useServerMatching = source->useServerMatching == 0 ? false : true;
		    result._useFullAccess = source->useFullAccess == 0 ? false : true;
		    result._matchTimeout = source->matchTimeout;
		    result._authTimeout = source->authTimeout;
            // The operator count is copied unchanged and does not bound the loop below.
            result._numOperators = source->numOperators;

            for (int i = 0; i < 10; i++)
                BS2NetOperator.FromBS2Operator(&source->operators[i], result._operators[i]);
        }

        /// <summary>
        /// Mirror of FromBS2AuthConfig. Flags are written as 1 or 0, and all 10 operators are
        /// written back, including slots past the count.
        /// </summary>
        unsafe internal static void ToBS2AuthConfig(BS2NetAuthConfig source, BS2AuthConfig* result)
        {
            for (int i = 0; i < 11; i++)
                result->authSchedule[i] = source._authSchedule[i];

            result->useGlobalAPB = source._useGlobalAPB ? (byte)1 : (byte)0;
		    result->globalAPBFailAction = (byte)source._globalAPBFailAction;
		    result->useGroupMatching = source._useGroupMatching ? (byte)1 : (byte)0;
		    result->usePrivateAuth = source._usePrivateAuth ? (byte)1 : (byte)0;
		    result->faceDetectionLevel = (byte)source._faceDetectionLevel;
		    result->useServerMatching = source._useServerMatching ? (byte)1 : (byte)0;
		    result->useFullAccess = source._useFullAccess ? (byte)1 : (byte)0;
		    result->matchTimeout = source._matchTimeout;
		    result->authTimeout = source._authTimeout;
            result->numOperators = source._numOperators;

            for (int i = 0; i < 10; i++)
                BS2NetOperator.ToBS2Operator(source._operators[i], &result->operators[i]);
        }

        /// <summary>
        /// AuthSchedule and Operators have no setter, so callers change the elements of the lists
        /// created in the constructor.
        /// </summary>
        public BS2NetValueArray<UInt32> AuthSchedule
        {
            get { return (_authSchedule); }
        }

        public bool UseGlobalAPB
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (_useGlobalAPB); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _useGlobalAPB = value; }
        }

        /// <summary>
        /// The fail action and the face detection level are stored as enums but travel as single
        /// native bytes.
        /// </summary>
        public BS2NetGlobalApbFailActionType GlobalAPBFailAction
        {
            get { return (_globalAPBFailAction); }
            set { _globalAPBFailAction = value; }
        }

        public bool UseGroupMatching
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (_useGroupMatching); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _useGroupMatching = value; }
        }

        public bool UsePrivateAuth
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (_usePrivateAuth); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _usePrivateAuth = value; }
        }

        public BS2NetFaceDetectionLevel FaceDetectionLevel
        {
            get { return (_faceDetectionLevel); }
            set { _faceDetectionLevel = value; }
        }

        public bool UseServerMatching
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (_useServerMatching); }
            // This setter stores its argument; FromBS2AuthConfig also sets the field from the
            // native value.
            [param: MarshalAs(UnmanagedType.U1)]
            set { _useServerMatching = value; }
        }

        public bool UseFullAccess
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (_useFullAccess); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _useFullAccess = value; }
        }

        public byte MatchTimeout
        {
            get { return (_matchTimeout); }
            set { _matchTimeout = value; }
        }

        public byte AuthTimeout
        {
            get { return (_authTimeout); }
            set { _authTimeout = value; }
        }

        public byte NumOperators
        {
            get { return (_numOperators); }
            set { _numOperators = value; }
        }

        public BS2NetRefArray<BS2NetOperator> Operators
        {
            get { return (_operators); }
        }
    }
}
