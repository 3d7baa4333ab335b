/*
 * Runs the HumanoidDryad mod against the stubbed Verse: it builds HumanoidDryadMod on the
 * repository root, drives its settings page through Widgets.Drawn and Widgets.Click, and writes
 * and rereads the settings file. It also queries the render node and worker the patch names,
 * checking that the static DryadArmorConfig lookup follows each change. The content pack is built
 * once, which registers the keyed strings and the texture root for every test. The constructor
 * resets the shared statics before each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using HumanoidDryad;
using UnityEngine;
using Verse;
using Xunit;

// All tests sit in this one class, so none races another over the static lookup.
public class DryadArmorTests
{
    /// <summary>
    /// Four levels up from the build output reaches the repository root, given output three folders
    /// below the tests project folder.
    /// </summary>
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    static readonly ModContentPack Content = new ModContentPack(Root);
    /// <summary>
    /// The kinds follow the lookup's entry order.
    /// </summary>
    static readonly string[] Kinds = DryadArmorConfig.AllEntries.Select(e => e.Key).ToArray();

    // Each test starts as a fresh game would: an empty config folder and the lookup's defaults.
    public DryadArmorTests()
    {
        // A new temp folder per test means no settings file is left over from another test.
        GenFilePaths.ConfigFolderPath = Directory.CreateTempSubdirectory().FullName;
        DryadArmorConfig.ResetToDefaults();
        Widgets.Drawn.Clear();
    }

    static Pawn PawnOf(string kind) => new Pawn { kindDef = kind == null ? null : new PawnKindDef { defName = kind } };

    [Fact]
    public void J1_StartupReadsTheSavedFile_AbsentKeyAndNoFileReadAsEnabled()
    {
        // With no settings file yet, every kind reads as enabled.
        new HumanoidDryadMod(Content);
        Assert.All(Kinds, k => Assert.True(DryadArmorConfig.IsEnabled(k)));

        string file = Path.Combine(GenFilePaths.ConfigFolderPath, $"Mod_{Content.FolderName}_HumanoidDryadMod.xml");
        // Barkskin is left out of the file on purpose, so an absent key must still read as
        // enabled.
        File.WriteAllText(file, "<ModSettings><Dryad_Basic>true</Dryad_Basic><Dryad_Clawer>false</Dryad_Clawer></ModSettings>");
        // A second construction rereads the file and pushes its values into the lookup.
        new HumanoidDryadMod(Content);
        Assert.False(DryadArmorConfig.IsEnabled("Dryad_Clawer"));
        Assert.True(DryadArmorConfig.IsEnabled("Dryad_Barkskin"));
    }

    [Fact]
    public void J2_SettingsCategoryIsTheTranslatedName()
    {
        Assert.Equal("Humanoid Dryad", new HumanoidDryadMod(Content).SettingsCategory());
    }

    [Fact]
    public void J3_ClickOnAKindsBoxFlipsItAtOnce_AndEveryLabelIsTranslated()
    {
        var mod = new HumanoidDryadMod(Content);
        var page = new Rect(0f, 0f, 600f, 400f);
        mod.DoSettingsWindowContents(page);
        Assert.Equal(8, Widgets.Drawn.Count(d => d.text == "[x]"));
        // No raw HD_ key on the page means every label key was found among the keyed strings.
        Assert.DoesNotContain(Widgets.Drawn, d => d.text.StartsWith("HD_"));
        Assert.All(Kinds, k => Assert.Contains(Widgets.Drawn, d => d.text == ("HD_" + k).Translate()));

        var row = Widgets.Drawn.Single(d => d.text == "HD_Dryad_Gaumaker".Translate()).rect;
        // Clicks 10 pixels left of the label at its middle height, where the row's checkbox is
        // expected. The Checkbox stub takes the click only if its box contains that point.
        Widgets.Click = new Vector2(row.x - 10f, row.y + row.height / 2f);
        Widgets.Drawn.Clear();
        mod.DoSettingsWindowContents(page);
        // The flip reaches both the settings and the lookup during drawing, before any
        // WriteSettings.
        Assert.False(mod.GetSettings<DryadArmorSettings>().Dryad_Gaumaker);
        Assert.False(DryadArmorConfig.IsEnabled("Dryad_Gaumaker"));
        // Eight checked boxes drop to seven.
        Assert.Equal(7, Widgets.Drawn.Count(d => d.text == "[x]"));
    }

    [Fact]
    public void J4_WrittenSettingsApplyAndLoadOnTheNextStart()
    {
        var mod = new HumanoidDryadMod(Content);
        mod.GetSettings<DryadArmorSettings>().Dryad_Woodmaker = false;
        mod.WriteSettings();
        // WriteSettings also applies the values to the lookup.
        Assert.False(DryadArmorConfig.IsEnabled("Dryad_Woodmaker"));

        // After a reset, only the saved file can make Woodmaker read false in the next instance.
        DryadArmorConfig.ResetToDefaults();
        Assert.False(new HumanoidDryadMod(Content).GetSettings<DryadArmorSettings>().Dryad_Woodmaker);
        Assert.False(DryadArmorConfig.IsEnabled("Dryad_Woodmaker"));
        Assert.True(DryadArmorConfig.IsEnabled("Dryad_Berrymaker"));
    }

    [Fact]
    public void J5_GraphicForEnabledKindsOnly()
    {
        var node = new PawnRenderNode_DryadArmor(null, null, null);
        foreach (string kind in Kinds)
        {
            Graphic g = node.GraphicFor(PawnOf(kind));
            Assert.NotSame(BaseContent.BadGraphic, g);
            // The stub graphic lookup gives BadGraphic unless the north, east and south textures
            // exist, so this also checks the texture files.
            Assert.Equal("Things/Pawn/Animal/Apparel/GAS_Armor/GtypeArmor_" + kind, g.path);
        }
        DryadArmorConfig.SetFromSettings(new DryadArmorSettings { Dryad_Carrier = false });
        Assert.Same(BaseContent.BadGraphic, node.GraphicFor(PawnOf("Dryad_Carrier")));
        // A non-dryad kind and a pawn with no kindDef both get BadGraphic.
        Assert.Same(BaseContent.BadGraphic, node.GraphicFor(PawnOf("Muffalo")));
        Assert.Same(BaseContent.BadGraphic, node.GraphicFor(PawnOf(null)));
    }

    [Fact]
    public void J6_CanDrawNowOnlyForEnabledDryadKinds()
    {
        var worker = new PawnRenderNodeWorker_DryadArmor();
        DryadArmorConfig.SetFromSettings(new DryadArmorSettings { Dryad_Clawer = false });
        // No node is passed, so only the pawn in parms varies.
        bool Draws(string kind) => worker.CanDrawNow(null, new PawnDrawParms { pawn = PawnOf(kind) });
        Assert.True(Draws("Dryad_Barkskin"));
        Assert.False(Draws("Dryad_Clawer"));
        Assert.False(Draws("Muffalo"));
        Assert.False(Draws(null));
    }

    [Fact]
    public void J7_PatchAddsTheNodeAndWorkerToTheAnimalTree()
    {
        // Single fails unless exactly one patch file exists.
        var op = XDocument.Load(Directory.GetFiles(Path.Combine(Root, "Patches"), "*.xml").Single()).Root.Element("Operation");
        Assert.EndsWith("[defName=\"Animal\"]/root/children", op.Element("xpath").Value);
        var li = op.Element("value").Element("li");
        var mod = typeof(HumanoidDryadMod).Assembly;
        Assert.True(mod.GetType(li.Element("nodeClass").Value).IsSubclassOf(typeof(PawnRenderNode)));
        Assert.True(mod.GetType(li.Element("workerClass").Value).IsSubclassOf(typeof(PawnRenderNodeWorker)));
    }

    [Fact]
    public void J8_LookupSnapshotsUnknownNamesAndReset()
    {
        var before = DryadArmorConfig.AllEntries;
        DryadArmorConfig.SetFromSettings(new DryadArmorSettings { Dryad_Medicinemaker = false });
        // SetFromSettings puts a new collection in place, while the old one keeps its values.
        Assert.NotSame(before, DryadArmorConfig.AllEntries);
        Assert.True(before.Single(e => e.Key == "Dryad_Medicinemaker").Value);
        // Entry 3 is Dryad_Medicinemaker, so entries keep a fixed order.
        Assert.False(DryadArmorConfig.AllEntries[3].Value);
        // Names match case-sensitively, and unknown names read as disabled.
        Assert.False(DryadArmorConfig.IsEnabled("dryad_basic"));
        Assert.False(DryadArmorConfig.IsEnabled("Muffalo"));

        DryadArmorConfig.ResetToDefaults();
        Assert.Equal(8, DryadArmorConfig.AllEntries.Count(e => e.Value));
    }
}
