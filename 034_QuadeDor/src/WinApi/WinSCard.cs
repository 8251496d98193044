/*
 * Wraps the Windows smart-card API in winscard.dll for the driver and reader nodes. Each internal
 * method calls one native function and turns a non-zero return code into a CExceptionHandler
 * carrying that code. The expected order is a context from ConnectPCSC, reader names from
 * GetReadersLists and a card handle from ConnectCard. TransmitData or GetAttribute then work on
 * that handle, and DisconnectReader and ReleaseContext close it. Buffers the service allocates are
 * copied into managed arrays and returned with SCardFreeMemory; send buffers are copied to HGlobal
 * memory.
 */
using System;
using System.Collections.Generic; 

using QuadeDor.APDUImpl;
using QuadeDor.Objects;
using QuadeDor.run.Properties;


namespace QuadeDor.WinApi
{
    internal static class WinSCard
    {
        #region constants
        /// <summary>
        /// Return code of a successful PC/SC call; each wrapper compares against it.
        /// </summary>
        private const int NO_ERROR = 0;

        /// <summary>
        /// Reader group names; GetReadersLists passes one as an ANSI string to filter the listing.
        /// </summary>
        private const string SCARD_ALL_READERS = "SCard$AllReaders\000";
        private const string SCARD_DEFAULT_READERS = "SCard$DefaultReaders\000";

        private const ushort SCARD_SCOPE_USER = 0;
        private const ushort SCARD_SCOPE_TERMINAL = 1;
        private const ushort SCARD_SCOPE_SYSTEM = 2;  // Most use of
        private const ushort SCARD_SCOPE_GLOBAL = 3;

        /// <summary>
        /// Protocol bit flags that ProtocolT takes its values from; ConnectCard's preferred value 3
        /// is these two ORed together.
        /// </summary>
        private const ushort SCARD_PROTOCOL_T0 = 0x0001;  // T=0 active protocol.
        private const ushort SCARD_PROTOCOL_T1 = 0x0002;  // T=1 active protocol.

        /// <summary>
        /// Names of SCARD_IO_REQUEST data exported by winscard.dll, whose addresses getAddr looks
        /// up.
        /// </summary>
        private const string PCI_T0 = "g_rgSCardT0Pci";
        private const string PCI_T1 = "g_rgSCardT1Pci";
        private const string PCI_TRAW = "g_rgSCardTrawPci";


        private const string DLL_SCARD = "winscard.dll";
        private const string DLL_KERNEL = "KERNEL32.DLL";


        /// <summary>
        /// The ANSI entry point is named explicitly so the reader list comes back as single-byte
        /// text, which GetMultiString decodes as ASCII.
        /// </summary>
        private const string METHOD_READER_LIST = "SCardListReadersA";
        #endregion


        #region enums
        /// <summary>
        /// Passed to SCardDisconnect to say what happens to the card when the handle closes.
        /// </summary>
        internal enum Disposition : int
        {
            LeaveCard = 0x0000,
            ResetCard = 0x0001,
            UnpoweredCard = 0x0002,
            EjectCard = 0x0003
        }

        /// <summary>
        /// Values are the SCARD_PROTOCOL ones, so a negotiated protocol casts straight to this enum.
        /// </summary>
        internal enum ProtocolT : int
        {
            T0 = SCARD_PROTOCOL_T0,
            T1 = SCARD_PROTOCOL_T1,
            /// <summary>
            /// Matches the raw protocol flag, so getAddr can pick the raw PCI.
            /// </summary>
            Raw = 0x10000
        }

        /// <summary>
        /// Cast to int for SCardEstablishContext, so User, Terminal and System must stay at 0, 1
        /// and 2 to match the scope codes.
        /// </summary>
        internal enum ScardScope : int
        {
            User,
            Terminal,
            System
        }

        /// <summary>
        /// None sends no group filter to SCardListReaders.
        /// </summary>
        internal enum GroupReaders : int
        {
            None,
            AllReaders,
            DefaultReaders
        }
        #endregion


        #region imports
        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardEstablishContext", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardEstablishContext(
            [System.Runtime.InteropServices.In]
            int dwScope,
            [System.Runtime.InteropServices.In]
            IntPtr pvReserved1,
            [System.Runtime.InteropServices.In]
            IntPtr pvReserved2,
            [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out]
            ref IntPtr phContext
        );


