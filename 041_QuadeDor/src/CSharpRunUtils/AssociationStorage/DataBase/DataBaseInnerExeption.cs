/*
 * Exception for a database failure that can record a file name; both constructors put a fixed text
 * at the start of the message.
 */
using System;

namespace CSharpRunUtils.AssociationStorage.DataBase
{
    class DataBaseInnerExeption : Exception
    {
        internal string FileName { get; private set; }

        public DataBaseInnerExeption(string fileName, Exception innerException)
            : base("Data Base Inner Exception", innerException)
        {
            FileName = fileName;
        }

        public DataBaseInnerExeption(string fileName, string message)
            : base("Data Base Inner Exception. " + message)
        {
        }
    }
}
