/*
 * Parameter keys set on core messages; MasterPort matches the _port key that Intrepid2 reads.
 * CellFmtString takes a cell index, e.g. 5 gives cell_5.
 */
namespace QuadeDor.run
{
    /// <summary>
    /// Стандартные имена полей класса Msg
    /// </summary>
    abstract class IntrepidParams
    {
        public const string AddressType = "_device_type";
        public const string DeviceId = "_device_id";
        public const string PhysicalAddress = "_physical_address";
        public const string DeviceName = "_device_name";
        public const string Status = "_status";
        public const string Error = "error";
        public const string MasterPort = "_port";

        // Для распознавания состояний отдельных ячеек микротреков     
        public const string CellNumber = "cell_number";
        /// <summary>
        /// Holds "A" or "B", the cable that a cell number belongs to.
        /// </summary>
        public const string Cable = "cable";

        public const string CellFmtString = "cell_{0}"; 
    }
}
