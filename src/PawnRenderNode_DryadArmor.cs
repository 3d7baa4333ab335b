/*
 * Draws kind-specific armor textures on companions and hides them when that kind is switched off.
 * DryadArmorConfig is checked both when the graphic is picked and when deciding whether to draw.
 */
using Verse;

namespace HumanoidDryad
{
    public class PawnRenderNode_DryadArmor : PawnRenderNode
    {
        public PawnRenderNode_DryadArmor(Pawn pawn, PawnRenderNodeProperties props, PawnRenderTree tree) : base(pawn, props, tree) { }

        public override Graphic GraphicFor(Pawn pawn)
        {
            if (pawn?.kindDef == null) return BaseContent.BadGraphic;

            if (!DryadArmorConfig.IsEnabled(pawn.kindDef.defName))
                return BaseContent.BadGraphic;

            // For the kind Dryad_Clawer this builds ".../GtypeArmor_Dryad_Clawer", so each enabled
            // kind needs a texture under that name.
            string texPath = "Things/Pawn/Animal/Apparel/GAS_Armor/GtypeArmor_" + pawn.kindDef.defName;
            return GraphicDatabase.Get<Graphic_Multi>(texPath, ShaderDatabase.Cutout);
        }
    }

    public class PawnRenderNodeWorker_DryadArmor : PawnRenderNodeWorker
    {
        public override bool CanDrawNow(PawnRenderNode node, PawnDrawParms parms)
        {
            if (!base.CanDrawNow(node, parms)) return false;

            Pawn pawn = parms.pawn;
            // Mirrors the node's check, so a disabled kind skips drawing instead of rendering the
            // placeholder graphic.
            if (pawn?.kindDef == null) return false;
            
            return DryadArmorConfig.IsEnabled(pawn.kindDef.defName);
        }
    }
}
