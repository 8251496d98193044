/*
 * Carries one fingerprint capture with its reader's details, time and raw bytes.
 */
using System;

namespace dralaria.brivirio.module.data_provider;

internal record ZkFingerPrint(string ReaderSerial, string ReaderModel, string ReaderVendor, DateTime CaptureTime, byte[] FingerData);
