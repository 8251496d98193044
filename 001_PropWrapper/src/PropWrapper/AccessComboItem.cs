/*
 * Pairs an AccessModes value with the text shown for it; neither changes after construction.
 */
using QuadeDor.StorageObjects;

namespace PropWrapper {
    class AccessComboItem {
        private string _visibleName;
        internal AccessModes Mode { get; private set; }
        internal AccessComboItem(AccessModes mode, string visibleName) {
            this.Mode = mode;
            this._visibleName = visibleName;
        }
        /// <summary>
        /// List controls that call ToString show this label rather than the type name.
        /// </summary>
        public override string ToString() { return _visibleName; }
    }
}
