/*
 * Holds one on/off flag per companion kind, all true by default, and persists them through Scribe;
 * after every pass through ExposeData the values are copied into DryadArmorConfig.
 */
using Verse;

namespace HumanoidDryad
{
    public class DryadArmorSettings : ModSettings
    {
        public bool Dryad_Basic = true;
        public bool Dryad_Woodmaker = true;
        public bool Dryad_Berrymaker = true;
        public bool Dryad_Medicinemaker = true;
        public bool Dryad_Gaumaker = true;
        public bool Dryad_Carrier = true;
        public bool Dryad_Clawer = true;
        public bool Dryad_Barkskin = true;

        /// <summary>
        /// Runs on both load and save; because the default is true, a key absent from the saved
        /// file loads as enabled.
        /// </summary>
        public override void ExposeData()
        {
            Scribe_Values.Look(ref Dryad_Basic, "Dryad_Basic", true);
            Scribe_Values.Look(ref Dryad_Woodmaker, "Dryad_Woodmaker", true);
            Scribe_Values.Look(ref Dryad_Berrymaker, "Dryad_Berrymaker", true);
            Scribe_Values.Look(ref Dryad_Medicinemaker, "Dryad_Medicinemaker", true);
            Scribe_Values.Look(ref Dryad_Gaumaker, "Dryad_Gaumaker", true);
            Scribe_Values.Look(ref Dryad_Carrier, "Dryad_Carrier", true);
            Scribe_Values.Look(ref Dryad_Clawer, "Dryad_Clawer", true);
            Scribe_Values.Look(ref Dryad_Barkskin, "Dryad_Barkskin", true);

            // Keep runtime config in sync whenever settings are loaded
            Apply();
        }

        /// <summary>
        /// Copies these fields into the static lookup; it must run after any change for the drawing
        /// code to see it.
        /// </summary>
        public void Apply()
        {
            DryadArmorConfig.SetFromSettings(this);
        }
    }
}
