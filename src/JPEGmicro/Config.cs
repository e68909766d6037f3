/*
 * Holds the program's user settings as one serializable object, with a shared static instance that
 * is built when the type is first used. The constructor gives most settings a default, and it
 * reads the processor count through VXNOSUtil.GetSystemInfo to decide whether thumbnails start on.
 * Code reads and writes the settings through Instance, and the setter can swap in a different
 * Config object.
 */
using System;
using VXNFramework.Sys;

namespace JPEGmicro
{
    /// <summary>
    /// Serialization covers the private backing fields of each instance, while the static _instance
    /// field is not part of that state.
    /// </summary>
    [Serializable]
    public class Config
    {
        /// <summary>
        /// The static initializer creates this once, so Instance returns a configured object unless
        /// the setter is given null. The setter replaces the shared object for every later reader,
        /// with no locking.
        /// </summary>
        private static Config _instance = new Config();
        public static Config Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        private int _quality;
        public int Quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        private bool _progress;
        public bool Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        private bool _backup;
        public bool Backup
        {
            get { return _backup; }
            set { _backup = value; }
        }

        private bool _removeExif;
        public bool RemoveExif
        {
            get { return _removeExif; }
            set { _removeExif = value; }
        }

        private bool _enableLossyModeForJPEG;
        public bool EnableLossyModeForJPEG
        {
            get { return _enableLossyModeForJPEG; }
            set { _enableLossyModeForJPEG = value; }
        }

        private bool _transpEffect;
        public bool TransparencyEffect
        {
            get { return _transpEffect; }
            set { _transpEffect = value; }
        }

        public enum SaveToType { Desktop, Choose, SameLocation }
        /// <summary>
        /// Output location is one of the three SaveToType choices, and a new object starts with
        /// SameLocation.
        /// </summary>
        private SaveToType _saveTo;
        public SaveToType SaveTo
        {
            get { return _saveTo; }
            set { _saveTo = value; }
        }

        private bool _usePrefix;
        public bool UsePrefix
        {
            get { return _usePrefix; }
            set { _usePrefix = value; }
        }

        private bool _useSufix;
        public bool UseSufix
        {
            get { return _useSufix; }
            set { _useSufix = value; }
        }

        private string _prefixText;
        public string PrefixText
        {
            get { return _prefixText; }
            set { _prefixText = value; }
        }

        private string _sufixText;
        public string SufixText
        {
            get { return _sufixText; }
            set { _sufixText = value; }
        }

        private bool _overwriteFiles;
        public bool OverwriteFiles
        {
            get { return _overwriteFiles; }
            set { _overwriteFiles = value; }
        }

        private bool _removeColor;
        public bool RemoveColorProfile
        {
            get { return _removeColor; }
            set { _removeColor = value; }
        }

        private int _windowsSizeWidth;
        public int WindowsSizeWidth
        {
            get { return _windowsSizeWidth; }
            set { _windowsSizeWidth = value; }
        }

        private int _windowsSizeHeight;
        public int WindowsSizeHeight
        {
            get { return _windowsSizeHeight; }
            set { _windowsSizeHeight = value; }
        }

        private int _windowsPositionX;
        public int WindowsPositionX
        {
            get { return _windowsPositionX; }
            set { _windowsPositionX = value; }
        }

        private int _windowsPositionY;
        public int WindowsPositionY
        {
            get { return _windowsPositionY; }
            set { _windowsPositionY = value; }
        }

        private bool _showThumbNail;
        public bool ShowThumbNail
        {
            get { return _showThumbNail; }
            set { _showThumbNail = value; }
        }

        /// <summary>
        /// The constructor never assigns this field, so a new Config keeps the int default of 0.
        /// </summary>
        private int _optimizationFactor;
        public int OptimizationFactor
        {
            get { return _optimizationFactor; }
            set { _optimizationFactor = value; }
        }

        public Config()
        {
            Backup = false;

            // GetSystemInfo fills the struct passed by ref, and its unsigned processor count is
            // cast to int for the threshold test below.
            VXNOSUtil.SYSTEM_INFO coreInfo = new VXNOSUtil.SYSTEM_INFO();
            VXNOSUtil.GetSystemInfo(ref coreInfo);
            int numOfCores = (int)coreInfo.dwNumberOfProcessors;

            // Six or more processors turn thumbnails on by default, so 4 gives false while 6 or 8
            // give true.
            if (numOfCores >= 6)
                ShowThumbNail = true;
            else
                ShowThumbNail = false;

            SaveTo = SaveToType.SameLocation;
            Quality = 75;
            UsePrefix = false;
            // The prefix and suffix texts start as empty strings rather than null, and both of
            // their flags start off.
            PrefixText = "";
            UseSufix = false;
            SufixText = "";
            Progress = false;
            RemoveExif = false;
            RemoveColorProfile = false;
            TransparencyEffect = false;
            OverwriteFiles = false;
            EnableLossyModeForJPEG = false;

            // Window size defaults to 0 by 0, and window position defaults to -1, -1.
            WindowsSizeWidth = 0;
            WindowsSizeHeight = 0;

            WindowsPositionX = -1;
            WindowsPositionY = -1;
        }
    }
}
