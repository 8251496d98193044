using System;
using System.Runtime.InteropServices;

namespace BS2Net
{
    /// <summary>
    /// Connection, log, device query, scan and biometric calls of a connection. Lists the SDK returns are copied into
    /// managed objects and released; every call returns the SDK's code.
    /// </summary>
    public unsafe partial class BS2NetConnection
    {
        /// <summary>
        /// Connects to the device at address:port; on Success DeviceId is the device's id. Registers the shared
        /// device event listener first, so DeviceConnected / DeviceDiconnected report this and every connection.
        /// </summary>
        public BS2NetError ConnectDeviceViaIP(string address, ushort port)
        {
            // The listener is registered before connecting, so the callbacks are in place when
            // this connection comes up. Each connect sets the same four delegates on the shared
            // context again.
            BS2.BS2_SetDeviceEventListener(m_context, m_deviceFound, m_deviceAccepted, m_deviceConnected, m_deviceDisconnected);
            // The address is copied into an unmanaged ANSI string for the native call, and the
            // finally block frees it on every path, including when the call throws.
            IntPtr buff = Marshal.StringToHGlobalAnsi(address);
            try
            {
                uint id;
                int ret = BS2.BS2_ConnectDeviceViaIP(m_context, (sbyte*)buff, port, &id);
                // m_deviceId changes only on Success; after a failed connect it keeps its earlier
                // value, which the other instance methods go on using.
                if (ret == (int)BS2NetError.Success)
                    m_deviceId = id;
                return (BS2NetError)ret;
            }
            finally
            {
                Marshal.FreeHGlobal(buff);
            }
        }

        /// <summary>Raises LogReceived for each event the device logs from now on.</summary>
        public BS2NetError StartMonitoringLog()
        {
            return (BS2NetError)BS2.BS2_StartMonitoringLog(m_context, m_deviceId, m_logReceived);
        }

        /// <summary>Raises LogReceivedEx (with the measured temperature) for each event the device logs from now on.</summary>
        public BS2NetError StartMonitoringLogEx()
        {
            return (BS2NetError)BS2.BS2_StartMonitoringLogEx(m_context, m_deviceId, m_logReceivedEx);
        }

        /// <summary>Reads up to amount (0: all) logged events after the event with id eventId.</summary>
        public BS2NetError GetLogSmallBlobEx(BS2NetEventMask eventMask, uint eventId, uint amount, out BS2NetList<BS2NetEventSmallBlobEx> logs)
        {
            // items and count start at null and 0, so a failed call that writes nothing gives
            // toList an empty list and nothing to release.
            BS2EventSmallBlobEx* items = null;
            uint count = 0;
            // The (ushort) cast keeps only the low 16 bits of eventMask.
            int ret = BS2.BS2_GetLogSmallBlobEx(m_context, m_deviceId, (ushort)eventMask, eventId, amount, &items, &count);
            return toList(ret, items, count, out logs, p => { var e = new BS2NetEventSmallBlobEx(); BS2NetEventSmallBlobEx.FromBS2EventSmallBlobEx((BS2EventSmallBlobEx*)p, e); return e; });
        }

        public BS2NetError GetAllDoorStatus(out BS2NetList<BS2NetDoorStatus> status)
        {
            BS2DoorStatus* items = null;
            uint count = 0;
            int ret = BS2.BS2_GetAllDoorStatus(m_context, m_deviceId, &items, &count);
            return toList(ret, items, count, out status, p => { var s = new BS2NetDoorStatus(); BS2NetDoorStatus.FromBS2NetDoorStatus((BS2DoorStatus*)p, s); return s; });
        }

        public BS2NetError GetDeviceInfoEx(out BS2NetSimpleDeviceInfo deviceInfo, out BS2NetSimpleDeviceInfoEx deviceInfoEx)
        {
            // Both outputs are built from the structs even when ret is not Success, and in that
            // case they hold whatever the SDK left there, or the zeroed default. Check the
            // returned code before using them.
            BS2SimpleDeviceInfo info = default(BS2SimpleDeviceInfo);
            BS2SimpleDeviceInfoEx infoEx = default(BS2SimpleDeviceInfoEx);
            int ret = BS2.BS2_GetDeviceInfoEx(m_context, m_deviceId, &info, &infoEx);
            deviceInfo = new BS2NetSimpleDeviceInfo();
            deviceInfoEx = new BS2NetSimpleDeviceInfoEx();
            BS2NetSimpleDeviceInfo.FromBS2SimpleDeviceInfo(&info, deviceInfo);
            BS2NetSimpleDeviceInfoEx.FromBS2SimpleDeviceInfoEx(&infoEx, deviceInfoEx);
            return (BS2NetError)ret;
        }