        /// <summary>
        /// With the length set to -1 (auto-allocate), the service allocates the multi-string,
        /// stores its address in mszReaders and writes back its length in characters. That block
        /// must be freed with SCardFreeMemory.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = METHOD_READER_LIST, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardListReaders(
            [System.Runtime.InteropServices.In]
            IntPtr hContext,
            [System.Runtime.InteropServices.In]
            IntPtr mszGroups,
            out IntPtr mszReaders,
            [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out]
            ref int lenghtMsg
        );


        /// <summary>
        /// Opens a handle to the card in the named reader and reports which protocol was
        /// negotiated.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardConnect", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardConnect(
            [System.Runtime.InteropServices.In]
            IntPtr hContext,
            [System.Runtime.InteropServices.In]
            string szReader,
            [System.Runtime.InteropServices.In]
            int dwShareMode,
            [System.Runtime.InteropServices.In]
            int dwPreferredProtocols,
            out IntPtr phCard,
            out int pdwActiveProtocol
        );


        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardTransmit", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardTransmit(
            [System.Runtime.InteropServices.In]
            IntPtr hCard,                                  // reference value, returned from SCardConnect
            [System.Runtime.InteropServices.In]
            IntPtr pioSendRequest,                         // pointer to the send protocol header information
            [System.Runtime.InteropServices.In]
            IntPtr SendBuff,                               // pointer to the actual data to be written to the card
            [System.Runtime.InteropServices.In]
            int SendBuffLen,                               // length of the data to be written
            [System.Runtime.InteropServices.In]
            IntPtr pioRecvRequest,                         // pointer to the receive protocol header information
            [System.Runtime.InteropServices.Out]
            byte[] RecvBuff,                               // the data buffer, that receives the response from the card
            [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out]
            ref int RecvBuffLen                            // pointer to the length of the data buffer, on return the length of data, that will be transferred from the card
        );


        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardControl", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardControl(
            [System.Runtime.InteropServices.In]
            IntPtr hCard,                                  // reference value, returned from SCardConnect
            [System.Runtime.InteropServices.In]
            int dwControlCode,                             // dwControlCode
            [System.Runtime.InteropServices.In]
            IntPtr lpInBuffer,                             // byte pointer to input buffer
            [System.Runtime.InteropServices.In]
            int lenghtInBuffer,                            // the length of the input buffer in bytes
            [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out]
            IntPtr lpOutBuffer,                            // byte pointer to output buffer
            [System.Runtime.InteropServices.In]
            int lenghtOutBuffer,                           // in: the number of bytes in the output buffer; out: the number of bytes returned by the driver in the output buffer
            out int lpBytesReturned                        // the actual number of bytes that were transferred into lpOutBuffer 
        );


        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardDisconnect", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardDisconnect(
            [System.Runtime.InteropServices.In]
            IntPtr hCard,
            [System.Runtime.InteropServices.In]
            int dwDisposition                  // dwDisposition
        );


        /// <summary>
        /// Releases blocks the service allocated for auto-allocate calls; FreeMemory wraps it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardFreeMemory", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardFreeMemory(
            IntPtr hContext,                   // Resource manager context (see SCardEstablishContext)
            IntPtr pvMem                       // Pointer to memory block
        );

        /// <summary>
        /// Follows the same auto-allocate pattern as SCardListReaders: with pcbAttrLen at -1 the
        /// service allocates the attribute buffer and writes its address into pbAttr.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardGetAttrib", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardGetAttrib(
            [System.Runtime.InteropServices.In]
            IntPtr hCard,
            [System.Runtime.InteropServices.In]
            int dwAttribId,
            [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out]
            ref IntPtr pbAttr,
            [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out]
            ref int pcbAttrLen
        );


        [System.Runtime.InteropServices.DllImport(DLL_SCARD, EntryPoint = "SCardReleaseContext", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SCardReleaseContext(
            [System.Runtime.InteropServices.In]
            IntPtr hContext                    // Resource manager context to destroy
        );


        /// <summary>
        /// These kernel imports let getAddr read the address of data exported by winscard.dll.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLL_KERNEL, EntryPoint = "LoadLibrary", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern IntPtr LoadLibrary(
            string fileName
        );


        [System.Runtime.InteropServices.DllImport(DLL_KERNEL, EntryPoint = "GetProcAddress", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(
            IntPtr hModule,
            string name
        );


        [System.Runtime.InteropServices.DllImport(DLL_KERNEL, EntryPoint = "FreeLibrary", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern bool FreeLibrary(
            IntPtr hModule
        );
        #endregion


        #region imports interpretation
        /// <summary>
        /// Throws when the service refuses to free the block; GetReadersLists and GetAttribute call
        /// it after copying data out.
        /// </summary>
        internal static void FreeMemory(IntPtr hContext, IntPtr m)
        {
            int iReturn = SCardFreeMemory(hContext, m);
            if (iReturn != NO_ERROR)
            {
                throw new CExceptionHandler(iReturn);
            }
        }

        /// <summary>
        /// context starts at zero and is valid only when no exception is thrown; the scope is
        /// passed as its integer code, with System as 2.
        /// </summary>
        internal static void ConnectPCSC(WinSCard.ScardScope privalage, out IntPtr context)
        {
            context = IntPtr.Zero;

            int liReturn = WinSCard.SCardEstablishContext((int)privalage,
                                                            IntPtr.Zero,
                                                            IntPtr.Zero,
                                                            ref context);

            if (liReturn != NO_ERROR)
            {
                throw new CExceptionHandler(liReturn);
            }
        }

        internal static IEnumerable<string> GetReadersLists(IntPtr context, WinSCard.GroupReaders gReaders = WinSCard.GroupReaders.None)
        {
            IntPtr intMszGroups = IntPtr.Zero;
            IntPtr intMszReaders = IntPtr.Zero;
            // The -1 length requests auto-allocation, which is why intMszReaders is later released
            // with FreeMemory rather than FreeHGlobal.
            int pcchReaders = -1;

            // The default None leaves group empty, so no group string is allocated and a null
            // filter is passed.
            string group = "";
            switch (gReaders)
            {
                case WinSCard.GroupReaders.AllReaders:
                    group = WinSCard.SCARD_ALL_READERS;
                    break;
                case WinSCard.GroupReaders.DefaultReaders:
                    group = WinSCard.SCARD_DEFAULT_READERS;
                    break;
            }

            if (!string.IsNullOrEmpty(group))
            {
                intMszGroups = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(group);
            }
            else
            {
                intMszGroups = IntPtr.Zero;
            }

            int liReturn = WinSCard.SCardListReaders(
                                context,
                                intMszGroups,
                                out intMszReaders,
                                ref pcchReaders
            );
            if (liReturn != NO_ERROR)
            {
                throw new CExceptionHandler(liReturn);
            }

            // The names are decoded into managed strings before the native block is freed, so the
            // returned list does not refer to released memory.
            var lReaders = ExtensionMarshal.GetMultiString(intMszReaders, Convert.ToInt32(pcchReaders));
            FreeMemory(context, intMszReaders);

            return lReaders;
        }

        /// <summary>
        /// On success cardHandle is the handle for TransmitData, GetAttribute and DisconnectReader,
        /// and activeProtocol is the negotiated SCARD_PROTOCOL flag.
        /// </summary>
        internal static void ConnectCard(IntPtr context, string readerName, int shareRule, out IntPtr cardHandle, out int activeProtocol)
        {
            // The name is marshalled in the entry point's CharSet (Auto).
            int liReturn = SCardConnect(context,
                                        readerName,
                                        2, // Shared = 2, Exclusive = 1, Direct = 3
                                        3, // T0 - 1, T1 - 2
                                        out cardHandle,
                                        out activeProtocol);
            if (liReturn != NO_ERROR)
            {
                throw new CExceptionHandler(liReturn);
            }
        }


        /// <summary>
        /// Reads one attribute of the connected card; context is needed only to free the buffer the
        /// service allocated.
        /// </summary>
        internal static void GetAttribute(IntPtr context, IntPtr cardHandle, int dwAttr, out byte[] attr)
        {
            IntPtr datum = IntPtr.Zero;
            // The -1 length again requests auto-allocation, so datum receives a service-owned
            // buffer and length its byte count.
            int length = -1;

            int liReturn = SCardGetAttrib(cardHandle, dwAttr, ref datum, ref length);
            if (liReturn != NO_ERROR)
            {
                // A buffer handed back despite the error is still freed before throwing.
                if (datum != IntPtr.Zero)
                {
                    FreeMemory(context, datum);
                }
                throw new CExceptionHandler(liReturn);
            }

            // needFree stays false because this block belongs to the service and is freed with
            // FreeMemory, not FreeHGlobal.
            attr = ExtensionMarshal.ToArray(datum, length);
            
            FreeMemory(context, datum);
        }

        internal static void ReleaseContext(IntPtr context)
        {
            int liReturn = SCardReleaseContext(context);
            if (liReturn != NO_ERROR)
            {
                // The two-argument constructor yields text such as 0x6, followed by
                // EraseMemoryError, with the code in uppercase hex.
                throw new CExceptionHandler(Resources.EraseMemoryError, liReturn);
            }
        }

        /// <summary>
        /// handleCard must come from ConnectCard; dwDisp is a Disposition value.
        /// </summary>
        internal static void DisconnectReader(IntPtr handleCard, int dwDisp)
        {
            int liReturn = SCardDisconnect(handleCard, dwDisp);
            if (liReturn != NO_ERROR)
            {
                throw new CExceptionHandler(liReturn);
            }
        }

        /// <summary>
        /// Sends one APDU. The send buffer is copied to HGlobal; the receive buffer is the caller's,
        /// as SCardTransmit does not allocate one.
        /// </summary>
        internal static byte[] TransmitData(IntPtr hContext, IntPtr hCard, WinSCard.ProtocolT protocol, APDU sCmnd)
        {
            // The serialized APDU is copied into HGlobal memory; Item1 is the pointer and Item2
            // the byte count sent.
            var pnt = sCmnd.Serialize().GetPointerAndLenght();

            byte[] response = new byte[258];    // up to 256 data bytes and SW1 SW2
            // Goes in as the buffer capacity and comes back as the number of bytes received.
            int receiveLenght = response.Length;

            // The send-side SCARD_IO_REQUEST must match the protocol negotiated at connect time;
            // the receive side is passed as null.
            IntPtr pRequest = getAddr(protocol);

            int result = WinSCard.SCardTransmit(   // data exchange with card
                        hCard,                     // card SCardHandle
                        pRequest,                  // ptr to SCARD_IO_REQUEST
                        pnt.Item1,                 // Send Buff
                        pnt.Item2,                 // Send Length
                        IntPtr.Zero,               // ptr to SCARD_IO_REQUEST
                        response,                  // Receive Buffer
                        ref receiveLenght          // Receive Length
             );

            if (result != NO_ERROR)
            {
                throw new CExceptionHandler(result);
            }

            // Trims to what the card returned: a four-byte UID plus status 90 00 gives
            // receiveLenght 6 and a six-byte array.
            Array.Resize(ref response, receiveLenght);

            // Releases the HGlobal copy of the command made by GetPointerAndLenght.
            pnt.Item1.FreeGlobal();
            
            return response;
        }

        /// <summary>
        /// Returns the address of the PCI structure that winscard.dll exports for the protocol, so
        /// SCardTransmit receives a pointer into the library's own data.
        /// </summary>
        private static IntPtr getAddr(ProtocolT protocol)
        {
            var plib = WinSCard.LoadLibrary(DLL_SCARD);

            IntPtr padr;
            switch (protocol)
            {
                case WinSCard.ProtocolT.T0:
                    padr = WinSCard.GetProcAddress(plib, PCI_T0);
                    break;
                case WinSCard.ProtocolT.T1:
                    padr = WinSCard.GetProcAddress(plib, PCI_T1);
                    break;
                case WinSCard.ProtocolT.Raw:
                    padr = WinSCard.GetProcAddress(plib, PCI_TRAW);
                    break;
                // Any value outside the three enum members throws here, so TransmitData fails
                // before reaching the card.
                default:
                    throw new Exception();
            }

            // FreeLibrary balances the reference LoadLibrary took above.
            WinSCard.FreeLibrary(plib);

            return padr;
        }
        #endregion
    }
}
