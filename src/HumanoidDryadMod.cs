/*
 * Provides the add-on's settings page and keeps the runtime armor lookup in step with it. The
 * constructor stores the single instance and loads the saved toggles. The page draws one checkbox
 * per companion kind, and each checkbox edits a settings field by reference. After drawing, the
 * page pushes the values into DryadArmorConfig at once, so rendering reflects a change before it
 * is saved. WriteSettings pushes them again before the base class writes them to disk.
 */
using UnityEngine;
using Verse;

namespace HumanoidDryad
{
    public class HumanoidDryadMod : Mod
    {
        /// <summary>
        /// Set once in the constructor and static, so other code can reach the mod without holding
        /// a reference.
        /// </summary>
        public static HumanoidDryadMod Instance;

        public HumanoidDryadMod(ModContentPack content) : base(content)
        {
            Instance = this;
            // The result is discarded; the call is made only so the saved values load, and their
            // ExposeData then calls Apply so the lookup matches the file from startup.
            GetSettings<DryadArmorSettings>(); // Initializes and syncs
        }

        public override string SettingsCategory()
        {
            return "HD_ModName".Translate();
        }

        public override void DoSettingsWindowContents(Rect inRect)
        {
            // Returns the same cached settings object on each call, so the ref toggles below edit
            // the values that get saved.
            var settings = GetSettings<DryadArmorSettings>();

            var list = new Listing_Standard();
            list.Begin(inRect);

            list.Label("HD_ArmorSettings".Translate());
            list.GapLine();

            float lineHeight = Text.LineHeight;
            // The checkbox square is the text line height plus 4 of padding.
            float checkWidth = lineHeight + 4f;

            // Draw toggles
            DrawToggle(ref settings.Dryad_Basic, "HD_Dryad_Basic".Translate(), list, lineHeight, checkWidth);
            DrawToggle(ref settings.Dryad_Woodmaker, "HD_Dryad_Woodmaker".Translate(), list, lineHeight, checkWidth);
            DrawToggle(ref settings.Dryad_Berrymaker, "HD_Dryad_Berrymaker".Translate(), list, lineHeight, checkWidth);
            DrawToggle(ref settings.Dryad_Medicinemaker, "HD_Dryad_Medicinemaker".Translate(), list, lineHeight, checkWidth);
            DrawToggle(ref settings.Dryad_Gaumaker, "HD_Dryad_Gaumaker".Translate(), list, lineHeight, checkWidth);
            DrawToggle(ref settings.Dryad_Carrier, "HD_Dryad_Carrier".Translate(), list, lineHeight, checkWidth);
            DrawToggle(ref settings.Dryad_Clawer, "HD_Dryad_Clawer".Translate(), list, lineHeight, checkWidth);
            DrawToggle(ref settings.Dryad_Barkskin, "HD_Dryad_Barkskin".Translate(), list, lineHeight, checkWidth);

            list.Gap();
            list.Label("HD_ArmorFooter".Translate());

            list.End();

            // Sync the runtime config immediately
            settings.Apply();
        }

        // Apply + persist to disk
        public override void WriteSettings()
        {
            var settings = GetSettings<DryadArmorSettings>();
            settings.Apply();
            base.WriteSettings();
        }

        /// <summary>
        /// Lays out one row with the checkbox at the left and the label in the rest. For example, a
        /// lineHeight of 22 gives a checkWidth of 26, so the label starts 30 in (26 plus a 4 gap)
        /// and is 30 narrower than the row.
        /// </summary>
        private static void DrawToggle(ref bool val, string label, Listing_Standard list, float lineHeight, float checkWidth)
        {
            Rect r = list.GetRect(lineHeight);
            Rect checkRect = new Rect(r.x, r.y, checkWidth, lineHeight);
            // A click flips val in place, and the ref chain carries that change back to the
            // settings field.
            Widgets.Checkbox(checkRect.position, ref val, checkRect.width);

            Rect labelRect = new Rect(r.x + checkWidth + 4f, r.y, r.width - checkWidth - 4f, lineHeight);
            Widgets.Label(labelRect, label);
        }
    }
}
