/*
 * Exception raised when a named table is created twice; it stores only the name and builds its
 * Message from it on each read.
 */
using System;

namespace CSharpRunUtils.AssociationStorage
{
    internal class AlreadyExistsException : Exception
    {
        private string _name;

        public AlreadyExistsException(string name)
        {
            _name = name;
        }

        public override string Message
        {
            get
            {
                return String.Format("Table \"{0}\" already exists.", _name);
            }
        }
    }
}
