/*
 * Wraps a PC/SC return code as an exception, keeping a Win32Exception built from the code so its
 * system text is available.
 */
using System;


namespace QuadeDor.WinApi
{
    internal class CExceptionHandler : System.Exception
    {
        internal System.ComponentModel.Win32Exception Win32Ex { get; private set; } 

        /// <summary>
        /// Hides Exception.Message. Only the code-only constructor sets it, from Win32Ex's text;
        /// the other two constructors put their formatted text in the base message.
        /// </summary>
        public new string Message { get; private set; }


        public CExceptionHandler(string message, int errorCode)
            :
            base(string.Format("0x{0}, {1}", errorCode.ToString("X"), message))
        {
            this.Win32Ex = new System.ComponentModel.Win32Exception(errorCode);
        }


        public CExceptionHandler(int errorCode)
        {
            this.Win32Ex = new System.ComponentModel.Win32Exception(errorCode);
            
            this.Message = this.Win32Ex.Message;
        }

        public CExceptionHandler(string message, string errorDescr)
            :
            base(string.Format("{0}, {1}", errorDescr, message))
        { }
    }
}
