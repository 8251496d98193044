namespace QuadeDor.WebAPI
{
    /// <summary>
    /// AccessGroupDetails class
    /// </summary>
    public class AccessGroupDetails : Details
    {
        /// <summary>
        /// Token and name come from Details; GetParams copies only those two.
        /// </summary>
        public int ModificationStatus { get; set; }
        /// <value><c>true</c> if [temporary].</value>
        public bool Temporary { get; set; }
        /// <value><c>true</c> if [used].</value>
        public bool Used { get; set; }
    }
}
