/*
 * Holds two fixed Guid values as public static fields built from numeric parts, for other code to
 * reference.
 */
using System;

namespace Norvirex.AppDevKit.Query2.Device.USB
{
    class ScannerWinUSBGuids
    {
        public static Guid BrDSModelWinUSBGuid = new Guid(0xC88C9CC8, 0xA67A, 0x44D4, 0x9C, 0xAC, 0x2A, 0x49, 0x52, 0x92, 0xA6, 0xF6);
        public static Guid FitModelWinUSBGuid = new Guid(0xBB6CDDCC, 0x9817, 0x446A, 0x99, 0xC9, 0x37, 0x66, 0x00, 0x7D, 0x15, 0x37);

    }
}
