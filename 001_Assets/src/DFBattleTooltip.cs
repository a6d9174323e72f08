/*
 * Sets up a battle tooltip panel that looks up its child layers once, then lays them out and shows
 * them on each Refresh, and hides itself on tap. OnInitialize must run before Refresh, because
 * Refresh uses the fields that OnInitialize fills. Refresh picks one of two layouts from the
 * "onlyKR" check on PlayerProgress.mbt().
 */
using UnityEngine;
using Core;
using CompilerGenerated;

[System.Serializable]
public class DFBattleTooltip : JObject {

	private JObject mNormalLayer;
	private JObject mSkillLayer;
	private JObject mObtainTypeLayer;
	private JSprite mObtainIcon;
	private JObject mBattleTooltipText;
	private JObject mIconText;

	public DFBattleTooltip() {


	}

	public override void OnInitialize() {
		mNormalLayer = FindChild("Panel_TooltipTop");

		mSkillLayer = FindChild("Group_Content");

		mObtainTypeLayer = mSkillLayer.FindChild("Panel_OptionWithIcon2");
		// The cast throws InvalidCastException if the found child is not a JSprite.
		mObtainIcon	= (JSprite)mObtainTypeLayer.FindChild("Sprite_Green");

		mBattleTooltipText = mSkillLayer.FindChild("Text_BattleTooltipText");
		mIconText = mSkillLayer.FindChild("Text_BattleTooltipText2");

		// Registers HandleTap through __n1e41fa5a397c649fafed65ef, so the tooltip hides itself
		// when that callback fires.
		__n1e41fa5a397c649fafed65ef(new VoidCallback(HandleTap));
	
	}

	public virtual void Refresh(){

		mNormalLayer.SetAlpha(EmbeddedResourceLoader.ste(7233));
		SetVisible(true);

		mObtainIcon.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), "Currency");

		// Both branches keep the two text objects hidden. Only when this check passes is
		// mObtainTypeLayer shown.
		if (PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6("onlyKR")){
			mObtainTypeLayer.SetVisible(true);
			mObtainTypeLayer.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(7245), EmbeddedResourceLoader.bxn(7249), EmbeddedResourceLoader.bxn(7253), EmbeddedResourceLoader.bxn(7257)));

			mBattleTooltipText.SetVisible(false);
			mBattleTooltipText.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(7265), EmbeddedResourceLoader.bxn(7269), EmbeddedResourceLoader.bxn(7273), EmbeddedResourceLoader.bxn(7277)));
			mIconText.SetVisible(false);
			mIconText.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(7285), EmbeddedResourceLoader.bxn(7289), EmbeddedResourceLoader.bxn(7293), EmbeddedResourceLoader.bxn(7297)));

			mSkillLayer.SetSize(new Vector4(EmbeddedResourceLoader.bxn(7301), EmbeddedResourceLoader.bxn(7305), EmbeddedResourceLoader.bxn(7309), EmbeddedResourceLoader.bxn(7313)));
			// The base offset is fixed. Only the last component of the added vector varies, taken
			// from StringTable2.rki on __n7eddc22b5fb2e3edcb7fbd4f() and two loaded values.
			mSkillLayer.SetPosition( new Vector4 (0f,0.5f,0f,0f) + new Vector4 (200f,200f,0f, StringTable2.rki(__n7eddc22b5fb2e3edcb7fbd4f(), EmbeddedResourceLoader.bxn(7345), EmbeddedResourceLoader.bxn(7349))));
		}else{
			mObtainTypeLayer.SetVisible(false);
			mObtainTypeLayer.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(7357), EmbeddedResourceLoader.bxn(7361), EmbeddedResourceLoader.bxn(7365), EmbeddedResourceLoader.bxn(7369)));

			mBattleTooltipText.SetVisible(false);
			mIconText.SetVisible(false);

			mSkillLayer.SetSize(new Vector4(EmbeddedResourceLoader.bxn(7381), EmbeddedResourceLoader.bxn(7385), EmbeddedResourceLoader.bxn(7389), EmbeddedResourceLoader.bxn(7393)));
			mSkillLayer.SetPosition(new Vector4(EmbeddedResourceLoader.ste(7397), EmbeddedResourceLoader.ste(7401), EmbeddedResourceLoader.bxn(7405), EmbeddedResourceLoader.bxn(7409)) + new Vector4(EmbeddedResourceLoader.bxn(7413), EmbeddedResourceLoader.bxn(7417), EmbeddedResourceLoader.bxn(7421), StringTable2.rki(__n7eddc22b5fb2e3edcb7fbd4f(), EmbeddedResourceLoader.bxn(7425), EmbeddedResourceLoader.bxn(7429))));
		}

	}

	/// <summary>
	/// Only hides the tooltip. The next Refresh calls SetVisible(true) again.
	/// </summary>
	public virtual void HandleTap() {
		SetVisible(false);
	}
}
