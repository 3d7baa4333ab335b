/*
 * Keeps the armor flags in a static string-keyed dictionary that the render code queries by kind
 * name. The static constructor fills every known kind with true, so lookups work before the
 * settings load. SetFromSettings later overwrites all eight from the saved settings. Each update
 * also rebuilds AllEntries, an ordered list snapshot of the same pairs. Names outside the eight
 * are never added and read as disabled.
 */
using System.Collections.Generic;

namespace HumanoidDryad
{
    public static class DryadArmorConfig
    {
        /// <summary>
        /// Replaced by a new list on every sync, so a reference held from before a change keeps the
        /// old values.
        /// </summary>
        public static List<KeyValuePair<string, bool>> AllEntries;

        /// <summary>
        /// Keys must match pawn kind defNames exactly, because the default string comparer is
        /// case-sensitive.
        /// </summary>
        private static Dictionary<string, bool> map = new Dictionary<string, bool>();

        static DryadArmorConfig()
        {
            ResetToDefaults();
        }

        public static void SetFromSettings(DryadArmorSettings s)
        {
            map["Dryad_Basic"] = s.Dryad_Basic;
            map["Dryad_Woodmaker"] = s.Dryad_Woodmaker;
            map["Dryad_Berrymaker"] = s.Dryad_Berrymaker;
            map["Dryad_Medicinemaker"] = s.Dryad_Medicinemaker;
            map["Dryad_Gaumaker"] = s.Dryad_Gaumaker;
            map["Dryad_Carrier"] = s.Dryad_Carrier;
            map["Dryad_Clawer"] = s.Dryad_Clawer;
            map["Dryad_Barkskin"] = s.Dryad_Barkskin;
            SyncEntries();
        }

        public static void ResetToDefaults()
        {
            map["Dryad_Basic"] = true;
            map["Dryad_Woodmaker"] = true;
            map["Dryad_Berrymaker"] = true;
            map["Dryad_Medicinemaker"] = true;
            map["Dryad_Gaumaker"] = true;
            map["Dryad_Carrier"] = true;
            map["Dryad_Clawer"] = true;
            map["Dryad_Barkskin"] = true;
            SyncEntries();
        }

        public static bool IsEnabled(string defName)
        {
            // Any name not in the map returns false, so only the eight listed kinds can show
            // armor.
            if (map.TryGetValue(defName, out bool val)) return val;
            return false;
        }

        private static void SyncEntries()
        {
            // The indexer reads would throw on a missing key; both callers set all eight keys
            // before calling this.
            AllEntries = new List<KeyValuePair<string, bool>>
            {
                new KeyValuePair<string, bool>("Dryad_Basic", map["Dryad_Basic"]),
                new KeyValuePair<string, bool>("Dryad_Woodmaker", map["Dryad_Woodmaker"]),
                new KeyValuePair<string, bool>("Dryad_Berrymaker", map["Dryad_Berrymaker"]),
                new KeyValuePair<string, bool>("Dryad_Medicinemaker", map["Dryad_Medicinemaker"]),
                new KeyValuePair<string, bool>("Dryad_Gaumaker", map["Dryad_Gaumaker"]),
                new KeyValuePair<string, bool>("Dryad_Carrier", map["Dryad_Carrier"]),
                new KeyValuePair<string, bool>("Dryad_Clawer", map["Dryad_Clawer"]),
                new KeyValuePair<string, bool>("Dryad_Barkskin", map["Dryad_Barkskin"])
            };
        }
    }
}
