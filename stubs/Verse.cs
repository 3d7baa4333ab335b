// Stands in for the game's Verse types that the mod calls, so it builds and runs without the game;
// not the game. Settings, keyed strings, textures and the checkbox click do their real work; drawing
// is only recorded in Widgets.Drawn, so the host can print it and find a row to click.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Verse
{
    public class ModContentPack
    {
        internal static readonly List<ModContentPack> Loaded = new List<ModContentPack>();
        internal static readonly Dictionary<string, string> Keyed = new Dictionary<string, string>();

        public readonly string RootDir, FolderName;

        public ModContentPack(string rootDir)
        {
            RootDir = rootDir;
            FolderName = new DirectoryInfo(rootDir).Name;
            string keyed = Path.Combine(rootDir, "Languages", "English", "Keyed");
            if (Directory.Exists(keyed))
                foreach (string file in Directory.GetFiles(keyed, "*.xml"))
                    foreach (XElement e in XDocument.Load(file).Root.Elements())
                        Keyed[e.Name.LocalName] = e.Value;
            Loaded.Add(this);
        }
    }

    public static class Translator
    {
        public static string Translate(this string key) => ModContentPack.Keyed.TryGetValue(key, out string text) ? text : key;
    }

    public static class GenFilePaths
    {
        public static string ConfigFolderPath;
    }

    public static class Log
    {
        public static void Error(string text) => System.Console.Error.WriteLine("[Error] " + text);
    }

    // The settings file's root element while it is being loaded or saved, else null.
    internal static class Scribe
    {
        internal static XElement loading, saving;
    }

    public static class Scribe_Values
    {
        /// <summary>
        /// Saving here writes every value, while the game's Scribe_Values.Look leaves out a value
        /// equal to defaultValue unless forced, so this file can hold keys the game would not
        /// write.
        /// </summary>
        public static void Look<T>(ref T value, string label, T defaultValue = default(T))
        {
            if (Scribe.saving != null)
                Scribe.saving.Add(new XElement(label, value));
            else if (Scribe.loading != null)
            {
                XElement e = Scribe.loading.Element(label);
                value = e == null ? defaultValue : (T)System.Convert.ChangeType(e.Value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }

    public abstract class ModSettings
    {
        public virtual void ExposeData() { }
    }

    public abstract class Mod
    {
        private ModSettings modSettings;

        public ModContentPack Content { get; }

        protected Mod(ModContentPack content)
        {
            Content = content;
        }

        private string SettingsFile => Path.Combine(GenFilePaths.ConfigFolderPath, "Mod_" + Content.FolderName + "_" + GetType().Name + ".xml");

        public T GetSettings<T>() where T : ModSettings, new()
        {
            if (modSettings == null)
            {
                modSettings = new T();
                if (File.Exists(SettingsFile))
                {
                    Scribe.loading = XElement.Load(SettingsFile);
                    modSettings.ExposeData();
                    Scribe.loading = null;
                }
            }
            return (T)modSettings;
        }

        public virtual void WriteSettings()
        {
            if (modSettings == null) return;
            Scribe.saving = new XElement("ModSettings");
            modSettings.ExposeData();
            Directory.CreateDirectory(GenFilePaths.ConfigFolderPath);
            Scribe.saving.Save(SettingsFile);
            Scribe.saving = null;
        }

        public virtual string SettingsCategory() => null;

        public virtual void DoSettingsWindowContents(Rect inRect) { }
    }

    public static class Text
    {
        /// <summary>
        /// Fixed at 22 here, where the game's value depends on the current font.
        /// </summary>
        public static float LineHeight => 22f;
    }

    public static class Widgets
    {
        public static readonly List<(Rect rect, string text)> Drawn = new List<(Rect rect, string text)>();

        // Set by the host; the checkbox under it takes the click.
        public static Vector2? Click;

        public static void Label(Rect rect, string label) => Drawn.Add((rect, label));

        /// <summary>
        /// Takes its click from Click instead of the mouse, and clears it so one click flips one
        /// box. The game's checkbox reads mouse input and draws a texture.
        /// </summary>
        public static void Checkbox(Vector2 topLeft, ref bool checkOn, float size = 24f)
        {
            Rect box = new Rect(topLeft.x, topLeft.y, size, size);
            if (Click.HasValue && box.Contains(Click.Value))
            {
                checkOn = !checkOn;
                Click = null;
            }
            Drawn.Add((box, checkOn ? "[x]" : "[ ]"));
        }
    }

    public class Listing_Standard
    {
        private Rect rect;
        private float curY;

        public void Begin(Rect rect)
        {
            this.rect = rect;
            curY = 0f;
        }

        public void End() { }

        public Rect GetRect(float height)
        {
            Rect r = new Rect(rect.x, rect.y + curY, rect.width, height);
            curY += height + 2f;
            return r;
        }

        public void Gap(float gapHeight = 12f) => curY += gapHeight;

        public void GapLine(float gapHeight = 12f) => Widgets.Label(GetRect(gapHeight), "----");

        public void Label(string label) => Widgets.Label(GetRect(Text.LineHeight), label);
    }

    public class Def
    {
        public string defName;
    }

    public class PawnKindDef : Def { }

    public class Pawn
    {
        public PawnKindDef kindDef;
    }

    public class Graphic
    {
        public string path;
    }

    public class Graphic_Multi : Graphic { }

    public static class BaseContent
    {
        // A Graphic_Multi, the one kind that the mod asks GraphicDatabase for.
        public static readonly Graphic BadGraphic = new Graphic_Multi();
    }

    public static class ShaderDatabase
    {
        public static readonly Shader Cutout = new Shader();
    }

    public static class GraphicDatabase
    {
        public static T Get<T>(string path, Shader shader) where T : Graphic, new()
        {
            if (ModContentPack.Loaded.Any(mod => new[] { "_north", "_east", "_south" }.All(side => File.Exists(Path.Combine(mod.RootDir, "Textures", path + side + ".png")))))
                return new T { path = path };
            Log.Error("Could not load textures at " + path);
            return (T)BaseContent.BadGraphic;
        }
    }

    public class PawnRenderNodeProperties { }

    public class PawnRenderTree { }

    public struct PawnDrawParms
    {
        public Pawn pawn;
    }

    public class PawnRenderNode
    {
        public PawnRenderNode(Pawn pawn, PawnRenderNodeProperties props, PawnRenderTree tree) { }

        public virtual Graphic GraphicFor(Pawn pawn) => null;
    }

    public class PawnRenderNodeWorker
    {
        /// <summary>
        /// Always true in this stub, where the game's worker checks the node and draw state.
        /// </summary>
        public virtual bool CanDrawNow(PawnRenderNode node, PawnDrawParms parms) => true;
    }
}