        /// <summary>Ids of the Wiegand readers attached to the device.</summary>
        public BS2NetError GetWiegandDevices(out BS2NetList<uint> deviceIds)
        {
            uint* items = null;
            uint count = 0;
            int ret = BS2.BS2_GetWiegandDevices(m_context, m_deviceId, &items, &count);
            // Each entry is a bare uint id, so the conversion reads the element directly instead
            // of building an object.
            return toList(ret, items, count, out deviceIds, p => *(uint*)p);
        }

        public BS2NetError GetSlaveDevice(out BS2NetList<BS2NetRs485SlaveDevice> slaves)
        {
            BS2Rs485SlaveDevice* items = null;
            uint count = 0;
            int ret = BS2.BS2_GetSlaveDevice(m_context, m_deviceId, &items, &count);
            return toList(ret, items, count, out slaves, p => { var s = new BS2NetRs485SlaveDevice(); BS2NetRs485SlaveDevice.FromBS2Rs485SlaveDevice((BS2Rs485SlaveDevice*)p, s); return s; });
        }

        public BS2NetError GetAllDoor(out BS2NetList<BS2NetDoor> doors)
        {
            BS2Door* items = null;
            uint count = 0;
            int ret = BS2.BS2_GetAllDoor(m_context, m_deviceId, &items, &count);
            return toList(ret, items, count, out doors, p => { var d = new BS2NetDoor(); BS2NetDoor.FromBS2Door((BS2Door*)p, d); return d; });
        }

        /// <summary>
        /// Copies count elements into a new list and then releases the SDK's array. Each convert
        /// call gets items + i, which advances by sizeof(TNative) bytes, so for count 3 and a
        /// 16-byte struct it reads offsets 0, 16 and 32. The list is built whatever ret is and is
        /// empty when count is 0.
        /// </summary>
        private static BS2NetError toList<TNative, T>(int ret, TNative* items, uint count, out BS2NetList<T> list, Func<IntPtr, T> convert) where TNative : unmanaged
        {
            list = new BS2NetList<T>();
            for (uint i = 0; i < count; i++)
                list.Add(convert((IntPtr)(items + i)));
            // The release comes after the loop because every convert call reads from this
            // SDK-owned memory.
            if (items != null)
                BS2.BS2_ReleaseObject(items);
            return (BS2NetError)ret;
        }

        /// <summary>Waits for a card on the reader deviceId (this device or one of its readers or slaves).</summary>
        public BS2NetError ScanCard(uint deviceId, BS2NetCard card)
        {
            // card is filled only on Success; on failure it is left as the caller passed it.
            BS2Card raw = default(BS2Card);
            int ret = BS2.BS2_ScanCard(m_context, deviceId, &raw);
            if (ret == (int)BS2NetError.Success)
                BS2NetCard.FromBS2Card(&raw, card);
            return (BS2NetError)ret;
        }

        /// <summary>Scans a finger into template slot templateIndex of fingerprint; the other slot is kept.</summary>
        public BS2NetError ScanFingerprint(uint templateIndex, uint quality, BS2NetFingerprint fingerprint, out uint imageQuality)
        {
            BS2Fingerprint raw = default(BS2Fingerprint);
            uint q = 0;
            // The existing fingerprint is copied into raw first, so the template slot not being
            // scanned survives the round trip back into fingerprint.
            BS2NetFingerprint.ToBS2Fingerprint(fingerprint, &raw);
            int ret = BS2.BS2_ScanFingerprintEx(m_context, m_deviceId, &raw, templateIndex, quality, 0, &q);
            // imageQuality is set whatever ret is, and it stays 0 when the SDK writes nothing.
            imageQuality = q;
            if (ret == (int)BS2NetError.Success)
                BS2NetFingerprint.FromBS2Fingerprint(&raw, fingerprint);
            return (BS2NetError)ret;
        }

        /// <summary>The 8-bit image (width x height bytes) of the last scanned finger.</summary>
        public BS2NetError GetLastFingerprintImage(out BS2NetValueArray<byte> imageData, out uint width, out uint height)
        {
            byte* image = null;
            uint w = 0, h = 0;
            int ret = BS2.BS2_GetLastFingerprintImage(m_context, m_deviceId, &image, &w, &h);
            // The size is width times height one-byte pixels, so a 300 x 400 image gives 120000
            // bytes. With no image the array is empty and nothing is released.
            imageData = new BS2NetValueArray<byte>(image == null ? 0 : (int)(w * h));
            if (image != null)
            {
                BS2NetUtils.Copy(image, imageData);
                BS2.BS2_ReleaseObject(image);
            }
            width = w;
            height = h;
            return (BS2NetError)ret;
        }

