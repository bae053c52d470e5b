using UnityEngine;

namespace pkflightdll{
    /// <summary>
    /// A plain data container; no field is set here. The structs start at their defaults and only
    /// the arrays start null.
    /// </summary>
    public class pkflightdata { 
        public stats statistics;
        public characterInfo character;
        public level[] levels;
        public deviceInfo currentDevice;
        public settings gameSettings;
        public quest[,] quests;
    }
}
