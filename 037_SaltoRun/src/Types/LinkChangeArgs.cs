using System;

namespace Salto.Run.Types
{
    public class LinkChangeArgs : EventArgs
    {
        /// <summary>
        /// Come true if communication was established. Come false if communication was lost
        /// </summary>
        private bool _isLink;
        /// <summary>
        /// True means the link was established and false means it was lost.
        /// </summary>
        public bool IsLink
        {
            get { return _isLink; }
        }

        public LinkChangeArgs(bool isLink)
        {
            _isLink = isLink;
        }
    }
}