        /// <summary>Success when the finger on the sensor matches fingerprint, FingerprintNotMatched when not.</summary>
        public BS2NetError VerifyFingerprint(BS2NetFingerprint fingerprint)
        {
            BS2Fingerprint raw = default(BS2Fingerprint);
            BS2NetFingerprint.ToBS2Fingerprint(fingerprint, &raw);
            return (BS2NetError)BS2.BS2_VerifyFingerprint(m_context, m_deviceId, &raw);
        }

        public BS2NetError ScanFace(BS2NetFace face, BS2NetFaceEnrollThreshold threshold)
        {
            BS2Face raw = default(BS2Face);
            int ret = BS2.BS2_ScanFace(m_context, m_deviceId, &raw, (byte)threshold);
            if (ret == (int)BS2NetError.Success)
                BS2NetFace.FromBS2Face(&raw, face);
            return (BS2NetError)ret;
        }

        public BS2NetError ScanFaceEx(BS2NetFaceEx face, BS2NetFaceEnrollThreshold threshold)
        {
            BS2FaceEx raw = default(BS2FaceEx);
            int ret = BS2.BS2_ScanFaceEx(m_context, m_deviceId, &raw, (byte)threshold);
            if (ret == (int)BS2NetError.Success)
                BS2NetFaceEx.FromBS2FaceEx(&raw, face);
            return (BS2NetError)ret;
        }

        /// <summary>Has the device turn a photo (JPEG) into the warped face image its templates are made from.</summary>
        public BS2NetError GetNormalizedImageFaceEx(BS2NetValueArray<byte> imageData, out BS2NetValueArray<byte> normalizedImageData)
        {
            // Both unmanaged buffers come from BS2.AllocMemory and are returned through
            // BS2.FreeMemory only after the result has been copied out. The output buffer is a
            // fixed 40960 bytes.
            byte* image = (byte*)BS2.AllocMemory((uint)imageData.Count);
            byte* normalized = (byte*)BS2.AllocMemory(40960);
            uint len = 0;
            BS2NetUtils.Copy(imageData, image);
            int ret = BS2.BS2_GetNormalizedImageFaceEx(m_context, m_deviceId, image, (uint)imageData.Count, normalized, &len);
            // The copy is capped at the buffer size: a reported len of 50000 yields 40960 bytes,
            // while a len of 12000 yields 12000. len stays 0 if the SDK sets nothing, which gives
            // an empty array.
            normalizedImageData = new BS2NetValueArray<byte>((int)Math.Min(len, 40960u));
            BS2NetUtils.Copy(normalized, normalizedImageData);
            BS2.FreeMemory(image);
            BS2.FreeMemory(normalized);
            return (BS2NetError)ret;
        }

        public BS2NetError ExtractTemplateFaceEx(BS2NetValueArray<byte> imageData, byte isWarped, out BS2NetTemplateEx templateEx)
        {
            byte* image = (byte*)BS2.AllocMemory((uint)imageData.Count);
            BS2TemplateEx raw = default(BS2TemplateEx);
            BS2NetUtils.Copy(imageData, image);
            int ret = BS2.BS2_ExtractTemplateFaceEx(m_context, m_deviceId, image, (uint)imageData.Count, isWarped, &raw);
            // templateEx is converted from raw even on failure, when it holds whatever the SDK
            // left in the zeroed struct; image is freed after the call either way.
            templateEx = new BS2NetTemplateEx();
            BS2NetTemplateEx.FromBS2TemplateEx(&raw, templateEx);
            BS2.FreeMemory(image);
            return (BS2NetError)ret;
        }

