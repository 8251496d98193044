/*
 * Exception for a table name that cannot be found; the Message text is built from the stored name
 * each time it is read.
 */
using System;

namespace CSharpRunUtils.AssociationStorage
{
    internal class NotFoundException : Exception
    {
        private string _name;

        public NotFoundException(string name)
        {
            _name = name;
        }

        public override string Message
        {
            get
            {
                return String.Format("Not found table \"{0}\"", _name);
            }
        }
    }
}
