/*
 * Finds the local IPv4 addresses with their subnet masks and compares addresses by subnet.
 * GetLocalComputerIpAddressAndMask resolves the host name through DNS and looks up each IPv4
 * address's mask with getSubnetMask, which scans every network interface. It keeps only the first
 * address found on each subnet, so the result has one entry per distinct network. IsTheSameSubnet
 * works on dotted-quad strings and compares the byte-wise masked addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using QuadeDor.torbenia_run.Utils;

namespace QuadeDor.torbenia_run.TorbeniaDevices {
    /// <summary>
    /// Class responsable for getting ip and mask for local computer
    /// </summary>
    static class TorbeniaIpHelper
    {
        private static readonly char[] SEPARATOR = { '.' };
        private const int ARRAY_SIZE = 4;

        static internal Dictionary<string, string> GetLocalComputerIpAddressAndMask()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());

            var ipAndMaskDictionary = new Dictionary<string, string>();

            foreach (var ip in host.AddressList.Where(ip => ip.AddressFamily == AddressFamily.InterNetwork))
            {
                string mask = getSubnetMask(ip);
                // Addresses for which no interface mask was found are left out of the result.
                if(mask.IsNull())
                {
                    continue;
                }

                string ipToString = ip.ToString();

                bool isTheSameNetwork = ipAndMaskDictionary.Any(pair => IsTheSameSubnet(ipToString, mask, pair.Key, pair.Value));
                if(!isTheSameNetwork)
                {
                    ipAndMaskDictionary.Add(ipToString, mask);             
                }
            }

            return ipAndMaskDictionary;
        }

        /// <summary>
        /// Check if the two ips belongs to the same network
        /// </summary>
        /// <param name="firstIp">First Ip address</param>
        /// <param name="firstMask">First subnet mask</param>
        /// <param name="secondIp">Second Ip address</param>
        /// <param name="secondMask">Second subnet mask</param>
        internal static bool IsTheSameSubnet(string firstIp, string firstMask, string secondIp, string secondMask = null)
        {
            // Byte.Parse throws on a part that is not a number or is above 255, such as "256", so
            // the input must be a valid dotted quad.
            var firstIpAsList = firstIp.Split(SEPARATOR).Select(Byte.Parse).ToList();
            var secondIpAsList = secondIp.Split(SEPARATOR).Select(Byte.Parse).ToList();
            var firstMaskAsList = firstMask.Split(SEPARATOR).Select(Byte.Parse).ToList();

            List<byte> secondMaskAsList = null;
            if (secondMask != null)
            {
                secondMaskAsList = secondMask.Split(SEPARATOR).Select(Byte.Parse).ToList();                                
            }

            // All addresses and masks must split into exactly four parts, otherwise the result is
            // false.
            bool result = firstIpAsList.Count == ARRAY_SIZE && secondIpAsList.Count == ARRAY_SIZE
                && firstMaskAsList.Count == ARRAY_SIZE && (secondMaskAsList == null || secondMaskAsList.Count == ARRAY_SIZE);

            if (result)
            {
                return applyMask(firstIpAsList, firstMaskAsList).SequenceEqual(applyMask(secondIpAsList, secondMaskAsList ?? firstMaskAsList));
            }

            return false;
        }

        // Get the IPv4 subnet mask
        internal static string getSubnetMask(IPAddress address)
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation unicastIPAddressInformation in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        if (address.Equals(unicastIPAddressInformation.Address))
                        {
                            return unicastIPAddressInformation.IPv4Mask.ToString();
                        }
                    }
                }
            }

            Log.Error("Can't find subnetmask for IP address '{0}'", address);
            // An empty string signals that no interface holds this address; the error is logged
            // here.
            return string.Empty;
        }

        /// <summary>
        /// Expects both lists to hold at least four bytes, which IsTheSameSubnet checks before
        /// calling.
        /// </summary>
        private static IEnumerable<byte> applyMask(IList<byte> ipAddress, IList<byte> mask)
        {
            var buffer = new byte[ARRAY_SIZE];

            for (int index = 0; index < ARRAY_SIZE; index++)
            {
                buffer[index] = (byte) (ipAddress[index] & mask[index]);
            }

            return buffer;
        }
    }
}