        /// <summary>Enrols users with extended faces; as EnrolUserEx, each user's arrays are allocated for the call.</summary>
        public BS2NetError EnrolUserFaceEx(BS2NetList<BS2NetUserFaceExBlob> userBlob, bool overwrite = true)
        {
            // A null list throws before any unmanaged memory is allocated.
            if (userBlob == null)
            {
                throw new System.ArgumentNullException("userBlob");
            }

            // One native blob is allocated per user, and each gets its own photo and four object
            // arrays sized count times element size (for example, 2 cards take 2 *
            // sizeof(BS2CSNCard) bytes) before ToBS2UserFaceExBlob fills them.
            BS2UserFaceExBlob* blobs = (BS2UserFaceExBlob*)BS2.AllocMemory((uint)(userBlob.Count * sizeof(BS2UserFaceExBlob)));
            for (int i = 0; i < userBlob.Count; ++i)
            {
                blobs[i].photo = (BS2UserPhoto*)BS2.AllocMemory((uint)sizeof(BS2UserPhoto));
                blobs[i].cardObjs = (IntPtr)BS2.AllocMemory((uint)(userBlob[i].CardObjs.Count * sizeof(BS2CSNCard)));
                blobs[i].fingerObjs = (IntPtr)BS2.AllocMemory((uint)(userBlob[i].FingerObjs.Count * sizeof(BS2Fingerprint)));
                blobs[i].faceObjs = (IntPtr)BS2.AllocMemory((uint)(userBlob[i].FaceObjs.Count * sizeof(BS2Face)));
                blobs[i].faceExObjs = (IntPtr)BS2.AllocMemory((uint)(userBlob[i].FaceExObjs.Count * sizeof(BS2FaceEx)));
                BS2NetUserFaceExBlob.ToBS2UserFaceExBlob(userBlob[i], &blobs[i]);
            }

            // overwrite is passed to the SDK as 1 or 0.
            int ret = BS2.BS2_EnrolUserFaceEx(m_context, m_deviceId, blobs, (uint)userBlob.Count, (byte)(overwrite ? 1 : 0));

            // The per-user arrays and then the blob array are freed after the call, whatever it
            // returned, in reverse order of allocation. They must outlive the call because the
            // blobs point into them.
            for (int i = 0; i < userBlob.Count; ++i)
            {
                BS2.FreeMemory(blobs[i].photo);
                BS2.FreeMemory(blobs[i].cardObjs.ToPointer());
                BS2.FreeMemory(blobs[i].fingerObjs.ToPointer());
                BS2.FreeMemory(blobs[i].faceObjs.ToPointer());
                BS2.FreeMemory(blobs[i].faceExObjs.ToPointer());
            }
            BS2.FreeMemory(blobs);
            return (BS2NetError)ret;
        }

        public BS2NetError RemoveAllUser()
        {
            return (BS2NetError)BS2.BS2_RemoveAllUser(m_context, m_deviceId);
        }

        public BS2NetError GetAuthConfig(out BS2NetAuthConfig config)
        {
            BS2AuthConfig raw = default(BS2AuthConfig);
            int ret = BS2.BS2_GetAuthConfig(m_context, m_deviceId, &raw);
            // As in GetDeviceInfoEx, config is built from raw even when ret is not Success.
            config = new BS2NetAuthConfig();
            BS2NetAuthConfig.FromBS2AuthConfig(&raw, config);
            return (BS2NetError)ret;
        }

        public BS2NetError SetAuthConfig(BS2NetAuthConfig config)
        {
            BS2AuthConfig raw = default(BS2AuthConfig);
            // The managed config is copied into a zeroed struct, so any field ToBS2AuthConfig does
            // not write goes to the device as 0.
            BS2NetAuthConfig.ToBS2AuthConfig(config, &raw);
            return (BS2NetError)BS2.BS2_SetAuthConfig(m_context, m_deviceId, &raw);
        }

        /// <summary>Fills pin with the 32-byte code the devices keep for the PIN pinCode.</summary>
        public static BS2NetError MakePinCode(string pinCode, BS2NetValueArray<byte> pin)
        {
            // The PIN text goes to the SDK as ANSI, and the resulting code lands in a
            // PIN_HASH_SIZE stack buffer that needs no freeing.
            IntPtr text = Marshal.StringToHGlobalAnsi(pinCode);
            byte* code = stackalloc byte[PIN_HASH_SIZE];
            int ret = BS2.BS2_MakePinCode(m_context, (sbyte*)text, code);
            Marshal.FreeHGlobal(text);
            // pin receives at most min(PIN_HASH_SIZE, pin.Count) bytes, so a shorter array gets a
            // truncated code and a longer one keeps its remaining bytes. On failure pin is left
            // untouched.
            if (ret == (int)BS2NetError.Success)
                for (int i = 0; i < PIN_HASH_SIZE && i < pin.Count; i++)
                    pin[i] = code[i];
            return (BS2NetError)ret;
        }

        /// <summary>Makes the card credential a device reads from the QR code qrText.</summary>
        public static BS2NetError WriteQRCode(string qrText, out BS2NetCSNCard card)
        {
            IntPtr text = Marshal.StringToHGlobalAnsi(qrText);
            BS2CSNCard raw = default(BS2CSNCard);
            // This call uses neither m_context nor m_deviceId, which lets the method be static;
            // card is built from raw even when ret is not Success.
            int ret = BS2.BS2_WriteQRCode((sbyte*)text, &raw);
            Marshal.FreeHGlobal(text);
            card = new BS2NetCSNCard();
            BS2NetCSNCard.FromBS2CSNCard(&raw, card);
            return (BS2NetError)ret;
        }
    }
}
