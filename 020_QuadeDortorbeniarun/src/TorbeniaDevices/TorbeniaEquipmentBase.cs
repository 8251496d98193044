/*
 * Base for equipment objects under a device. It keeps the object id recorded on the latest read
 * and a value range used to check writes. It writes properties by turning a value into a
 * BacnetValue array and sending WritePropertyRequest to the parent device's address, destination
 * and hop count. TrySetPresentValue checks a string against the range, parses it according to the
 * application tag and writes present_value at priority 1; a null string writes NULL instead.
 * WriteProperty reports failure through LastWriteFailed, which TrySetPresentValue turns into its
 * result.
 */
using System;
using System.IO.Bacnet;
using ITV.Misc;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.Properties;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal abstract class TorbeniaEquipmentBase : TorbeniaPanelChildBase
    {
        #region fields

        /// <summary>
        /// The BACnet command priority used for every present_value write.
        /// </summary>
        private const uint PRESENT_VALUE_PRIORITY = 1;

        /// <summary>
        /// The last present value read from the device; null before the first successful read and
        /// after ResetPresentValue.
        /// </summary>
        protected double? LastPresentValue;

        /// <summary>
        /// Cleared at the start of each typed write in TrySetPresentValue and set by WriteProperty
        /// when the request fails or throws.
        /// </summary>
        private bool LastWriteFailed;

        /// <summary>
        /// Set by InitPresentValueRange and used by TrySetPresentValue to check values before
        /// writing.
        /// </summary>
        protected ITorbeniaPresentValueRange PresentValueRange;

        #endregion

        #region methods abstract

        /// <summary>
        /// Called from both constructors, before the derived constructor's body runs, so an
        /// override must not depend on state that body sets.
        /// </summary>
        protected abstract void InitPresentValueRange();

        #endregion

        #region properties

        protected BacnetClient BacnetClient
        {
            get { return GetParent<TorbeniaPanel>().BacnetClient; }
        }
        protected BacnetAddress BacnetAddress
        {
            get { return GetParent<TorbeniaDevice>().BacnetAddress; }
        }

        /// <summary>
        /// Null until ReadAllProperties is first called, and WriteProperty sends nothing while it
        /// is null.
        /// </summary>
        internal BacnetObjectId? ObjectId { get; private set; }

        internal uint DeviceId
        {
            // Read as Int32 and cast to uint, so a negative value wraps: -1 becomes 4294967295.
            get { return (uint)ItvParams.GetParamAsInt32("device_id"); }
        }
        internal BacnetAddress Destination
        {
            get { return GetParent<TorbeniaDevice>().Destination; }
        }
        internal byte HopCount
        {
            get { return GetParent<TorbeniaDevice>().HopCount; }
        }

        #endregion

        protected TorbeniaEquipmentBase(string id, CreateChildDelegate creator, bool deleteOnDisable = true)
            : base(id, creator, deleteOnDisable)
        {
            InitPresentValueRange();
        }
        protected TorbeniaEquipmentBase(Msg prms) 
            : base(prms)
        {
            InitPresentValueRange();
        }

        protected bool TrySetPresentValue(string strValue = null, 
            BacnetApplicationTags applicationTags = BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED)
        {
            // A null string writes a NULL value at priority 1, which releases this priority's
            // command, then sends AUTO_MODE and returns true.
            if (strValue.IsNull())
            {
                WriteProperty("present_value", 0, BacnetApplicationTags.BACNET_APPLICATION_TAG_NULL, PRESENT_VALUE_PRIORITY);
                CoreMessageSender.Send(CoreType, CoreId, "AUTO_MODE");
                return true;
            }

            // IsValueInRange also fails for strings the range type cannot parse, so those are
            // reported as out of range as well.
            if (!PresentValueRange.IsValueInRange(strValue))
            {
                CoreMessageSender.Send(CoreType, CoreId, "OUT_OF_RANGE_VALUE",
                    string.Format(Resources.NewValueIsOutOfRange,
                        strValue, PresentValueRange.MinValue, PresentValueRange.MaxValue));
                return false;
            }

            try
            {
                // Reset here so the result reflects only this write attempt.
                LastWriteFailed = false;
                switch (applicationTags)
                {
                    case BacnetApplicationTags.BACNET_APPLICATION_TAG_REAL:
                        float newFloatValue;
                        if (!float.TryParse(strValue, out newFloatValue))
                            break;
                        WriteProperty("present_value", newFloatValue, applicationTags, PRESENT_VALUE_PRIORITY);
                        break;
                    case BacnetApplicationTags.BACNET_APPLICATION_TAG_SIGNED_INT:
                        int newIntValue;
                        if (!int.TryParse(strValue, out newIntValue))
                            break;
                        WriteProperty("present_value", newIntValue, applicationTags, PRESENT_VALUE_PRIORITY);
                        break;
                    default:
                        // Apart from REAL and SIGNED_INT, only ENUMERATED is accepted and parsed
                        // as uint; any other tag is reported as an unknown type and returns false.
                        if (applicationTags == BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED)
                        {
                            uint newEnumValue;
                            if (!uint.TryParse(strValue, out newEnumValue))
                                break;
                            WriteProperty("present_value", newEnumValue, applicationTags, PRESENT_VALUE_PRIORITY);
                            break;
                        }
                        CoreMessageSender.Send(CoreType, CoreId, "OUT_OF_RANGE_VALUE",
                            string.Format(Resources.NewValueUnknownType, strValue));
                        Log.Error("Unknown type for present value: {0}", strValue);
                        return false;
                }

                // True when the write request neither returned false nor threw.
                return !LastWriteFailed;
            }
            catch (Exception ex)
            {
                Log.Error("Exception for present value {0} convertion: {1}", strValue, ex);
                return false;
            }
        }

        /// <summary>
        /// The base version only records the id; overrides call it first so that later writes have
        /// a target.
        /// </summary>
        internal virtual void ReadAllProperties(BacnetObjectId objectId)
        {
            ObjectId = objectId;
        }

        internal void WriteProperty(string intellectParam, object newValue, BacnetApplicationTags newValueTag = BacnetApplicationTags.BACNET_APPLICATION_TAG_NULL, uint priority = 0)
        {
            if (ObjectId == null)
                return;

            if (BacnetClient == null)
            {
                OnEmptyBacnetClient();
                return;
            }

            // Maps the parameter name to the BACnet property that is written.
            var prop = BacnetHelper.GetPropertyForIntellectParam(intellectParam);
            BacnetValue[] values = null;
            try
            {
                // Arrays become one BacnetValue per element, built without newValueTag; a single
                // value gets the given tag; a null value leaves values null.
                if (newValue != null && newValue.GetType().IsArray)
                {
                    var newArray = (Array)newValue;
                    values = new BacnetValue[newArray.Length];
                    for (int i = 0; i < newArray.Length; i++)
                    {
                        values[i] = new BacnetValue(newArray.GetValue(i));
                    }
                }
                else if (newValue != null)
                {
                    values = new BacnetValue[1];
                    values[0] = new BacnetValue(newValueTag, newValue);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error. Couldn't convert property: " + ex.Message);
                return;
            }
            try
            {
                // A false return or an exception sets LastWriteFailed and writes a trace line.
                if (!BacnetClient.WritePropertyRequest(BacnetAddress, ObjectId.Value,
                    (BacnetPropertyIds)prop.propertyIdentifier, values, Destination, HopCount, priority))
                {
                    System.Diagnostics.Trace.WriteLine("Communication error. Couldn't write property");
                    LastWriteFailed = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error during write: " + ex.Message);
                LastWriteFailed = true;
            }
        }
    }
}
