// Stand-in for the GARTEDOR toolkit DLL (the digitizer engine) and the film digitizer it drives:
// these machines have no such device. The settings live in the engine, so they are shared by
// every instance for the life of the process, and Dispose leaves them alone. Each Set... writes
// the call and its value to standard output, so a run shows what the device was sent.
using System;

namespace IxveZa
{
    public class DigitizeEngine : IDisposable
    {
        private static int nLUTIndex = 0;
        private static bool b12BitHigh, bWhiteIsZero, bInvertDisplay, bToolkitLog, bDSMode;
        private static string szFolderName = "C:\\GARTEDOR Images\\";

        public void Dispose()
        {
        }

        // The stand-in device reports model 0, which is what a missing DigitizerModel reads as.
        public int GetDigitizerModel() { return 0; }

        public int GetScanLUTIndex() { return nLUTIndex; }
        public void SetScanLUTIndex(int nIndex) { nLUTIndex = nIndex; Sent("SetScanLUTIndex", nIndex); }

        public bool Get12BitHigh() { return b12BitHigh; }
        public void Set12BitHigh(bool bValue) { b12BitHigh = bValue; Sent("Set12BitHigh", bValue); }

        public bool GetWhiteIsZero() { return bWhiteIsZero; }
        public void SetWhiteIsZero(bool bValue) { bWhiteIsZero = bValue; Sent("SetWhiteIsZero", bValue); }

        public bool GetInvertDisplay() { return bInvertDisplay; }
        public void SetInvertDisplay(bool bValue) { bInvertDisplay = bValue; Sent("SetInvertDisplay", bValue); }

        public string GetFolderName() { return szFolderName; }
        public void SetFolderName(string szValue) { szFolderName = szValue; Sent("SetFolderName", szValue); }

        public bool GetToolkitLog() { return bToolkitLog; }
        public void SetToolkitLog(bool bValue) { bToolkitLog = bValue; Sent("SetToolkitLog", bValue); }

        public bool GetDSMode() { return bDSMode; }
        public void SetDSMode(bool bValue) { bDSMode = bValue; Sent("SetDSMode", bValue); }

        public void SetAverageCount(int nCount) { Sent("SetAverageCount", nCount); }
        public void SetInches(int nInches) { Sent("SetInches", nInches); }

        private static void Sent(string szCall, object value)
        {
            Console.WriteLine("DigitizeEngine." + szCall + "(" + value + ")");
        }
    }
}
