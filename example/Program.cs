// Plays the game's part once: loads the mod from the repository's root (the working folder), opens
// its settings page, clicks the kinds named on the command line, saves, and asks the render node and
// worker that the mod's patch registers about several pawn kinds.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using Verse;

// The config folder has to be set before the mod is built, because the settings file path combines
// it and Path.Combine throws on a null part.
string root = Directory.GetCurrentDirectory();
GenFilePaths.ConfigFolderPath = Path.Combine(root, "example", "config");
// Building the content pack loads the keyed strings that Translate reads. It also adds the pack to
// the list that GraphicDatabase.Get searches for textures, so it has to come before any label
// lookup or GraphicFor call.
var content = new ModContentPack(root);
Assembly assembly = Assembly.LoadFrom(Path.Combine(root, "Assemblies", "HumanoidDryad.dll"));
// Single throws unless the assembly holds exactly one subclass of Mod.
var mod = (Mod)Activator.CreateInstance(assembly.GetTypes().Single(t => t.IsSubclassOf(typeof(Mod))), content);

Console.WriteLine("Settings category: " + mod.SettingsCategory());
var page = new Rect(0f, 0f, 600f, 400f);
void Draw()
{
    Widgets.Drawn.Clear();
    mod.DoSettingsWindowContents(page);
    // Grouping by height puts everything drawn on one row, such as a checkbox and its label, onto
    // one printed line.
    foreach (var row in Widgets.Drawn.GroupBy(d => d.rect.y))
        Console.WriteLine("  " + string.Join(" ", row.Select(d => d.text)));
}
Draw();
foreach (string kind in args)
{
    // When no label matches, FirstOrDefault gives a default tuple whose text is null; the next
    // line tests for that.
    var label = Widgets.Drawn.FirstOrDefault(d => d.text == ("HD_" + kind).Translate());
    if (label.text == null)
    {
        Console.WriteLine($"No row for {kind}; nothing clicked.");
        continue;
    }
    // The first thing drawn at the label's height is taken as the row's box. For a 24 by 24 box at
    // (x, y), the click lands at (x + 12, y + 12).
    Rect box = Widgets.Drawn.First(d => d.rect.y == label.rect.y).rect;
    Widgets.Click = new Vector2(box.x + box.width / 2f, box.y + box.height / 2f);
    Console.WriteLine($"Clicked {kind}:");
    // Redrawing makes the checkbox under the click flip and clear the click, then prints the new
    // state.
    Draw();
}
mod.WriteSettings();
foreach (string file in Directory.GetFiles(GenFilePaths.ConfigFolderPath))
    Console.WriteLine($"Saved {Path.GetFileName(file)}:\n{File.ReadAllText(file)}");

// Only the first li of the first patch file is used.
XElement li = XDocument.Load(Directory.GetFiles(Path.Combine(root, "Patches"), "*.xml")[0]).Descendants("li").First();
Type nodeClass = assembly.GetType(li.Element("nodeClass").Value);
var worker = (PawnRenderNodeWorker)Activator.CreateInstance(assembly.GetType(li.Element("workerClass").Value));
string[] kinds = { "Dryad_Basic", "Dryad_Woodmaker", "Dryad_Berrymaker", "Dryad_Medicinemaker", "Dryad_Gaumaker", "Dryad_Carrier", "Dryad_Clawer", "Dryad_Barkskin", "Muffalo", null };
foreach (string kind in kinds)
{
    var pawn = new Pawn { kindDef = kind == null ? null : new PawnKindDef { defName = kind } };
    var node = (PawnRenderNode)Activator.CreateInstance(nodeClass, pawn, new PawnRenderNodeProperties(), new PawnRenderTree());
    Graphic graphic = node.GraphicFor(pawn);
    bool draws = worker.CanDrawNow(node, new PawnDrawParms { pawn = pawn });
    // A reference comparison is enough, since the graphic lookup hands back the shared BadGraphic
    // object when textures are missing.
    Console.WriteLine($"{kind ?? "(no kindDef)",-20} CanDrawNow={draws,-5} graphic: {(graphic == BaseContent.BadGraphic ? "bad graphic" : graphic.path)}");
}
