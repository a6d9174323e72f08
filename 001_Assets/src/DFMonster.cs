/*
 * Drives one enemy on the board, both its look and its turn logic. Setup binds it to a StepTrigger
 * record, then sizes and places the sprite, HP meter, marker, element icon and action icons;
 * Release and OnDispose drop that binding. Incoming hits go through Apply, which filters damage by
 * the left and right effect counters, writes it to the record, sends it to DFHitManager and arms
 * timed flags. OnTick plays every flag-driven animation and turns forced updates off once none is
 * running. Intents are built by BuildActionState, cached in actionState and drawn by ApplyEffects,
 * while the nested coroutine classes run idle, delayed attack, flash and targeting sequences
 * guarded by a tick id.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;

[System.Serializable]
public partial class DFMonster : DFTarget
{
	[System.NonSerialized]
	public static float ATTACK_DURATION = EmbeddedResourceLoader.GetFloat(141380);

	[System.NonSerialized]
	private static float HIT_DURATION = EmbeddedResourceLoader.GetFloat(141384);

	[System.NonSerialized]
	private static float FADE_OUT_DURATION = EmbeddedResourceLoader.GetFloat(141388);

	[System.NonSerialized]
	private static float FLINCH_DURATION = EmbeddedResourceLoader.GetFloat(141392);

	[System.NonSerialized]
	private static float EFFECT_DURATION = EmbeddedResourceLoader.GetFloat(141396);

	[System.NonSerialized]
	private static float BASE_SCALE = EmbeddedResourceLoader.GetFloat(141400);

	/// <summary>
	/// Only handed to runningSkill in Setup; nothing else in this class reads it.
	/// </summary>
	private DFBoardMaster board;

	/// <summary>
	/// Play and Apply dereference this without a null check, so SetHitManager has to run before any
	/// hit reaches this monster.
	/// </summary>
	private DFHitManager hitManager;

	/// <summary>
	/// Used only when a hit or Defeat leaves the record defeated, to spawn drops at the monster's
	/// screen position.
	/// </summary>
	private DFBoardItemManager boardItems;

	/// <summary>
	/// Main animated sprite. Nearly every method touches it, so OnInitialize has to find it before
	/// Setup or the first tick.
	/// </summary>
	private JAnimatedSprite partyMemberImage;

	private JSprite effectSprite;

	/// <summary>
	/// An alias, not a third meter: Setup points it at hpBar for two grid sizes and at
	/// monsterHpMeter for all others. Resume, Retreat, SetHp, Apply and Defeat use it directly, so
	/// they rely on a completed Setup.
	/// </summary>
	private DFPartyHPMeter hpMeter;

	private DFPartyHPMeter monsterHpMeter;

	private DFPartyHPMeter hpBar;

	private JSprite elementIcon;

	/// <summary>
	/// Stun ring sprites, spaced evenly by UpdateStunRing. OnInitialize allocates the array only
	/// when the container child exists. Setup, ChangeSprite, SetVolume, ResetAfterHit and OnTick
	/// loop over it directly, so those paths assume the child was found.
	/// </summary>
	private JSprite[] particles;

	/// <summary>
	/// Intent icons drawn by ApplyEffects. A slot stays null when its numbered child is missing,
	/// which is why every loop checks the slot before using it.
	/// </summary>
	private JSprite[] actionIcons;

	/// <summary>
	/// The record this view is bound to; null before Setup and after Release or OnDispose.
	/// GetHealth, GetCount, GetCurrentHp and most other readers dereference it unguarded; only
	/// GetMaxHealth falls back to a loaded value.
	/// </summary>
	private StepTrigger monsterData;

	/// <summary>
	/// Prefix that PlayAnimation puts in front of every clip name. Setup and ChangeSprite set it to
	/// the sprite name, and SwapAnimations replaces it with a different prefix.
	/// </summary>
	private string animationPrefix;

	private float spriteScale;

	private bool hitFlashing;

	/// <summary>
	/// hitTimer counts up against hitDuration during the hit flash. The pulse branch in OnTick
	/// reads and advances the same hitTimer, so the two share one clock.
	/// </summary>
	private float hitDuration;

	private float hitTimer;

	private bool pulsing;

	private float pulseDuration;

	private bool wobbling;

	/// <summary>
	/// Advanced by deltaTime times a speed that depends on progress, so the wobble does not run at
	/// a constant rate. It is reset when the wobble finishes.
	/// </summary>
	private float wobbleTimer;

	private bool flinching;

	private float flinchTimer;

	private bool dying;

	private float deathTimer;

	private float deathDuration;

	/// <summary>
	/// Set at the end of a Setup that found its animation library, and cleared by Release and
	/// OnDispose. IsReady and IsActive2 read it.
	/// </summary>
	private bool isSetUp;

	private bool hitReset;

	private bool isElite;

	/// <summary>
	/// While set, OnScreenPositionChanged leaves the depth alone.
	/// </summary>
	private bool positionLocked;

	private JSprite marker;

	/// <summary>
	/// isShown records Show and Hide, and iconsReady is set once the icons have faded in. The
	/// marker appears only when both hold, so whichever of Show or IdleCoroutine finishes last
	/// reveals it.
	/// </summary>
	private bool isShown;

	private bool iconsReady;

	/// <summary>
	/// Object spawned from SpriteCache. ShowEffect spawns it at most once, HideEffect only
	/// deactivates it, and only ReleaseEffect despawns it and clears the field.
	/// </summary>
	private GameObject effectObject;

	private float stunTimer;

	/// <summary>
	/// BuildActionState and TargetCoroutine both increase this counter. BuildActionState compares
	/// it with the level's turn limit, and DelayCoroutine treats any change to it as a sign that
	/// its turn has passed.
	/// </summary>
	private int turnCounter;

	/// <summary>
	/// While either counter is above its threshold, Play and Apply reshape incoming damage.
	/// BuildActionState counts them down one build at a time, StartLeftEffect and StartRightEffect
	/// reload them from the level config, and the Stop methods reset them.
	/// </summary>
	private int rightEffectTurns;

	private int leftEffectTurns;

	private bool stunned;

	private bool suspended;

	private GameObject leftEffect;

	private Transform leftEffectTransform;

	private GameObject rightEffect;

	private Transform rightEffectTransform;

	private bool leftEffectGrowing;

	private bool leftEffectShrinking;

	private float leftEffectTimer;

	private float leftEffectScale;

	private bool rightEffectGrowing;

	private bool rightEffectShrinking;

	private float rightEffectTimer;

	private float rightEffectScale;

	/// <summary>
	/// Tween added by Pause. It is kept so a second Pause can remove it first, and ClearPauseTween
	/// nulls it when the tween completes.
	/// </summary>
	private TimingState pauseTween;

	private bool special;

	private bool animationsSwapped;

	/// <summary>
	/// Child sprites and callback set by SwapAnimations. When a defeat happens while
	/// animationsSwapped holds, Apply hides swapSpriteB and calls swapCallback.
	/// </summary>
	private JAnimatedSprite swapSpriteA;

	private JAnimatedSprite swapSpriteB;

	private Boo.Lang.ICallable swapCallback;

	private bool looping;

	private bool persistent;

	/// <summary>
	/// When non-null, this replaces the computed intent. GetActionState returns it, ApplyEffects
	/// copies it into actionState, and BuildActionState returns it while still advancing
	/// turnCounter.
	/// </summary>
	private Dictionary<string, object> forcedState;

	/// <summary>
	/// When set, Apply lifts hit points that fall to or below one fraction of max hp back up to
	/// another fraction of max hp, so the monster survives the hit.
	/// </summary>
	private bool autoTarget;

	/// <summary>
	/// One-shot callback: Show calls it and then clears it.
	/// </summary>
	private Boo.Lang.ICallable completionCallback;

	/// <summary>
	/// The pattern being consumed and the next position in it. GetActionPattern picks a new
	/// weighted pattern once the index runs past the end.
	/// </summary>
	private string[] currentPattern;

	private int patternIndex;

	/// <summary>
	/// Cached intent for the current turn. ApplyEffects or GetActionState build it when it is null,
	/// and it is rebuilt only after ClearActionState sets it to null.
	/// </summary>
	private Dictionary<string, object> actionState;

	/// <summary>
	/// Whether action icons may be shown at all; ApplyEffects also requires iconsReady before
	/// showing one.
	/// </summary>
	private bool iconsEnabled;

	/// <summary>
	/// Optional child component, left null when the child is missing. HasSkill, Setup and
	/// ReleaseEffect check for that before using it.
	/// </summary>
	private DFMonsterRunningSkill runningSkill;

	public DFMonster()
	{
		// Defaults are read from EmbeddedResourceLoader at construction. Setup overwrites
		// spriteScale and iconsEnabled again for each bound record.
		spriteScale = EmbeddedResourceLoader.GetFloat(141372);
		iconsEnabled = EmbeddedResourceLoader.GetInt(141376) != 0;
	}

	public override void OnInitialize()
	{
		// Children are looked up by name. Lookups written with "as" give null for a child of the
		// wrong type, while the direct casts below throw InvalidCastException instead.
		partyMemberImage = FindChild(SecondaryResourceLoader.GetString(170742)) as JAnimatedSprite;
		monsterHpMeter = FindChild(SecondaryResourceLoader.GetString(7860)) as DFPartyHPMeter;
		hpBar = FindChild(SecondaryResourceLoader.GetString(170757)) as DFPartyHPMeter;
		elementIcon = (JSprite)FindChild(SecondaryResourceLoader.GetString(170782));
		effectSprite = (JSprite)FindChild(SecondaryResourceLoader.GetString(7751));
		marker = (JSprite)FindChild(SecondaryResourceLoader.GetString(7917));
		int i;
		// The particle array is created only if this container child exists. Each slot is found by
		// appending its index to a name prefix.
		if (FindChild(SecondaryResourceLoader.GetString(7944)) != null)
		{
			particles = new JSprite[EmbeddedResourceLoader.GetInt(138836)];
			for (i = EmbeddedResourceLoader.GetInt(138840); i < particles.Length; i += EmbeddedResourceLoader.GetInt(138844))
			{
				particles[i] = (JSprite)FindChild(SecondaryResourceLoader.GetString(7955) + i);
			}
		}
		// Same scheme for the action icons. A slot whose numbered child is missing stays null, and
		// later loops skip it.
		if (FindChild(SecondaryResourceLoader.GetString(170797)) != null)
		{
			actionIcons = new JSprite[EmbeddedResourceLoader.GetInt(138848)];
			for (i = EmbeddedResourceLoader.GetInt(138852); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(138856))
			{
				actionIcons[i] = (JSprite)FindChild(SecondaryResourceLoader.GetString(170822) + i);
			}
		}
		// A missing child casts to null here, which leaves the skill path off instead of failing.
		runningSkill = (DFMonsterRunningSkill)FindChild(SecondaryResourceLoader.GetString(170845));
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(138860) != 0);
	}

	public virtual void SetBoardMaster(DFBoardMaster boardMaster)
	{
		board = boardMaster;
	}

	public virtual void SetHitManager(DFHitManager manager)
	{
		hitManager = manager;
	}

	public virtual void SetBoardItemManager(DFBoardItemManager itemManager)
	{
		boardItems = itemManager;
	}

	public virtual void OnScreenPositionChanged(Vector2 position)
	{
		if (positionLocked)
		{
			return;
		}
		// Depth is the screen y divided by one loaded value minus another, so sprite order follows
		// vertical position. Only z changes; x and y are written back unchanged.
		float depth = position.y / EmbeddedResourceLoader.GetInt(138864) - EmbeddedResourceLoader.GetFloat(138868);
		Vector3 localPosition = cachedTransform.localPosition;
		localPosition.z = depth;
		cachedTransform.localPosition = localPosition;
	}


	public virtual void PlayAlert()
	{
		PlaySoundCue();
		// The sound plays at once; the flash then runs as a coroutine over two EFFECT_DURATION
		// spans.
		StartCoroutine_Auto(FlashRoutine());
	}

	public virtual void LockPosition()
	{
		positionLocked = EmbeddedResourceLoader.GetInt(138872) != 0;
	}

	public virtual void UnlockPosition()
	{
		positionLocked = EmbeddedResourceLoader.GetInt(138876) != 0;
	}

	public override void OnDispose()
	{
		// Drops the bound record and resets flags and callbacks from loaded values, so a later
		// Setup starts clean. Meters and sprites keep their current state.
		monsterData = null;
		isSetUp = EmbeddedResourceLoader.GetInt(138880) != 0;
		animationPrefix = null;
		hitFlashing = EmbeddedResourceLoader.GetInt(138884) != 0;
		pulsing = EmbeddedResourceLoader.GetInt(138888) != 0;
		wobbling = EmbeddedResourceLoader.GetInt(138892) != 0;
		flinching = EmbeddedResourceLoader.GetInt(138896) != 0;
		dying = EmbeddedResourceLoader.GetInt(138900) != 0;
		special = EmbeddedResourceLoader.GetInt(138904) != 0;
		animationsSwapped = EmbeddedResourceLoader.GetInt(138908) != 0;
		looping = EmbeddedResourceLoader.GetInt(138912) != 0;
		forcedState = null;
		actionState = null;
		autoTarget = EmbeddedResourceLoader.GetInt(138916) != 0;
		pauseTween = null;
		hitReset = EmbeddedResourceLoader.GetInt(138920) != 0;
		completionCallback = null;
		iconsEnabled = EmbeddedResourceLoader.GetInt(138924) != 0;
	}

	public virtual tk2dSpriteAnimation GetSpriteAnimation()
	{
		// Needs OnInitialize to have found the main sprite.
		return partyMemberImage.GetLibrary();
	}

	public override JAnimatedSprite GetSprite()
	{
		return partyMemberImage;
	}

	public override Vector2 GetPosition2()
	{
		// Returns the main sprite's extents, which are a size, not a location.
		return partyMemberImage.GetExtents();
	}

	public virtual void Setup(StepTrigger trigger, bool animate)
	{
		// The record is bound first so every later step can read it. ClearEffects then drops any
		// tweens left from the previous use.
		monsterData = trigger;
		ClearEffects();
		bool elite = monsterData.IsElite();
		// Instances are reused after Release, so per-encounter state is reset here. Without this,
		// stun, effect turns, swap state, forced intent and callbacks from the last monster would
		// carry over.
		stunned = EmbeddedResourceLoader.GetInt(138928) != 0;
		suspended = EmbeddedResourceLoader.GetInt(138932) != 0;
		turnCounter = EmbeddedResourceLoader.GetInt(138936);
		rightEffectTurns = EmbeddedResourceLoader.GetInt(138940);
		leftEffectTurns = EmbeddedResourceLoader.GetInt(138944);
		leftEffect = null;
		leftEffectTransform = null;
		leftEffectGrowing = EmbeddedResourceLoader.GetInt(138948) != 0;
		leftEffectShrinking = EmbeddedResourceLoader.GetInt(138952) != 0;
		rightEffect = null;
		rightEffectTransform = null;
		rightEffectGrowing = EmbeddedResourceLoader.GetInt(138956) != 0;
		rightEffectShrinking = EmbeddedResourceLoader.GetInt(138960) != 0;
		animationsSwapped = EmbeddedResourceLoader.GetInt(138964) != 0;
		looping = EmbeddedResourceLoader.GetInt(138968) != 0;
		persistent = EmbeddedResourceLoader.GetInt(138972) != 0;
		forcedState = null;
		actionState = null;
		autoTarget = EmbeddedResourceLoader.GetInt(138976) != 0;
		pauseTween = null;
		hitReset = EmbeddedResourceLoader.GetInt(138980) != 0;
		completionCallback = null;
		iconsEnabled = EmbeddedResourceLoader.GetInt(138984) != 0;
		int i;
		// Every stun particle loses its tweens and takes a loaded visibility before the ring is
		// needed again.
		for (i = EmbeddedResourceLoader.GetInt(138988); i < particles.Length; i += EmbeddedResourceLoader.GetInt(138996))
		{
			particles[i].ClearEffects();
			particles[i].SetVisible(EmbeddedResourceLoader.GetInt(138992) != 0);
		}
		for (i = EmbeddedResourceLoader.GetInt(139000); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(139008))
		{
			if (actionIcons[i] != null)
			{
				actionIcons[i].SetVisible(EmbeddedResourceLoader.GetInt(139004) != 0);
			}
		}
		// The base clip is the sprite name plus a fixed suffix, played from the library that
		// SpriteCache returns for that name.
		string spriteName = monsterData.GetSpriteName();
		animationPrefix = spriteName;
		tk2dSpriteAnimation library = SpriteCache.GetInstance().GetAnimation(spriteName);
		partyMemberImage.PlayClip(spriteName + SecondaryResourceLoader.GetString(5067), library, EmbeddedResourceLoader.GetInt(139012) != 0);
		partyMemberImage.SetColor(new Color(EmbeddedResourceLoader.GetInt(139016), EmbeddedResourceLoader.GetInt(139020), EmbeddedResourceLoader.GetInt(139024)));
		partyMemberImage.transform.localRotation = Quaternion.identity;
		partyMemberImage.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(139028), EmbeddedResourceLoader.GetInt(139032)));
		SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(139036), EmbeddedResourceLoader.GetInt(139040)));
		// The sprite is measured at BASE_SCALE so the fit ratios below are relative to that base.
		partyMemberImage.SetScale(new Vector3(BASE_SCALE, BASE_SCALE, BASE_SCALE));
		Vector2 extents = partyMemberImage.GetExtents();
		// Each axis ratio is a target size over the measured extent. Two grid sizes get extra
		// multipliers before the smaller ratio is chosen.
		float scaleX = EmbeddedResourceLoader.GetFloat(139044) / extents.x;
		float scaleY = EmbeddedResourceLoader.GetFloat(139048) / extents.y;
		if (monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(139052), EmbeddedResourceLoader.GetInt(139056)))
		{
			scaleX *= EmbeddedResourceLoader.GetFloat(139060);
			scaleY *= EmbeddedResourceLoader.GetFloat(139064);
		}
		else if (monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(139068), EmbeddedResourceLoader.GetInt(139072)))
		{
			scaleX *= EmbeddedResourceLoader.GetFloat(139076);
			scaleY *= EmbeddedResourceLoader.GetFloat(139080);
		}
		// Taking the smaller ratio keeps the aspect and makes the sprite fit both bounds. For
		// example, ratios 2 and 1.5 with a record scale of 1 give 1.5 times BASE_SCALE. extents is
		// scaled by the same factor so the later height offset uses the final size.
		spriteScale = BASE_SCALE * Mathf.Min(scaleX, scaleY) * monsterData.GetScale();
		extents *= Mathf.Min(scaleX, scaleY) * monsterData.GetScale();
		partyMemberImage.SetScale(new Vector3(spriteScale, spriteScale, spriteScale));
		// With no library, the error is logged and everything below is skipped. Meters, icons,
		// isSetUp and hpMeter then keep whatever they held before.
		if (library == null)
		{
			Debug.LogError(SecondaryResourceLoader.GetString(170888) + spriteName);
			return;
		}
		PlayAnimation(SecondaryResourceLoader.GetString(4479));
		monsterHpMeter.SetVisible(EmbeddedResourceLoader.GetInt(139084) != 0);
		monsterHpMeter.ClearEffects();
		hpBar.SetVisible(EmbeddedResourceLoader.GetInt(139088) != 0);
		hpBar.ClearEffects();
		marker.SetVisible(EmbeddedResourceLoader.GetInt(139092) != 0);
		// hpMeter is chosen again below. iconsReady and isShown are reset, so the marker waits for
		// both IdleCoroutine and Show once more.
		hpMeter = null;
		iconsReady = EmbeddedResourceLoader.GetInt(139096) != 0;
		isShown = EmbeddedResourceLoader.GetInt(139100) != 0;
		// Two grid sizes use the bar meter. Its frame sprite depends on the elite flag, and its
		// width and horizontal position depend on whether the grid width matches a loaded value.
		// All other sizes use the plain meter. Each branch gives the action icons its own offset.
		if (monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(139104), EmbeddedResourceLoader.GetInt(139108)) || monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(139112), EmbeddedResourceLoader.GetInt(139116)))
		{
			hpMeter = hpBar;
			// Size and position are copied, only their z is changed, and both are written back at
			// the end of this branch.
			Vector4 size = hpMeter.GetSize();
			Vector4 position = hpMeter.GetPosition();
			JSlicedSprite frame = (JSlicedSprite)hpBar.FindChild(SecondaryResourceLoader.GetString(159407));
			if (elite)
			{
				frame.SetSprite3(SecondaryResourceLoader.GetString(170979));
				if (monsterData.GetGridSize().x == EmbeddedResourceLoader.GetInt(139120))
				{
					size.z = EmbeddedResourceLoader.GetInt(139124);
					position.z = EmbeddedResourceLoader.GetInt(139128);
				}
				else
				{
					size.z = EmbeddedResourceLoader.GetInt(139132);
					position.z = EmbeddedResourceLoader.GetInt(139136);
				}
			}
			else
			{
				frame.SetSprite3(SecondaryResourceLoader.GetString(171020));
				if (monsterData.GetGridSize().x == EmbeddedResourceLoader.GetInt(139140))
				{
					size.z = EmbeddedResourceLoader.GetInt(139144);
					position.z = EmbeddedResourceLoader.GetInt(139148);
				}
				else
				{
					size.z = EmbeddedResourceLoader.GetInt(139152);
					position.z = EmbeddedResourceLoader.GetInt(139156);
				}
			}
			for (i = EmbeddedResourceLoader.GetInt(139160); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(139172))
			{
				if (actionIcons[i] != null)
				{
					actionIcons[i].SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(139164), EmbeddedResourceLoader.GetInt(139168)));
				}
			}
			hpMeter.SetPosition(position);
			hpMeter.SetSize(size);
		}
		else
		{
			hpMeter = monsterHpMeter;
			for (i = EmbeddedResourceLoader.GetInt(139176); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(139188))
			{
				if (actionIcons[i] != null)
				{
					actionIcons[i].SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(139180), EmbeddedResourceLoader.GetInt(139184)));
				}
			}
		}
		// The pivot's y depends on one grid size. The marker is then placed relative to the chosen
		// meter using that pivot.
		Vector2 pivot = hpMeter.GetPivot();
		if (monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(139192), EmbeddedResourceLoader.GetInt(139196)))
		{
			pivot.y = EmbeddedResourceLoader.GetInt(139200);
		}
		else
		{
			pivot.y = EmbeddedResourceLoader.GetInt(139204);
		}
		marker.SetPosition(hpMeter.GetPosition() + new Vector4(EmbeddedResourceLoader.GetInt(139208), EmbeddedResourceLoader.GetInt(139212), pivot.x / EmbeddedResourceLoader.GetInt(139216), pivot.y + EmbeddedResourceLoader.GetInt(139220)));
		// The icon takes the meter's depth so the two sort together. Three element strings map to
		// sprites; any other non-null element keeps the sprite the icon already had.
		string element = trigger.GetElement();
		if (element != null)
		{
			float depth = hpMeter.cachedTransform.localPosition.z;
			Vector3 iconPosition = elementIcon.cachedTransform.localPosition;
			iconPosition.z = depth;
			elementIcon.cachedTransform.localPosition = iconPosition;
			elementIcon.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(139224), EmbeddedResourceLoader.GetInt(139228), EmbeddedResourceLoader.GetInt(139232)));
			if (element == SecondaryResourceLoader.GetString(11058))
			{
				elementIcon.SetSprite5(SecondaryResourceLoader.GetString(114430));
			}
			else if (element == SecondaryResourceLoader.GetString(11080))
			{
				elementIcon.SetSprite5(SecondaryResourceLoader.GetString(114505));
			}
			else if (element == SecondaryResourceLoader.GetString(14782))
			{
				elementIcon.SetSprite5(SecondaryResourceLoader.GetString(114488));
			}
			Vector2 iconSize = elementIcon.GetDimensions();
			// The icon is placed from the meter position and pivot, offset by its own dimensions
			// divided by loaded factors.
			elementIcon.SetPosition(hpMeter.GetPosition() + new Vector4(EmbeddedResourceLoader.GetInt(139236), EmbeddedResourceLoader.GetInt(139240), pivot.x - iconSize.x / EmbeddedResourceLoader.GetFloat(139244), pivot.y + iconSize.y / EmbeddedResourceLoader.GetFloat(139248) + EmbeddedResourceLoader.GetInt(139252)));
		}
		elementIcon.SetVisible(EmbeddedResourceLoader.GetInt(139256) != 0);
		isElite = elite;
		// With animate set, the monster starts from a loaded alpha and a ScaleTween runs.
		// Otherwise visibility and alpha are set directly.
		if (animate)
		{
			SetAlpha(EmbeddedResourceLoader.GetInt(139260));
			SetVisible(EmbeddedResourceLoader.GetInt(139264) != 0);
			AddEffect(new ScaleTween(EmbeddedResourceLoader.GetInt(139268), EmbeddedResourceLoader.GetInt(139272), EmbeddedResourceLoader.GetFloat(139276)));
		}
		else
		{
			SetVisible(EmbeddedResourceLoader.GetInt(139280) != 0);
			SetAlpha(EmbeddedResourceLoader.GetInt(139284));
		}
		partyMemberImage.SetAlpha(EmbeddedResourceLoader.GetInt(139288));
		effectSprite.ClearEffects();
		effectSprite.SetVisible(EmbeddedResourceLoader.GetInt(139292) != 0);
		effectSprite.SetAlpha(EmbeddedResourceLoader.GetInt(139296));
		float heightOffset;
		// Vertical placement differs between the two bar grid sizes and all others. Both lift the
		// sprite by the scaled height minus a base, divided by a factor, and both place and scale
		// the effect sprite.
		if (trigger.GetGridSize() != new Vector2(EmbeddedResourceLoader.GetInt(139304), EmbeddedResourceLoader.GetInt(139308)) && trigger.GetGridSize() != new Vector2(EmbeddedResourceLoader.GetInt(139312), EmbeddedResourceLoader.GetInt(139316)))
		{
			heightOffset = (extents.y - EmbeddedResourceLoader.GetInt(139320)) / EmbeddedResourceLoader.GetInt(139324);
			partyMemberImage.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(139328), EmbeddedResourceLoader.GetInt(139332), EmbeddedResourceLoader.GetInt(139336), EmbeddedResourceLoader.GetInt(139340) + heightOffset));
			effectSprite.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(139344), EmbeddedResourceLoader.GetInt(139348), EmbeddedResourceLoader.GetInt(139352), EmbeddedResourceLoader.GetInt(139356)));
			effectSprite.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(139360), EmbeddedResourceLoader.GetInt(139364), EmbeddedResourceLoader.GetInt(139368)));
		}
		else
		{
			heightOffset = (extents.y - EmbeddedResourceLoader.GetFloat(139372)) / EmbeddedResourceLoader.GetInt(139376);
			partyMemberImage.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(139380), EmbeddedResourceLoader.GetInt(139384), EmbeddedResourceLoader.GetInt(139388), EmbeddedResourceLoader.GetInt(139392) + heightOffset));
			effectSprite.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(139396), EmbeddedResourceLoader.GetInt(139400), EmbeddedResourceLoader.GetInt(139404), EmbeddedResourceLoader.GetInt(139408)));
			effectSprite.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(139412), EmbeddedResourceLoader.GetInt(139416), EmbeddedResourceLoader.GetInt(139420)));
		}
		// The meter's maximum comes from the record, and the meter animates to the current hp over
		// a loaded duration.
		hpMeter.SetVisible(EmbeddedResourceLoader.GetInt(139424) != 0);
		hpMeter.SetMaxValue(monsterData.GetMaxHp());
		hpMeter.AnimateTo(monsterData.GetHp(), EmbeddedResourceLoader.GetInt(139428));
		// isSetUp is set just before ApplyEffects. Because actionState was cleared above,
		// ApplyEffects builds this turn's intent, and that build normally advances turnCounter.
		isSetUp = EmbeddedResourceLoader.GetInt(139432) != 0;
		ApplyEffects();
		// Swap sprites left from an earlier SwapAnimations get loaded visibilities here.
		if (swapSpriteB != null)
		{
			swapSpriteB.SetVisible(EmbeddedResourceLoader.GetInt(139436) != 0);
		}
		if (swapSpriteA != null)
		{
			swapSpriteA.SetVisible(EmbeddedResourceLoader.GetInt(139440) != 0);
		}
		// The skill starts only when the config names one and the child component exists. It reads
		// board, so SetBoardMaster has to come first.
		if (trigger.GetConfig().GetSkillId() != null && runningSkill != null)
		{
			runningSkill.SetBoard(board);
			runningSkill.Begin(this);
		}
	}

	public virtual void SetEnabled(bool enabled)
	{
		// The flag is stored first so that later ApplyEffects, Resume and IdleCoroutine calls also
		// respect it.
		iconsEnabled = enabled;
		for (int i = EmbeddedResourceLoader.GetInt(139444); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(139448))
		{
			if (actionIcons[i] != null)
			{
				actionIcons[i].SetVisible(iconsEnabled);
			}
		}
	}

	public virtual void ApplyEffects()
	{
		int i;
		bool chargeShown = EmbeddedResourceLoader.GetInt(139460) != 0;
		// A forced state always wins. Otherwise the cached state is reused and built only when
		// missing, and that build consumes a turn through BuildActionState.
		if (forcedState == null)
		{
			if (actionState == null)
			{
				actionState = BuildActionState();
			}
		}
		else
		{
			actionState = forcedState;
		}
		if (actionState == null)
		{
			return;
		}
		Dictionary<string, float>[] actions = null;
		// The action array is read with "as", so a value of any other type gives null and leaves
		// the icons untouched.
		if (actionState.ContainsKey(SecondaryResourceLoader.GetString(12459)))
		{
			actions = actionState[SecondaryResourceLoader.GetString(12459)] as Dictionary<string, float>[];
		}
		if (actions != null)
		{
			// Icons past the end of the array get the blank sprite and a loaded visibility. Each
			// icon that has an action shows only when both iconsEnabled and iconsReady hold.
			for (i = EmbeddedResourceLoader.GetInt(139464); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(139476))
			{
				if (actionIcons[i] == null)
				{
					continue;
				}
				if (i < actions.Length)
				{
					Dictionary<string, float> action = actions[i];
					actionIcons[i].SetVisible(iconsEnabled && iconsReady);
					// The first key found decides the sprite. The fourth key's sprite goes only to
					// the first icon that has it: chargeShown then sends later icons on, and the
					// fifth key's sprite is also skipped once that has happened.
					if (action.ContainsKey(SecondaryResourceLoader.GetString(12474)))
					{
						actionIcons[i].SetSprite5(SecondaryResourceLoader.GetString(171061));
					}
					else if (action.ContainsKey(SecondaryResourceLoader.GetString(12552)))
					{
						actionIcons[i].SetSprite5(SecondaryResourceLoader.GetString(171108));
					}
					else if (action.ContainsKey(SecondaryResourceLoader.GetString(12610)))
					{
						actionIcons[i].SetSprite5(SecondaryResourceLoader.GetString(171163));
					}
					else if (action.ContainsKey(SecondaryResourceLoader.GetString(7964)) && !chargeShown)
					{
						actionIcons[i].SetSprite5(SecondaryResourceLoader.GetString(171208));
						chargeShown = EmbeddedResourceLoader.GetInt(139468) != 0;
					}
					else if (action.ContainsKey(SecondaryResourceLoader.GetString(12735)) && !chargeShown)
					{
						actionIcons[i].SetSprite5(SecondaryResourceLoader.GetString(171251));
					}
					else
					{
						actionIcons[i].SetSprite5(SecondaryResourceLoader.GetString(8313));
					}
				}
				else
				{
					actionIcons[i].SetSprite5(SecondaryResourceLoader.GetString(8313));
					actionIcons[i].SetVisible(EmbeddedResourceLoader.GetInt(139472) != 0);
				}
			}
		}
		// When the remaining-turn count is zero, every icon takes a loaded visibility. Then one
		// fixed slot gets the limit sprite and follows iconsEnabled && iconsReady.
		if (actionState.ContainsKey(SecondaryResourceLoader.GetString(12940)))
		{
			int remaining = DefaultOptions.ToInt(actionState[SecondaryResourceLoader.GetString(12940)]);
			if (remaining == 0)
			{
				for (i = EmbeddedResourceLoader.GetInt(139480); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(139488))
				{
					if (actionIcons[i] != null)
					{
						actionIcons[i].SetVisible(EmbeddedResourceLoader.GetInt(139484) != 0);
					}
				}
				if (actionIcons[EmbeddedResourceLoader.GetInt(139492)] != null)
				{
					actionIcons[EmbeddedResourceLoader.GetInt(139496)].SetVisible(iconsEnabled && iconsReady);
					actionIcons[EmbeddedResourceLoader.GetInt(139500)].SetSprite5(SecondaryResourceLoader.GetString(171296));
				}
			}
		}
	}

	public virtual void ChangeSprite(string spriteName)
	{
		// Resets status the way Setup does and restarts the base clip for the new name. It keeps
		// the record, the hpMeter choice, the intent cache and callbacks, and it uses BASE_SCALE
		// without refitting to the grid.
		stunned = EmbeddedResourceLoader.GetInt(139504) != 0;
		suspended = EmbeddedResourceLoader.GetInt(139508) != 0;
		turnCounter = EmbeddedResourceLoader.GetInt(139512);
		rightEffectTurns = EmbeddedResourceLoader.GetInt(139516);
		leftEffectTurns = EmbeddedResourceLoader.GetInt(139520);
		leftEffect = null;
		leftEffectTransform = null;
		leftEffectGrowing = EmbeddedResourceLoader.GetInt(139524) != 0;
		leftEffectShrinking = EmbeddedResourceLoader.GetInt(139528) != 0;
		rightEffect = null;
		rightEffectTransform = null;
		rightEffectGrowing = EmbeddedResourceLoader.GetInt(139532) != 0;
		rightEffectShrinking = EmbeddedResourceLoader.GetInt(139536) != 0;
		animationsSwapped = EmbeddedResourceLoader.GetInt(139540) != 0;
		looping = EmbeddedResourceLoader.GetInt(139544) != 0;
		persistent = EmbeddedResourceLoader.GetInt(139548) != 0;
		for (int i = EmbeddedResourceLoader.GetInt(139552); i < particles.Length; i += EmbeddedResourceLoader.GetInt(139560))
		{
			particles[i].ClearEffects();
			particles[i].SetVisible(EmbeddedResourceLoader.GetInt(139556) != 0);
		}
		animationPrefix = spriteName;
		tk2dSpriteAnimation library = SpriteCache.GetInstance().GetAnimation(spriteName);
		partyMemberImage.PlayClip(spriteName + SecondaryResourceLoader.GetString(5067), library, EmbeddedResourceLoader.GetInt(139564) != 0);
		partyMemberImage.SetColor(new Color(EmbeddedResourceLoader.GetInt(139568), EmbeddedResourceLoader.GetInt(139572), EmbeddedResourceLoader.GetInt(139576)));
		partyMemberImage.transform.localRotation = Quaternion.identity;
		partyMemberImage.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(139580), EmbeddedResourceLoader.GetInt(139584)));
		partyMemberImage.SetAlpha(EmbeddedResourceLoader.GetInt(139588));
		partyMemberImage.SetScale(new Vector3(BASE_SCALE, BASE_SCALE, BASE_SCALE));
		partyMemberImage.ClearEffects();
		partyMemberImage.SetVisible(EmbeddedResourceLoader.GetInt(139592) != 0);
		// Both meters, the marker and the effect sprite lose their tweens and take loaded
		// visibilities. hpMeter is not chosen again here.
		monsterHpMeter.SetVisible(EmbeddedResourceLoader.GetInt(139596) != 0);
		monsterHpMeter.ClearEffects();
		hpBar.SetVisible(EmbeddedResourceLoader.GetInt(139600) != 0);
		hpBar.ClearEffects();
		marker.SetVisible(EmbeddedResourceLoader.GetInt(139604) != 0);
		effectSprite.ClearEffects();
		effectSprite.SetVisible(EmbeddedResourceLoader.GetInt(139608) != 0);
	}

	public virtual void PlayAnimation(string animationName)
	{
		// The frame rate defaults to one loaded value. The animation name that Play, Apply,
		// SetVolume and Reset pass gets another. The clip name is the prefix, a separator and the
		// animation name.
		float fps = EmbeddedResourceLoader.GetInt(139612);
		if (animationName == SecondaryResourceLoader.GetString(4470))
		{
			fps = EmbeddedResourceLoader.GetInt(139616);
		}
		partyMemberImage.PlayClip(animationPrefix + SecondaryResourceLoader.GetString(1288) + animationName);
		partyMemberImage.SetClipFps(fps);
	}

	public override void Resume()
	{
		// Fades in the meter, the marker (only when shown), the element icon (only when there is
		// one) and every present icon, each with a ScaleTween after clearing old tweens. Needs a
		// completed Setup, since it uses hpMeter and monsterData.
		hpMeter.SetAlpha(EmbeddedResourceLoader.GetInt(139620));
		hpMeter.ClearEffects();
		hpMeter.SetVisible(EmbeddedResourceLoader.GetInt(139624) != 0);
		hpMeter.AddEffect(new ScaleTween((float)EmbeddedResourceLoader.GetInt(139628), (float)EmbeddedResourceLoader.GetInt(139632), EmbeddedResourceLoader.GetFloat(139636)));
		if (isShown)
		{
			marker.SetAlpha(EmbeddedResourceLoader.GetInt(139640));
			marker.ClearEffects();
			marker.SetVisible(EmbeddedResourceLoader.GetInt(139644) != 0);
			marker.AddEffect(new ScaleTween(EmbeddedResourceLoader.GetInt(139648), EmbeddedResourceLoader.GetInt(139652), EmbeddedResourceLoader.GetFloat(139656)));
			marker.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(139660), EmbeddedResourceLoader.GetInt(139664), EmbeddedResourceLoader.GetInt(139668), EmbeddedResourceLoader.GetInt(139672)));
		}
		if (monsterData.GetElement() != null)
		{
			elementIcon.ClearEffects();
			elementIcon.SetAlpha(EmbeddedResourceLoader.GetInt(139676));
			elementIcon.SetVisible(EmbeddedResourceLoader.GetInt(139680) != 0);
			elementIcon.AddEffect(new ScaleTween(EmbeddedResourceLoader.GetInt(139684), EmbeddedResourceLoader.GetInt(139688), EmbeddedResourceLoader.GetFloat(139692)));
		}
		for (int i = EmbeddedResourceLoader.GetInt(139696); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(139716))
		{
			if (actionIcons[i] == null)
			{
				continue;
			}
			actionIcons[i].ClearEffects();
			actionIcons[i].SetAlpha(EmbeddedResourceLoader.GetInt(139700));
			actionIcons[i].SetVisible(iconsEnabled);
			actionIcons[i].AddEffect(new ScaleTween(EmbeddedResourceLoader.GetInt(139704), EmbeddedResourceLoader.GetInt(139708), EmbeddedResourceLoader.GetFloat(139712)));
		}
		// iconsReady is set from a loaded value here, while IdleCoroutine sets it to true.
		iconsReady = EmbeddedResourceLoader.GetInt(139720) != 0;
	}

	public override void Show()
	{
		// Returns at once unless the player progress flag is present, leaving isShown and any
		// pending callback untouched.
		if (!PlayerProgress.GetInstance().HasFlag(SecondaryResourceLoader.GetString(131553)))
		{
			return;
		}
		isShown = EmbeddedResourceLoader.GetInt(139724) != 0;
		// The callback receives an argument array of loaded length and is then cleared, so it
		// fires at most once.
		if (completionCallback != null)
		{
			completionCallback.Call(new object[EmbeddedResourceLoader.GetInt(139728)]);
			completionCallback = null;
		}
		// The marker waits for the icons; IdleCoroutine shows it later if isShown is still set by
		// then.
		if (!iconsReady)
		{
			return;
		}
		marker.SetVisible(EmbeddedResourceLoader.GetInt(139732) != 0);
	}

	public virtual void SetCompletionCallback(Boo.Lang.ICallable callback)
	{
		completionCallback = callback;
	}

	public override void Hide()
	{
		// Hide only records the state and changes the marker; the meters and icons stay as they
		// are.
		isShown = EmbeddedResourceLoader.GetInt(139736) != 0;
		marker.SetVisible(EmbeddedResourceLoader.GetInt(139740) != 0);
	}

	public override bool IsVisible2()
	{
		// Reports Show/Hide state, not sprite visibility.
		return isShown;
	}

	public override bool IsEnabled()
	{
		// Returns the stun flag.
		return stunned;
	}

	private void UpdateStunRing(float time)
	{
		// The base angle grows with time. The step divides a full-turn value by the particle
		// count, so n particles sit evenly around the ring; with four particles, each is a quarter
		// of that value from the next.
		float baseAngle = time / EmbeddedResourceLoader.GetFloat(139744) * EmbeddedResourceLoader.GetFloat(139748);
		float angleStep = EmbeddedResourceLoader.GetFloat(139752) / particles.Length;
		float radius = EmbeddedResourceLoader.GetInt(139756);
		float flatten = EmbeddedResourceLoader.GetFloat(139760);
		float height = EmbeddedResourceLoader.GetInt(139764);
		if (monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(139768), EmbeddedResourceLoader.GetInt(139772)))
		{
			height = EmbeddedResourceLoader.GetInt(139776);
		}
		for (int i = EmbeddedResourceLoader.GetInt(139780); i < particles.Length; i += EmbeddedResourceLoader.GetInt(139792))
		{
			float angle = baseAngle + angleStep * i;
			float x = Mathf.Cos(angle);
			// Multiplying the sine by flatten squashes the circle into an ellipse. height raises
			// or lowers the ring, with a different value for one grid size.
			float y = Mathf.Sin(angle) * flatten;
			particles[i].SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(139784), EmbeddedResourceLoader.GetInt(139788), x * radius, y * radius + height));
		}
	}

	public virtual void Suspend()
	{
		// SetVolume returns early while this is set; Setup and ChangeSprite reset it.
		suspended = EmbeddedResourceLoader.GetInt(139796) != 0;
	}

	public virtual void SetColor(Color color)
	{
		partyMemberImage.SetColor(color);
	}

	public virtual float BeginFlinch()
	{
		// Starting a flinch clears the death tint and vice versa. OnTick checks flinching before
		// dying, so only one tint runs at a time.
		flinching = EmbeddedResourceLoader.GetInt(139800) != 0;
		dying = EmbeddedResourceLoader.GetInt(139804) != 0;
		flinchTimer = EmbeddedResourceLoader.GetInt(139808);
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(139812) != 0);
		return FLINCH_DURATION;
	}

	public virtual float BeginDeath(float duration)
	{
		// Returns the given duration unchanged so the caller can wait on it.
		dying = EmbeddedResourceLoader.GetInt(139816) != 0;
		flinching = EmbeddedResourceLoader.GetInt(139820) != 0;
		deathTimer = EmbeddedResourceLoader.GetInt(139824);
		deathDuration = duration;
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(139828) != 0);
		return duration;
	}

	public virtual int GetHealth()
	{
		return monsterData.GetHealth();
	}

	public virtual int GetMaxHealth()
	{
		// The only hp getter that handles a missing record.
		return monsterData != null ? monsterData.GetMaxHealth() : EmbeddedResourceLoader.GetInt(139832);
	}

	public virtual Dictionary<string, object> GetStateData()
	{
		return monsterData.GetStateData();
	}

	public override void Play(string effectName, int[] damages, Dictionary<string, int> elementDamages, bool showHit, bool playSound, bool ignoreEffects)
	{
		// Skipped while IsReady holds. Unlike Apply, Play never changes the record's hp; it only
		// reshapes the numbers and sends them to the hit manager.
		if (IsReady())
		{
			return;
		}
		int i;
		// While the left effect runs, every physical entry is replaced by a loaded value in a new
		// array, so the caller's array is left alone.
		if (leftEffectTurns > EmbeddedResourceLoader.GetInt(139836) && damages != null && !ignoreEffects)
		{
			int[] cleared = new int[damages.Length];
			for (i = EmbeddedResourceLoader.GetInt(139840); i < damages.Length; i += EmbeddedResourceLoader.GetInt(139848))
			{
				cleared[i] = EmbeddedResourceLoader.GetInt(139844);
			}
			damages = cleared;
		}
		if (elementDamages != null)
		{
			// While the right effect runs, each elemental entry is capped with Mathf.Min. Only
			// keys listed in GameConfig.OutKeys are copied, and all others are dropped.
			if (rightEffectTurns > EmbeddedResourceLoader.GetInt(139852) && !ignoreEffects)
			{
				Dictionary<string, int> reduced = new Dictionary<string, int>();
				for (i = EmbeddedResourceLoader.GetInt(139856); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.GetInt(139864))
				{
					if (elementDamages.ContainsKey(GameConfig.OutKeys[i]))
					{
						reduced[GameConfig.OutKeys[i]] = Mathf.Min(EmbeddedResourceLoader.GetInt(139860), elementDamages[GameConfig.OutKeys[i]]);
					}
				}
				elementDamages = reduced;
			}
			// The adjusted elemental values are summed into one bonus that is added to every
			// physical entry. For example, values 3 and 4 add 7 to the starting bonus, and that
			// total lands on each entry. Without the left-effect copy, this writes into the
			// caller's array.
			Dictionary<string, int> adjusted = GameConfig.GetInstance().AdjustElementDamage(elementDamages, EmbeddedResourceLoader.GetInt(139868) != 0, monsterData.GetElement(), EmbeddedResourceLoader.GetInt(139872));
			int bonus = EmbeddedResourceLoader.GetInt(139876);
			for (i = EmbeddedResourceLoader.GetInt(139880); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.GetInt(139884))
			{
				if (adjusted.ContainsKey(GameConfig.OutKeys[i]))
				{
					bonus += adjusted[GameConfig.OutKeys[i]];
				}
			}
			for (i = EmbeddedResourceLoader.GetInt(139888); damages != null && i < damages.Length; i += EmbeddedResourceLoader.GetInt(139892))
			{
				damages[i] = damages[i] + bonus;
			}
		}
		// The hit is shown at an offset from the screen position, and then the animation plays
		// whether or not any damage was given.
		hitManager.ProcessHit(GetScreenPosition() + new Vector2(EmbeddedResourceLoader.GetInt(139896), EmbeddedResourceLoader.GetInt(139900)), effectName, EmbeddedResourceLoader.GetInt(139904) != 0, damages, showHit, playSound, null);
		PlayAnimation(SecondaryResourceLoader.GetString(4470));
	}

	public override void Reset()
	{
		PlayAnimation(SecondaryResourceLoader.GetString(4470));
	}

	public override int GetCount()
	{
		return monsterData.GetHp();
	}

	private Dictionary<string, object> BuildActionState()
	{
		if (forcedState != null)
		{
			turnCounter += EmbeddedResourceLoader.GetInt(139948);
			return forcedState;
		}
		LevelConfig config = GetMonsterData().GetConfig();
		float totalWeight = EmbeddedResourceLoader.GetInt(139952);
		Dictionary<string, object> state = new Dictionary<string, object>();
		if (config.GetTurnLimit() > EmbeddedResourceLoader.GetInt(139956))
		{
			state[SecondaryResourceLoader.GetString(12940)] = config.GetTurnLimit() - turnCounter;
			if (config.GetTurnLimit() == turnCounter)
			{
				state[SecondaryResourceLoader.GetString(13073)] = EmbeddedResourceLoader.GetInt(139960) + config.GetLimitValue();
				return state;
			}
		}
		bool effectsExpiring = EmbeddedResourceLoader.GetInt(139964) != 0;
		if (rightEffectTurns == EmbeddedResourceLoader.GetInt(139968) || leftEffectTurns == EmbeddedResourceLoader.GetInt(139972))
		{
			effectsExpiring = EmbeddedResourceLoader.GetInt(139976) != 0;
		}
		if (rightEffectTurns <= EmbeddedResourceLoader.GetInt(139980) && leftEffectTurns <= EmbeddedResourceLoader.GetInt(139984) && !effectsExpiring)
		{
			if (Random.value < config.GetPrimaryChance())
			{
				state[SecondaryResourceLoader.GetString(12854)] = EmbeddedResourceLoader.GetInt(139988);
			}
		}
		else if (rightEffectTurns > EmbeddedResourceLoader.GetInt(139992))
		{
			rightEffectTurns -= EmbeddedResourceLoader.GetInt(139996);
			if (rightEffectTurns <= EmbeddedResourceLoader.GetInt(140000))
			{
				state[SecondaryResourceLoader.GetString(12414)] = EmbeddedResourceLoader.GetInt(140004);
			}
		}
		if (leftEffectTurns <= EmbeddedResourceLoader.GetInt(140008) && rightEffectTurns <= EmbeddedResourceLoader.GetInt(140012) && !effectsExpiring && !state.ContainsKey(SecondaryResourceLoader.GetString(12854)))
		{
			if (Random.value < config.GetSecondaryChance())
			{
				state[SecondaryResourceLoader.GetString(12764)] = EmbeddedResourceLoader.GetInt(140016);
			}
		}
		else if (leftEffectTurns > EmbeddedResourceLoader.GetInt(140020))
		{
			leftEffectTurns -= EmbeddedResourceLoader.GetInt(140024);
			if (leftEffectTurns <= EmbeddedResourceLoader.GetInt(140028))
			{
				state[SecondaryResourceLoader.GetString(12367)] = EmbeddedResourceLoader.GetInt(140032);
			}
		}
		int count = config.GetActionCount();
		Dictionary<string, float>[] actions = new Dictionary<string, float>[count];
		bool chargeUsed = EmbeddedResourceLoader.GetInt(140036) != 0;
		int i;
		if (!config.HasPatterns())
		{
			totalWeight += EmbeddedResourceLoader.GetInt(140040);
			totalWeight += config.GetFirstWeight();
			totalWeight += config.GetSecondWeight();
			totalWeight += config.GetThirdWeight();
			totalWeight += config.GetFourthWeight();
			for (i = EmbeddedResourceLoader.GetInt(140044); i < count; i += EmbeddedResourceLoader.GetInt(140092))
			{
				float roll = Random.value * totalWeight;
				Dictionary<string, float> action = new Dictionary<string, float>();
				if (roll <= EmbeddedResourceLoader.GetInt(140052))
				{
					action[SecondaryResourceLoader.GetString(12474)] = EmbeddedResourceLoader.GetInt(140056);
				}
				else if (roll <= EmbeddedResourceLoader.GetInt(140060) + config.GetFirstWeight() && config.GetFirstWeight() > EmbeddedResourceLoader.GetInt(140064))
				{
					action[SecondaryResourceLoader.GetString(12552)] = config.GetFirstValue();
				}
				else if (roll <= EmbeddedResourceLoader.GetInt(140068) + config.GetFirstWeight() + config.GetSecondWeight() && config.GetSecondWeight() > EmbeddedResourceLoader.GetInt(140072))
				{
					action[SecondaryResourceLoader.GetString(12610)] = config.GetSecondValue();
				}
				else if (roll <= EmbeddedResourceLoader.GetInt(140076) + config.GetFirstWeight() + config.GetSecondWeight() + config.GetThirdWeight() && config.GetThirdWeight() > EmbeddedResourceLoader.GetInt(140080) && !chargeUsed)
				{
					action[SecondaryResourceLoader.GetString(7964)] = config.GetThirdValue();
					chargeUsed = EmbeddedResourceLoader.GetInt(140084) != 0;
				}
				else
				{
					action[SecondaryResourceLoader.GetString(12474)] = EmbeddedResourceLoader.GetInt(140088);
				}
				actions[i] = action;
			}
		}
		else
		{
			List<string> pattern = GetActionPattern(EmbeddedResourceLoader.GetInt(140096) != 0);
			for (i = EmbeddedResourceLoader.GetInt(140100); i < pattern.Count; i += EmbeddedResourceLoader.GetInt(140120))
			{
				Dictionary<string, float> action = new Dictionary<string, float>();
				string actionName = pattern[i];
				if (actionName == SecondaryResourceLoader.GetString(12474))
				{
					action[SecondaryResourceLoader.GetString(12474)] = EmbeddedResourceLoader.GetInt(140104);
				}
				else if (actionName == SecondaryResourceLoader.GetString(12552))
				{
					action[SecondaryResourceLoader.GetString(12552)] = config.GetFirstValue();
				}
				else if (actionName == SecondaryResourceLoader.GetString(12610))
				{
					action[SecondaryResourceLoader.GetString(12610)] = config.GetSecondValue();
				}
				else if (actionName == SecondaryResourceLoader.GetString(7964) && !chargeUsed)
				{
					action[SecondaryResourceLoader.GetString(7964)] = config.GetThirdValue();
					chargeUsed = EmbeddedResourceLoader.GetInt(140108) != 0;
				}
				else if (actionName == SecondaryResourceLoader.GetString(12735) && !chargeUsed)
				{
					action[SecondaryResourceLoader.GetString(12735)] = EmbeddedResourceLoader.GetInt(140112);
				}
				else
				{
					action[SecondaryResourceLoader.GetString(12474)] = EmbeddedResourceLoader.GetInt(140116);
				}
				actions[i] = action;
			}
		}
		state[SecondaryResourceLoader.GetString(12459)] = actions;
		turnCounter += EmbeddedResourceLoader.GetInt(140124);
		return state;
	}

	public virtual Dictionary<string, object> GetActionState()
	{
		if (forcedState != null)
		{
			return forcedState;
		}
		if (actionState == null)
		{
			actionState = BuildActionState();
		}
		return actionState;
	}

	public virtual void ClearActionState()
	{
		actionState = null;
	}

	public virtual List<string> GetActionPattern(bool advance)
	{
		LevelConfig config = GetMonsterData().GetConfig();
		if (!config.HasPatterns())
		{
			return null;
		}
		int count = config.GetActionCount();
		List<string> result = new List<string>();
		int savedIndex = patternIndex;
		bool newPattern = EmbeddedResourceLoader.GetInt(140132) != 0;
		for (int i = EmbeddedResourceLoader.GetInt(140136); i < count; i += EmbeddedResourceLoader.GetInt(140168))
		{
			if (currentPattern == null || currentPattern.Length <= patternIndex)
			{
				float totalWeight = EmbeddedResourceLoader.GetInt(140128);
				List<string[]> patterns = config.GetPatterns();
				List<float> weights = config.GetPatternWeights();
				List<float> cumulative = new List<float>();
				int j;
				for (j = EmbeddedResourceLoader.GetInt(140140); j < weights.Count; j += EmbeddedResourceLoader.GetInt(140144))
				{
					totalWeight += weights[j];
					cumulative.Add(totalWeight);
				}
				float roll = Random.value * totalWeight;
				for (j = EmbeddedResourceLoader.GetInt(140148); j < cumulative.Count; j += EmbeddedResourceLoader.GetInt(140156))
				{
					if (roll <= cumulative[j])
					{
						currentPattern = patterns[j];
						patternIndex = EmbeddedResourceLoader.GetInt(140152);
						break;
					}
				}
				newPattern = EmbeddedResourceLoader.GetInt(140160) != 0;
			}
			string[] pattern = currentPattern;
			int index = patternIndex;
			patternIndex = index + EmbeddedResourceLoader.GetInt(140164);
			result.Add(pattern[index]);
		}
		if (!advance)
		{
			if (!newPattern)
			{
				patternIndex = savedIndex;
			}
			else
			{
				patternIndex = EmbeddedResourceLoader.GetInt(140172);
			}
		}
		return result;
	}

	public virtual void SetForcedState(Dictionary<string, object> state)
	{
		forcedState = state;
		if (forcedState != null)
		{
			ApplyEffects();
		}
	}

	public virtual IEnumerator IdleRoutine()
	{
		return new IdleCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator DelayRoutine(float delay)
	{
		return new DelayCoroutine(delay, this).GetEnumerator();
	}

	public virtual void Retreat(float duration)
	{
		monsterData.Restore();
		hpMeter.AnimateTo(monsterData.GetHp(), duration);
		PlayAnimation(SecondaryResourceLoader.GetString(119178));
		StartCoroutine_Auto(CreateTimedCallbackRoutine(duration, new CompilerGenerated.VoidCallback(PlayIdleAnimation)));
	}

	public override void Apply(int[] damages, bool isSpecial, string effectName, Dictionary<string, int> elementDamages, bool ignoreEffects, string source)
	{
		// Skipped while IsReady holds. Filtering matches Play, except that the left effect caps
		// each entry with Mathf.Min instead of replacing it.
		if (IsReady())
		{
			return;
		}
		int i;
		if (leftEffectTurns > EmbeddedResourceLoader.GetInt(140176) && damages != null && !ignoreEffects)
		{
			int[] reducedDamages = new int[damages.Length];
			for (i = EmbeddedResourceLoader.GetInt(140180); i < damages.Length; i += EmbeddedResourceLoader.GetInt(140188))
			{
				reducedDamages[i] = Mathf.Min(EmbeddedResourceLoader.GetInt(140184), damages[i]);
			}
			damages = reducedDamages;
		}
		if (rightEffectTurns > EmbeddedResourceLoader.GetInt(140192) && elementDamages != null && !ignoreEffects)
		{
			Dictionary<string, int> reduced = new Dictionary<string, int>();
			for (i = EmbeddedResourceLoader.GetInt(140196); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.GetInt(140204))
			{
				if (elementDamages.ContainsKey(GameConfig.OutKeys[i]))
				{
					reduced[GameConfig.OutKeys[i]] = Mathf.Min(EmbeddedResourceLoader.GetInt(140200), elementDamages[GameConfig.OutKeys[i]]);
				}
			}
			elementDamages = reduced;
		}
		// The record takes the filtered, unadjusted numbers and returns the amount dealt.
		// AdjustDamage and AdjustElementDamage below only shape what ProcessHit receives.
		int dealt = monsterData.ApplyDamage(damages, isSpecial, elementDamages);
		// The cast truncates toward zero, so max hp times the fraction giving 37.8 sets hp to 37.
		if (autoTarget)
		{
			int maxHp = monsterData.GetMaxHp();
			int hp = monsterData.GetHp();
			if (hp <= maxHp * EmbeddedResourceLoader.GetFloat(140208))
			{
				monsterData.SetCurrentHp((int)(maxHp * EmbeddedResourceLoader.GetFloat(140212)));
			}
		}
		damages = GameConfig.GetInstance().AdjustDamage(damages, isSpecial, monsterData.GetResistance());
		elementDamages = GameConfig.GetInstance().AdjustElementDamage(elementDamages, isSpecial, monsterData.GetElement(), monsterData.GetResistance());
		// An array of the loaded length whose checked entry is zero is replaced by null, so
		// ProcessHit gets no numbers.
		if (damages != null && damages.Length == EmbeddedResourceLoader.GetInt(140216) && damages[EmbeddedResourceLoader.GetInt(140220)] == 0)
		{
			damages = null;
		}
		// The hit-effect length plus HIT_DURATION drives both the meter animation and the hit
		// flash, which OnTick ends once hitTimer passes it.
		float duration = hitManager.ProcessHit(GetScreenPosition() + new Vector2(EmbeddedResourceLoader.GetInt(140224), EmbeddedResourceLoader.GetInt(140228)), effectName, isSpecial, damages, EmbeddedResourceLoader.GetInt(140232) != 0, EmbeddedResourceLoader.GetInt(140236) != 0, elementDamages) + HIT_DURATION;
		hpMeter.AnimateTo(monsterData.GetHp(), duration);
		hitTimer = EmbeddedResourceLoader.GetInt(140240);
		hitDuration = duration;
		hitFlashing = EmbeddedResourceLoader.GetInt(140244) != 0;
		pulsing = EmbeddedResourceLoader.GetInt(140248) != 0;
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(140252) != 0);
		if (dealt > EmbeddedResourceLoader.GetInt(140256))
		{
			PlayAnimation(SecondaryResourceLoader.GetString(4470));
		}
		// The source string picks which DFDungeonMaster counter records the dealt amount. The
		// checks run in order, and an unmatched or null source records nothing.
		if (source == SecondaryResourceLoader.GetString(8761))
		{
			DFDungeonMaster.GetInstance().RecordPrimaryValue(dealt);
		}
		else if (source == SecondaryResourceLoader.GetString(8776))
		{
			DFDungeonMaster.GetInstance().RecordSecondaryValue(dealt);
		}
		else if (source == SecondaryResourceLoader.GetString(8795))
		{
			DFDungeonMaster.GetInstance().RecordTertiaryValue(dealt);
		}
		else if (source == SecondaryResourceLoader.GetString(8810) || source == SecondaryResourceLoader.GetString(8833))
		{
			DFDungeonMaster.GetInstance().RecordQuaternaryValue(dealt);
		}
		// Everything below runs only when the record reports defeat: a delayed sound cue, hiding
		// the effect object, stopping both effects, drops and swap clean-up.
		if (!monsterData.IsDefeated())
		{
			return;
		}
		StartCoroutine_Auto(CreateTimedCallbackRoutine(EmbeddedResourceLoader.GetFloat(140260), new CompilerGenerated.VoidCallback(PlaySoundCue)));
		if (effectObject != null)
		{
			effectObject.SetActive(EmbeddedResourceLoader.GetInt(140264) != 0);
		}
		StopRightEffect();
		StopLeftEffect();
		// A looping monster tries one item spawn; any other monster spawns from the record's state
		// dictionary.
		if (looping)
		{
			boardItems.TrySpawnItem(GetScreenPosition());
		}
		else
		{
			boardItems.SpawnFromDictionary(GetScreenPosition(), GetStateData());
		}
		if (animationsSwapped)
		{
			if (swapSpriteB != null)
			{
				swapSpriteB.SetVisible(EmbeddedResourceLoader.GetInt(140268) != 0);
			}
			if (swapCallback != null)
			{
				swapCallback.Call(new object[EmbeddedResourceLoader.GetInt(140272)]);
			}
		}
	}

	public virtual void Die()
	{
		// Builds a damage array from loaded length, index and value and applies it without
		// elemental damage. The monster then scales out over FADE_OUT_DURATION; unlike Defeat
		// there are no drops, no hit effect and no meter animation.
		int[] damages = new int[EmbeddedResourceLoader.GetInt(140276)];
		damages[EmbeddedResourceLoader.GetInt(140280)] = EmbeddedResourceLoader.GetInt(140284);
		monsterData.ApplyDamage(damages, EmbeddedResourceLoader.GetInt(140288) != 0, null);
		AddEffect(new ScaleTween((float)EmbeddedResourceLoader.GetInt(140292), (float)EmbeddedResourceLoader.GetInt(140296), FADE_OUT_DURATION));
		StopRightEffect();
		StopLeftEffect();
	}

	public virtual void Defeat()
	{
		// Applies the same kind of damage, then spawns drops and arms the hit flash over
		// HIT_DURATION. OnTick's end-of-flash branch then fades the monster when hp is at or below
		// its threshold.
		int[] damages = new int[EmbeddedResourceLoader.GetInt(140300)];
		damages[EmbeddedResourceLoader.GetInt(140304)] = EmbeddedResourceLoader.GetInt(140308);
		monsterData.ApplyDamage(damages, EmbeddedResourceLoader.GetInt(140312) != 0, null);
		StopRightEffect();
		StopLeftEffect();
		boardItems.SpawnFromDictionary(GetScreenPosition(), GetStateData());
		float duration = HIT_DURATION;
		hpMeter.AnimateTo(monsterData.GetHp(), duration);
		hitTimer = EmbeddedResourceLoader.GetInt(140316);
		hitDuration = duration;
		hitFlashing = EmbeddedResourceLoader.GetInt(140320) != 0;
		pulsing = EmbeddedResourceLoader.GetInt(140324) != 0;
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(140328) != 0);
	}

	public override void SetVolume(float amount)
	{
		// Three gates come first: IsReady, the suspended flag and the record's TryStun.
		if (IsReady())
		{
			return;
		}
		if (suspended)
		{
			return;
		}
		if (!monsterData.TryStun(amount))
		{
			return;
		}
		// Once TryStun accepts, the animation plays even if the monster is already stunned; the
		// timer and particles are set up only on the first stun.
		PlayAnimation(SecondaryResourceLoader.GetString(4470));
		if (stunned)
		{
			return;
		}
		stunned = EmbeddedResourceLoader.GetInt(140332) != 0;
		stunTimer = EmbeddedResourceLoader.GetInt(140336);
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(140340) != 0);
		// Particles already showing tween from their current alpha. Hidden ones start from a
		// loaded alpha and tween from a loaded start value.
		for (int i = EmbeddedResourceLoader.GetInt(140344); i < particles.Length; i += EmbeddedResourceLoader.GetInt(140376))
		{
			if (particles[i].IsActiveAndVisible())
			{
				particles[i].AddEffect(new ScaleTween(particles[i].GetAlpha(), EmbeddedResourceLoader.GetInt(140348), EmbeddedResourceLoader.GetFloat(140352)));
			}
			else
			{
				particles[i].SetAlpha(EmbeddedResourceLoader.GetInt(140356));
				particles[i].AddEffect(new ScaleTween((float)EmbeddedResourceLoader.GetInt(140360), (float)EmbeddedResourceLoader.GetInt(140364), EmbeddedResourceLoader.GetFloat(140368)));
			}
			particles[i].SetVisible(EmbeddedResourceLoader.GetInt(140372) != 0);
		}
		// Places the ring at once so particles don't appear at their old positions before the next
		// tick.
		UpdateStunRing(EmbeddedResourceLoader.GetInt(140380));
	}

	public virtual IEnumerator FlashRoutine()
	{
		// Each call gives a fresh enumerator with its own progress.
		return new FlashCoroutine(this).GetEnumerator();
	}

	public virtual void SetEffectObjects(GameObject left, GameObject right)
	{
		// Both objects are parented under this monster. Position and base scale depend on whether
		// the grid size matches a loaded value. A null argument clears its transform, and the
		// matching Start method then returns early.
		leftEffect = left;
		rightEffect = right;
		if (left != null)
		{
			leftEffectTransform = leftEffect.transform;
			leftEffectTransform.parent = cachedTransform;
			leftEffect.SetActive(EmbeddedResourceLoader.GetInt(140384) != 0);
			if (monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(140388), EmbeddedResourceLoader.GetInt(140392)))
			{
				leftEffectTransform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(140396), EmbeddedResourceLoader.GetInt(140400), EmbeddedResourceLoader.GetFloat(140404));
				leftEffectScale = EmbeddedResourceLoader.GetFloat(140408);
			}
			else
			{
				leftEffectTransform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(140412), EmbeddedResourceLoader.GetInt(140416), EmbeddedResourceLoader.GetFloat(140420));
				leftEffectScale = EmbeddedResourceLoader.GetFloat(140424);
			}
		}
		else
		{
			leftEffectTransform = null;
		}
		if (right != null)
		{
			rightEffectTransform = rightEffect.transform;
			rightEffectTransform.parent = cachedTransform;
			rightEffectTransform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(140428), EmbeddedResourceLoader.GetInt(140432), EmbeddedResourceLoader.GetFloat(140436));
			rightEffect.SetActive(EmbeddedResourceLoader.GetInt(140440) != 0);
			if (monsterData.GetGridSize() == new Vector2(EmbeddedResourceLoader.GetInt(140444), EmbeddedResourceLoader.GetInt(140448)))
			{
				rightEffectTransform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(140452), EmbeddedResourceLoader.GetInt(140456), EmbeddedResourceLoader.GetFloat(140460));
				rightEffectScale = EmbeddedResourceLoader.GetFloat(140464);
			}
			else
			{
				rightEffectTransform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(140468), EmbeddedResourceLoader.GetInt(140472), EmbeddedResourceLoader.GetFloat(140476));
				rightEffectScale = EmbeddedResourceLoader.GetFloat(140480);
			}
		}
		else
		{
			rightEffectTransform = null;
		}
	}

	public virtual void StartLeftEffect()
	{
		if (leftEffect == null)
		{
			return;
		}
		// The scale and timer are reset before growing starts. The turn counter is the config's
		// effect turns plus an offset, so the record must still be bound.
		leftEffectTransform.localScale = new Vector3(EmbeddedResourceLoader.GetInt(140484), EmbeddedResourceLoader.GetInt(140488), EmbeddedResourceLoader.GetInt(140492));
		leftEffect.SetActive(EmbeddedResourceLoader.GetInt(140496) != 0);
		leftEffectGrowing = EmbeddedResourceLoader.GetInt(140500) != 0;
		leftEffectShrinking = EmbeddedResourceLoader.GetInt(140504) != 0;
		leftEffectTimer = EmbeddedResourceLoader.GetInt(140508);
		LevelConfig config = GetMonsterData().GetConfig();
		leftEffectTurns = config.GetEffectTurns() + EmbeddedResourceLoader.GetInt(140512);
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(140516) != 0);
	}

	public virtual void StopLeftEffect()
	{
		// The counter is reset even without an object, so damage filtering stops right away. The
		// shrink animation starts only when the object is active.
		leftEffectTurns = EmbeddedResourceLoader.GetInt(140520);
		if (leftEffect == null)
		{
			return;
		}
		if (!leftEffect.active)
		{
			return;
		}
		leftEffectGrowing = EmbeddedResourceLoader.GetInt(140524) != 0;
		leftEffectShrinking = EmbeddedResourceLoader.GetInt(140528) != 0;
		leftEffectTimer = EmbeddedResourceLoader.GetInt(140532);
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(140536) != 0);
	}

	public virtual void StartRightEffect()
	{
		if (rightEffect == null)
		{
			return;
		}
		// Mirrors StartLeftEffect for the right-hand object and its own counter.
		rightEffectTransform.localScale = new Vector3(EmbeddedResourceLoader.GetInt(140540), EmbeddedResourceLoader.GetInt(140544), EmbeddedResourceLoader.GetInt(140548));
		rightEffect.SetActive(EmbeddedResourceLoader.GetInt(140552) != 0);
		rightEffectGrowing = EmbeddedResourceLoader.GetInt(140556) != 0;
		rightEffectShrinking = EmbeddedResourceLoader.GetInt(140560) != 0;
		rightEffectTimer = EmbeddedResourceLoader.GetInt(140564);
		LevelConfig config = GetMonsterData().GetConfig();
		rightEffectTurns = config.GetEffectTurns() + EmbeddedResourceLoader.GetInt(140568);
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(140572) != 0);
	}

	public virtual void StopRightEffect()
	{
		// Mirrors StopLeftEffect: the counter is always reset, and the shrink starts only for an
		// active object.
		rightEffectTurns = EmbeddedResourceLoader.GetInt(140576);
		if (rightEffect == null)
		{
			return;
		}
		if (!rightEffect.active)
		{
			return;
		}
		rightEffectGrowing = EmbeddedResourceLoader.GetInt(140580) != 0;
		rightEffectShrinking = EmbeddedResourceLoader.GetInt(140584) != 0;
		rightEffectTimer = EmbeddedResourceLoader.GetInt(140588);
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(140592) != 0);
	}

	public virtual void Release()
	{
		// A persistent monster keeps its current visibility. After this, every getter that reads
		// the record unguarded will fail until the next Setup.
		if (!persistent)
		{
			SetVisible(EmbeddedResourceLoader.GetInt(140596) != 0);
		}
		isSetUp = EmbeddedResourceLoader.GetInt(140600) != 0;
		monsterData = null;
	}

	public virtual int GetCurrentHp()
	{
		return monsterData.GetHp();
	}

	public virtual float GetHpRatio()
	{
		// Mathf.Max keeps the divisor from dropping below a loaded floor. With a larger max, 30 hp
		// of 120 gives 0.25.
		float hp = monsterData.GetHp();
		float maxHp = Mathf.Max(EmbeddedResourceLoader.GetInt(140604), monsterData.GetMaxHp());
		return hp / maxHp;
	}

	public virtual void ResetAfterHit()
	{
		// Hides the stun ring, resets the stun flag, plays the cue and ends both effects, which
		// also stops their damage filtering.
		hitReset = EmbeddedResourceLoader.GetInt(140608) != 0;
		for (int i = EmbeddedResourceLoader.GetInt(140612); i < particles.Length; i += EmbeddedResourceLoader.GetInt(140620))
		{
			particles[i].SetVisible(EmbeddedResourceLoader.GetInt(140616) != 0);
		}
		stunned = EmbeddedResourceLoader.GetInt(140624) != 0;
		DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(106767), EmbeddedResourceLoader.GetFloat(140628));
		StopRightEffect();
		StopLeftEffect();
	}

	public override bool IsReady()
	{
		int result;
		// Persistent and not-set-up monsters get fixed loaded answers. Otherwise the result is
		// true exactly when "hp above the threshold", as 0 or 1, equals a loaded value.
		if (persistent)
		{
			result = EmbeddedResourceLoader.GetInt(140632);
		}
		else if (!isSetUp)
		{
			result = EmbeddedResourceLoader.GetInt(140636);
		}
		else
		{
			result = ((monsterData.GetHp() > EmbeddedResourceLoader.GetInt(140640)) ? 1 : 0) == EmbeddedResourceLoader.GetInt(140644) ? 1 : 0;
		}
		return result != 0;
	}

	public virtual bool IsActive2()
	{
		return isSetUp;
	}

	public override StepBase GetState()
	{
		return monsterData;
	}

	public virtual StepTrigger GetMonsterData()
	{
		return monsterData;
	}

	public virtual JSprite GetEffectSprite()
	{
		return effectSprite;
	}

	public override void OnTick(float deltaTime)
	{
		// When IsReady holds, the wobble flag is overwritten before the wobble block below runs.
		if (IsReady())
		{
			wobbling = EmbeddedResourceLoader.GetInt(140648) != 0;
		}
		if (hitFlashing)
		{
			// A new random offset each frame: Random.value minus a centre value, scaled, gives a
			// shake around the rest position.
			SetOffset(new Vector2((Random.value - EmbeddedResourceLoader.GetFloat(140652)) * EmbeddedResourceLoader.GetInt(140656), (Random.value - EmbeddedResourceLoader.GetFloat(140660)) * EmbeddedResourceLoader.GetInt(140664)));
			// The wave is a sine of flash progress, clamped to a range. The tint is one colour
			// times wave plus another times (k minus wave), a linear crossfade between the two.
			float wave = Mathf.Sin(hitTimer / hitDuration * EmbeddedResourceLoader.GetFloat(140668));
			if (wave < EmbeddedResourceLoader.GetInt(140672))
			{
				wave = EmbeddedResourceLoader.GetInt(140676);
			}
			else if (wave > EmbeddedResourceLoader.GetInt(140680))
			{
				wave = EmbeddedResourceLoader.GetInt(140684);
			}
			Color tint = new Color(EmbeddedResourceLoader.GetInt(140688), EmbeddedResourceLoader.GetFloat(140692), EmbeddedResourceLoader.GetFloat(140696)) * wave + new Color(EmbeddedResourceLoader.GetInt(140700), EmbeddedResourceLoader.GetInt(140704), EmbeddedResourceLoader.GetInt(140708)) * (EmbeddedResourceLoader.GetInt(140712) - wave);
			partyMemberImage.SetColor(tint);
			hitTimer += deltaTime;
			// When the flash ends, the offset and colour are restored first so neither branch
			// below starts from a shaken or tinted sprite.
			if (hitTimer > hitDuration)
			{
				SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(140716), EmbeddedResourceLoader.GetInt(140720)));
				hitFlashing = EmbeddedResourceLoader.GetInt(140724) != 0;
				partyMemberImage.SetColor(new Color(EmbeddedResourceLoader.GetInt(140728), EmbeddedResourceLoader.GetInt(140732), EmbeddedResourceLoader.GetInt(140736)));
				// At or below the hp threshold, the stun ring and stun flag are cleared and
				// something fades out: only the meter, element icon and icons when special is set,
				// otherwise the whole monster. Above it, the idle animation resumes unless the
				// monster is stunned.
				if (monsterData.GetHp() <= EmbeddedResourceLoader.GetInt(140740))
				{
					int i;
					for (i = EmbeddedResourceLoader.GetInt(140744); i < particles.Length; i += EmbeddedResourceLoader.GetInt(140752))
					{
						particles[i].SetVisible(EmbeddedResourceLoader.GetInt(140748) != 0);
					}
					stunned = EmbeddedResourceLoader.GetInt(140756) != 0;
					if (special)
					{
						hpMeter.ClearEffects();
						hpMeter.AddEffect(new ScaleTween((float)EmbeddedResourceLoader.GetInt(140760), (float)EmbeddedResourceLoader.GetInt(140764), FADE_OUT_DURATION));
						if (!string.IsNullOrEmpty(monsterData.GetElement()))
						{
							elementIcon.ClearEffects();
							elementIcon.AddEffect(new ScaleTween((float)EmbeddedResourceLoader.GetInt(140768), (float)EmbeddedResourceLoader.GetInt(140772), FADE_OUT_DURATION));
						}
						for (i = EmbeddedResourceLoader.GetInt(140776); i < actionIcons.Length; i += EmbeddedResourceLoader.GetInt(140788))
						{
							if (actionIcons[i] == null)
							{
								continue;
							}
							actionIcons[i].ClearEffects();
							actionIcons[i].AddEffect(new ScaleTween((float)EmbeddedResourceLoader.GetInt(140780), (float)EmbeddedResourceLoader.GetInt(140784), FADE_OUT_DURATION));
						}
					}
					else
					{
						AddEffect(new ScaleTween((float)EmbeddedResourceLoader.GetInt(140792), (float)EmbeddedResourceLoader.GetInt(140796), FADE_OUT_DURATION));
					}
				}
				else if (!stunned)
				{
					PlayAnimation(SecondaryResourceLoader.GetString(4479));
				}
			}
		}
		else if (pulsing)
		{
			// Pulse runs only when no hit flash is active. It uses the same hitTimer but measures
			// against pulseDuration.
			float wave = Mathf.Sin(hitTimer / pulseDuration * EmbeddedResourceLoader.GetFloat(140800));
			if (wave < EmbeddedResourceLoader.GetInt(140804))
			{
				wave = EmbeddedResourceLoader.GetInt(140808);
			}
			else if (wave > EmbeddedResourceLoader.GetInt(140812))
			{
				wave = EmbeddedResourceLoader.GetInt(140816);
			}
			Color tint = new Color(EmbeddedResourceLoader.GetFloat(140820), EmbeddedResourceLoader.GetFloat(140824), EmbeddedResourceLoader.GetFloat(140828)) * wave + new Color(EmbeddedResourceLoader.GetInt(140832), EmbeddedResourceLoader.GetInt(140836), EmbeddedResourceLoader.GetInt(140840)) * (EmbeddedResourceLoader.GetInt(140844) - wave);
			partyMemberImage.SetColor(tint);
			hitTimer += deltaTime;
			if (hitTimer > pulseDuration)
			{
				pulsing = EmbeddedResourceLoader.GetInt(140856) != 0;
			}
		}
		if (wobbling)
		{
			// Progress is clamped; once it reaches the loaded limit, the else branch restores the
			// sprite and ends the wobble.
			float progress = wobbleTimer / ATTACK_DURATION;
			if (progress > EmbeddedResourceLoader.GetInt(140864))
			{
				progress = EmbeddedResourceLoader.GetInt(140868);
			}
			if (progress < EmbeddedResourceLoader.GetInt(140872))
			{
				// Brightness follows a shifted and scaled cosine of progress, so the sprite dims
				// and recovers during the swing.
				float brightness = (Mathf.Cos(progress * EmbeddedResourceLoader.GetFloat(140876) * EmbeddedResourceLoader.GetInt(140880)) + EmbeddedResourceLoader.GetInt(140884)) * EmbeddedResourceLoader.GetFloat(140888) + EmbeddedResourceLoader.GetFloat(140892);
				partyMemberImage.SetColor(new Color(brightness, brightness, brightness));
				float bounce = Mathf.Abs(Mathf.Sin(progress * EmbeddedResourceLoader.GetFloat(140896) * EmbeddedResourceLoader.GetInt(140900)));
				float swing = Mathf.Sin(progress * EmbeddedResourceLoader.GetFloat(140904) * EmbeddedResourceLoader.GetInt(140908));
				Vector2 extents = partyMemberImage.GetExtents();
				Quaternion rotation = Quaternion.AngleAxis(swing * EmbeddedResourceLoader.GetInt(140912), new Vector3(EmbeddedResourceLoader.GetInt(140916), EmbeddedResourceLoader.GetInt(140920), EmbeddedResourceLoader.GetInt(140924)));
				// The pivot sits below the sprite's centre by a fraction of its height. The
				// correction pivot minus rotation times pivot moves a pivot point p from R·p back
				// to R·p + (p − R·p) = p, so the sprite appears to rock around that point.
				Vector3 pivot = new Vector3(EmbeddedResourceLoader.GetInt(140928), -extents.y / EmbeddedResourceLoader.GetFloat(140932) * EmbeddedResourceLoader.GetFloat(140936), EmbeddedResourceLoader.GetInt(140940));
				Vector3 correction = pivot - rotation * pivot;
				partyMemberImage.cachedTransform.localRotation = rotation;
				partyMemberImage.SetOffset(new Vector2(correction.x, bounce * EmbeddedResourceLoader.GetInt(140944) + correction.y));
				// Speed changes linearly with progress around a loaded midpoint, so the wobble
				// speeds up or slows down as it runs.
				float speed = EmbeddedResourceLoader.GetFloat(140948) + (progress - EmbeddedResourceLoader.GetFloat(140952)) * EmbeddedResourceLoader.GetFloat(140956);
				wobbleTimer += deltaTime * speed;
			}
			else
			{
				partyMemberImage.SetColor(new Color(EmbeddedResourceLoader.GetInt(140960), EmbeddedResourceLoader.GetInt(140964), EmbeddedResourceLoader.GetInt(140968)));
				partyMemberImage.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(140972), EmbeddedResourceLoader.GetInt(140976)));
				partyMemberImage.cachedTransform.localRotation = Quaternion.identity;
				wobbling = EmbeddedResourceLoader.GetInt(140980) != 0;
				wobbleTimer = EmbeddedResourceLoader.GetInt(140984);
			}
		}
		if (flinching)
		{
			// Flinch maps progress straight to a grey level, clamping and ending it at the
			// threshold.
			float level = flinchTimer / FLINCH_DURATION;
			if (level >= EmbeddedResourceLoader.GetInt(140988))
			{
				level = EmbeddedResourceLoader.GetInt(140992);
				flinching = EmbeddedResourceLoader.GetInt(140996) != 0;
			}
			partyMemberImage.SetColor(new Color(level, level, level));
			flinchTimer += deltaTime;
		}
		else if (dying)
		{
			// Death subtracts progress from a loaded level on each channel, so the colour darkens
			// over deathDuration.
			float level = deathTimer / deathDuration;
			if (level >= EmbeddedResourceLoader.GetInt(141000))
			{
				level = EmbeddedResourceLoader.GetInt(141004);
				dying = EmbeddedResourceLoader.GetInt(141008) != 0;
			}
			partyMemberImage.SetColor(new Color(EmbeddedResourceLoader.GetInt(141012) - level, EmbeddedResourceLoader.GetInt(141016) - level, EmbeddedResourceLoader.GetInt(141020) - level));
			deathTimer += deltaTime;
		}
		if (stunned)
		{
			// The ring angle advances with a scaled stun time, so the particles keep orbiting
			// while the flag holds.
			float ringTime = stunTimer * EmbeddedResourceLoader.GetInt(141024);
			stunTimer += deltaTime;
			UpdateStunRing(ringTime);
		}
		if (leftEffectGrowing)
		{
			leftEffectTimer += deltaTime;
			// Grow progress is clamped. The scale follows the sine of a scaled progress divided by
			// a fixed sine, times the per-size scale from SetEffectObjects. When done, an
			// OffsetTween is added to the monster.
			float progress = leftEffectTimer / EFFECT_DURATION;
			if (progress >= EmbeddedResourceLoader.GetInt(141036))
			{
				progress = EmbeddedResourceLoader.GetInt(141040);
			}
			float curve = Mathf.Sin(EmbeddedResourceLoader.GetFloat(141044) * progress) / Mathf.Sin(EmbeddedResourceLoader.GetFloat(141048));
			if (leftEffect != null)
			{
				leftEffectTransform.localScale = new Vector3(EmbeddedResourceLoader.GetInt(141052), EmbeddedResourceLoader.GetInt(141056), EmbeddedResourceLoader.GetInt(141060)) * curve * leftEffectScale;
			}
			if (progress >= EmbeddedResourceLoader.GetInt(141064))
			{
				leftEffectGrowing = EmbeddedResourceLoader.GetInt(141068) != 0;
				AddEffect(new OffsetTween(EmbeddedResourceLoader.GetInt(141072), EmbeddedResourceLoader.GetFloat(141076)));
			}
		}
		else if (leftEffectShrinking)
		{
			leftEffectTimer += deltaTime;
			// Shrink is linear, (k minus progress) times the per-size scale, and the object is
			// deactivated at the end.
			float progress = leftEffectTimer / EFFECT_DURATION;
			if (progress >= EmbeddedResourceLoader.GetInt(141080))
			{
				progress = EmbeddedResourceLoader.GetInt(141084);
			}
			if (leftEffect != null)
			{
				leftEffectTransform.localScale = new Vector3(EmbeddedResourceLoader.GetInt(141088), EmbeddedResourceLoader.GetInt(141092), EmbeddedResourceLoader.GetInt(141096)) * (EmbeddedResourceLoader.GetInt(141100) - progress) * leftEffectScale;
			}
			if (progress >= EmbeddedResourceLoader.GetInt(141104))
			{
				leftEffectShrinking = EmbeddedResourceLoader.GetInt(141108) != 0;
				if (leftEffect != null)
				{
					leftEffect.SetActive(EmbeddedResourceLoader.GetInt(141112) != 0);
				}
			}
		}
		// The right effect repeats the left effect's grow and shrink with its own timer and scale.
		if (rightEffectGrowing)
		{
			rightEffectTimer += deltaTime;
			float progress = rightEffectTimer / EFFECT_DURATION;
			if (progress >= EmbeddedResourceLoader.GetInt(141116))
			{
				progress = EmbeddedResourceLoader.GetInt(141120);
			}
			float curve = Mathf.Sin(EmbeddedResourceLoader.GetFloat(141124) * progress) / Mathf.Sin(EmbeddedResourceLoader.GetFloat(141128));
			if (rightEffect != null)
			{
				rightEffectTransform.localScale = new Vector3(EmbeddedResourceLoader.GetInt(141132), EmbeddedResourceLoader.GetInt(141136), EmbeddedResourceLoader.GetInt(141140)) * curve * rightEffectScale;
			}
			if (progress >= EmbeddedResourceLoader.GetInt(141144))
			{
				rightEffectGrowing = EmbeddedResourceLoader.GetInt(141148) != 0;
				AddEffect(new OffsetTween(EmbeddedResourceLoader.GetInt(141152), EmbeddedResourceLoader.GetFloat(141156)));
			}
		}
		else if (rightEffectShrinking)
		{
			rightEffectTimer += deltaTime;
			float progress = rightEffectTimer / EFFECT_DURATION;
			if (progress >= EmbeddedResourceLoader.GetInt(141160))
			{
				progress = EmbeddedResourceLoader.GetInt(141164);
			}
			if (rightEffect != null)
			{
				rightEffectTransform.localScale = new Vector3(EmbeddedResourceLoader.GetInt(141168), EmbeddedResourceLoader.GetInt(141172), EmbeddedResourceLoader.GetInt(141176)) * (EmbeddedResourceLoader.GetInt(141180) - progress) * rightEffectScale;
			}
			if (progress >= EmbeddedResourceLoader.GetInt(141184))
			{
				rightEffectShrinking = EmbeddedResourceLoader.GetInt(141188) != 0;
				if (rightEffect != null)
				{
					rightEffect.SetActive(EmbeddedResourceLoader.GetInt(141192) != 0);
				}
			}
		}
		// Forced updates are turned off only when none of these ten flags is set. Methods that
		// start one of these animations call SetForcedUpdate themselves.
		if (!hitFlashing && !pulsing && !wobbling && !flinching && !dying && !stunned && !leftEffectGrowing && !leftEffectShrinking && !rightEffectGrowing && !rightEffectShrinking)
		{
			SetForcedUpdate(EmbeddedResourceLoader.GetInt(141196) != 0);
		}
	}

	public virtual void ShowEffect()
	{
		// The guard keeps a second call from spawning another object while one is held.
		if (effectObject != null)
		{
			return;
		}
		effectObject = SpriteCache.GetInstance().Spawn(SecondaryResourceLoader.GetString(107117), cachedTransform);
		if (effectObject != null)
		{
			effectObject.SetActive(EmbeddedResourceLoader.GetInt(141200) != 0);
			effectObject.transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(141204), EmbeddedResourceLoader.GetInt(141208), EmbeddedResourceLoader.GetFloat(141212));
		}
	}

	public virtual void HideEffect()
	{
		if (effectObject != null)
		{
			// Only deactivates; the object stays held until ReleaseEffect.
			effectObject.SetActive(EmbeddedResourceLoader.GetInt(141216) != 0);
		}
	}

	public virtual void ReleaseEffect()
	{
		// Despawning returns the object to SpriteCache under this transform, and clearing the
		// field lets ShowEffect spawn again.
		if (effectObject != null)
		{
			SpriteCache.GetInstance().Despawn(effectObject, cachedTransform);
			effectObject = null;
		}
		if (runningSkill != null)
		{
			runningSkill.Release();
		}
	}

	public override void Pause()
	{
		// A running pause tween is removed first so two never stack, and the new tween then starts
		// at a loaded progress.
		bool restarted = EmbeddedResourceLoader.GetInt(141220) != 0;
		if (pauseTween != null)
		{
			RemoveEffect(pauseTween);
			restarted = EmbeddedResourceLoader.GetInt(141224) != 0;
		}
		// The start value is offset3.y minus a loaded amount, held at or above a floor.
		float start = Mathf.Max(offset3.y - EmbeddedResourceLoader.GetInt(141228), EmbeddedResourceLoader.GetInt(141232));
		pauseTween = new TimingState(start, (float)EmbeddedResourceLoader.GetInt(141236), EmbeddedResourceLoader.GetFloat(141240));
		if (restarted)
		{
			pauseTween.SetProgress(EmbeddedResourceLoader.GetFloat(141244));
		}
		// ClearPauseTween runs when the tween finishes, so pauseTween is null only while no pause
		// is running.
		AddEffectWithDurationAndCallback(pauseTween, (float)EmbeddedResourceLoader.GetInt(141248), EmbeddedResourceLoader.GetInt(141252) != 0, new CompilerGenerated.VoidCallback(ClearPauseTween));
	}

	private void ClearPauseTween()
	{
		pauseTween = null;
	}

	public override bool IsActive()
	{
		return isElite;
	}

	public virtual void SetHp(int maxHp)
	{
		// Only the maximum changes; the meter animates to the record's current hp over a loaded
		// duration.
		monsterData.SetMaxHp(maxHp);
		hpMeter.SetMaxValue(maxHp);
		hpMeter.AnimateTo(monsterData.GetHp(), EmbeddedResourceLoader.GetInt(141256));
	}

	public virtual void SetSpecial()
	{
		special = EmbeddedResourceLoader.GetInt(141260) != 0;
	}

	public virtual void SwapAnimations(Boo.Lang.ICallable callback)
	{
		animationsSwapped = EmbeddedResourceLoader.GetInt(141264) != 0;
		swapSpriteA = (JAnimatedSprite)partyMemberImage.FindChild(SecondaryResourceLoader.GetString(171339));
		swapSpriteB = (JAnimatedSprite)partyMemberImage.FindChild(SecondaryResourceLoader.GetString(171372));
		// Needs both child sprites and the expected prefix. Otherwise only the flag is reset from
		// a loaded value, and the prefix and callback stay unchanged.
		if (swapSpriteB == null || swapSpriteA == null || animationPrefix != SecondaryResourceLoader.GetString(171399))
		{
			animationsSwapped = EmbeddedResourceLoader.GetInt(141268) != 0;
			return;
		}
		swapCallback = callback;
		animationPrefix = SecondaryResourceLoader.GetString(171422);
		tk2dSpriteAnimation library = SpriteCache.GetInstance().GetAnimation(SecondaryResourceLoader.GetString(171399));
		// The second child plays from a shared library, while the main sprite and the first child
		// use the per-name library.
		tk2dSpriteAnimation sharedLibrary = SpriteCache.GetInstance().GetSharedAnimation(SecondaryResourceLoader.GetString(11008));
		partyMemberImage.PlayClip(animationPrefix + SecondaryResourceLoader.GetString(5067), library, EmbeddedResourceLoader.GetInt(141272) != 0);
		swapSpriteA.PlayClip(SecondaryResourceLoader.GetString(171447), library, EmbeddedResourceLoader.GetInt(141276) != 0);
		swapSpriteB.PlayClip(SecondaryResourceLoader.GetString(171482), sharedLibrary, EmbeddedResourceLoader.GetInt(141280) != 0);
		swapSpriteA.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(141284), EmbeddedResourceLoader.GetInt(141288), EmbeddedResourceLoader.GetInt(141292)));
		swapSpriteB.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(141296), EmbeddedResourceLoader.GetInt(141300), EmbeddedResourceLoader.GetInt(141304)));
		swapSpriteA.ClearEffects();
		swapSpriteA.SetAlpha(EmbeddedResourceLoader.GetInt(141308));
		swapSpriteA.SetVisible(EmbeddedResourceLoader.GetInt(141312) != 0);
		swapSpriteA.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(141316), EmbeddedResourceLoader.GetInt(141320), EmbeddedResourceLoader.GetInt(141324), EmbeddedResourceLoader.GetInt(141328)));
		swapSpriteB.ClearEffects();
		swapSpriteB.SetAlpha(EmbeddedResourceLoader.GetInt(141332));
		swapSpriteB.SetVisible(EmbeddedResourceLoader.GetInt(141336) != 0);
		swapSpriteB.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(141340), EmbeddedResourceLoader.GetInt(141344), EmbeddedResourceLoader.GetInt(141348), EmbeddedResourceLoader.GetInt(141352)));
	}

	public virtual void SetLooping()
	{
		looping = EmbeddedResourceLoader.GetInt(141356) != 0;
	}

	public virtual bool IsAutoTarget()
	{
		return autoTarget;
	}

	public virtual void EnableAutoTarget()
	{
		autoTarget = EmbeddedResourceLoader.GetInt(141360) != 0;
	}

	public virtual void DisableAutoTarget()
	{
		autoTarget = EmbeddedResourceLoader.GetInt(141364) != 0;
	}

	public virtual bool HasSkill()
	{
		// True only when the config names a skill and the component exists.
		bool hasSkill = monsterData.GetConfig().GetSkillId() != null;
		if (hasSkill)
		{
			hasSkill = runningSkill != null;
		}
		return hasSkill;
	}

	public virtual IEnumerator TargetRoutine(DFBoardCharacter[] targets, TutorialTrack track, int range)
	{
		// Each call builds a fresh enumerator with its own targets, track and range.
		return new TargetCoroutine(targets, track, range, this).GetEnumerator();
	}

	public virtual string GetSkillName()
	{
		// Needs the component; HasSkill tells whether it exists.
		return runningSkill.GetStateName();
	}

	internal void PlayIdleAnimation()
	{
		PlayAnimation(SecondaryResourceLoader.GetString(4479));
	}

	internal void PlaySoundCue()
	{
		DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(106767), EmbeddedResourceLoader.GetFloat(141368));
	}

	/// <summary>
	/// Wraps the idle sequence. Each GetEnumerator call returns a new enumerator, so every
	/// StartCoroutine gets its own progress.
	/// </summary>
	[System.Serializable]
	internal sealed class IdleCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFMonster owner;

		public IdleCoroutine(DFMonster monster)
		{
			owner = monster;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new IdleCoroutineEnumerator(owner);
		}

		[System.Serializable]
		internal sealed partial class IdleCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int index;

			internal int state;

			internal DFMonster monster;

			public IdleCoroutineEnumerator(DFMonster owner)
			{
				monster = owner;
			}

			public override bool MoveNext()
			{
				// _state 2 resumes after an icon wait and 1 means finished; any other value starts
				// from the top.
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The tick id taken here is checked after every wait. When IsBeforeTickLimit
				// reports true for it, the routine ends without touching the monster again.
				state = monster.NextTickId();
				monster.PlayIdleAnimation();
				// Any hit flash or pulse is cut off and the colour reset to white before the icons
				// fade in.
				monster.hitFlashing = false;
				monster.pulsing = false;
				monster.partyMemberImage.SetColor(Color.white);
				index = 0;
			loop:
				if (index < monster.actionIcons.Length)
				{
					if (monster.actionIcons[index] != null)
					{
						monster.actionIcons[index].ClearEffects();
						monster.actionIcons[index].SetAlpha(0f);
						monster.actionIcons[index].SetVisible(monster.iconsEnabled);
						monster.actionIcons[index].AddEffect(new ScaleTween(0f, 1f, EFFECT_DURATION));
					}
					// The increment and the wait sit outside the null check, so a null slot still
					// costs half an EFFECT_DURATION; n slots always take n half-durations.
					index += 1;
					return Yield(2, monster.StartCoroutine(monster.CreateStepSequence(0, EFFECT_DURATION / 2f)));
				}
				// Counterpart of Show: the marker appears here if Show already ran while the icons
				// were still fading in.
				monster.iconsReady = true;
				if (monster.isShown)
				{
					monster.marker.SetVisible(true);
				}
				return YieldDefault(1);
			resume2:
				if (monster.IsBeforeTickLimit(state))
				{
					return YieldDefault(1);
				}
				goto loop;
			}
		}
	}

	/// <summary>
	/// Wraps a delayed attack wobble with its own fresh enumerator per run.
	/// </summary>
	[System.Serializable]
	internal sealed class DelayCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal float delay;

		internal DFMonster monster;

		public DelayCoroutine(float delay, DFMonster monster)
		{
			this.delay = delay;
			this.monster = monster;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DelayCoroutineEnumerator(delay, monster);
		}

		[System.Serializable]
		internal sealed partial class DelayCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int index;

			internal int state;

			internal float delay;

			internal DFMonster monster;

			public DelayCoroutineEnumerator(float delay, DFMonster monster)
			{
				this.delay = delay;
				this.monster = monster;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				state = monster.NextTickId();
				// The turn counter is remembered so the routine can tell whether a turn passed
				// during the delay.
				index = monster.turnCounter;
				return Yield(2, monster.StartCoroutine(monster.CreateStepSequence(0, delay)));
			resume2:
				if (monster.IsBeforeTickLimit(state) || monster.IsReady() || index != monster.turnCounter)
				{
					return YieldDefault(1);
				}
				// Same wobble start as TargetCoroutine, followed by a wait of ATTACK_DURATION.
				monster.wobbling = true;
				monster.wobbleTimer = 0f;
				monster.SetForcedUpdate(true);
				return Yield(3, monster.StartCoroutine(monster.CreateStepSequence(0, ATTACK_DURATION)));
			resume3:
				if (!monster.IsBeforeTickLimit(state) && !monster.IsReady())
				{
					monster.PlayIdleAnimation();
				}
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class FlashCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFMonster owner;

		public FlashCoroutine(DFMonster monster)
		{
			owner = monster;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new FlashCoroutineEnumerator(owner);
		}

		[System.Serializable]
		internal sealed partial class FlashCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int state;

			internal DFMonster monster;

			public FlashCoroutineEnumerator(DFMonster owner)
			{
				monster = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// The effect sprite fades in over EFFECT_DURATION while the main sprite is tinted
				// with the blue channel halved.
				state = monster.NextTickId();
				monster.effectSprite.ClearEffects();
				monster.effectSprite.SetAlpha(0f);
				monster.effectSprite.SetVisible(true);
				monster.effectSprite.AddEffect(new ScaleTween(0f, 1f, EFFECT_DURATION));
				monster.partyMemberImage.SetColor(new Color(1f, 1f, 0.5f));
				return Yield(2, monster.StartCoroutine(monster.CreateStepSequence(0, EFFECT_DURATION)));
			resume2:
				if (monster.IsBeforeTickLimit(state))
				{
					return YieldDefault(1);
				}
				// The second half undoes the tint and fades the effect sprite back out.
				monster.partyMemberImage.SetColor(Color.white);
				monster.effectSprite.AddEffect(new ScaleTween(1f, 0f, EFFECT_DURATION));
				return Yield(3, monster.StartCoroutine(monster.CreateStepSequence(0, EFFECT_DURATION)));
			resume3:
				if (!monster.IsBeforeTickLimit(state))
				{
					monster.effectSprite.SetVisible(false);
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Wraps one monster turn against a list of board characters.
	/// </summary>
	[System.Serializable]
	internal sealed class TargetCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFBoardCharacter[] targets;

		internal TutorialTrack callback;

		internal int range;

		internal DFMonster monster;

		public TargetCoroutine(DFBoardCharacter[] targets, TutorialTrack callback, int range, DFMonster monster)
		{
			this.targets = targets;
			this.callback = callback;
			this.range = range;
			this.monster = monster;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new TargetCoroutineEnumerator(targets, callback, range, monster);
		}

		[System.Serializable]
		internal sealed partial class TargetCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal DFBoardCharacter[] targets;

			internal TutorialTrack callback;

			internal int range;

			internal DFMonster monster;

			public TargetCoroutineEnumerator(DFBoardCharacter[] targets, TutorialTrack callback, int range, DFMonster monster)
			{
				this.targets = targets;
				this.callback = callback;
				this.range = range;
				this.monster = monster;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// A monster for which IsReady holds, or a stunned one, skips its turn without
				// advancing turnCounter.
				if (monster.IsReady() || monster.stunned)
				{
					return YieldDefault(1);
				}
				monster.turnCounter += 1;
				// With a skill, the skill coroutine replaces the plain attack. After it, the idle
				// animation plays without a tick-id check.
				if (monster.HasSkill())
				{
					return Yield(2, monster.StartCoroutine(monster.runningSkill.Run(targets, callback, range)));
				}
				monster.wobbling = true;
				monster.wobbleTimer = 0f;
				monster.SetForcedUpdate(true);
				return Yield(3, monster.StartCoroutine(monster.CreateStepSequence(0, ATTACK_DURATION)));
			resume2:
				monster.PlayIdleAnimation();
				return YieldDefault(1);
			resume3:
				if (targets != null)
				{
					int hit = 0;
					for (int i = 0; i < targets.Length && hit < Mathf.Max(1, range); i += 1)
					{
						if (targets[i] != null && (callback == null || !callback.__n02f4d0509942c6181f37f081(i)))
						{
							targets[i].PlayDamageAnimation();
							// Each hit is a single entry of Mathf.Max(1, attack), with the elite
							// flag passed along and no effect or elemental damage.
							targets[i].Apply(new int[] { Mathf.Max(1, monster.GetMonsterData().GetConfig().GetAttack()) }, monster.GetMonsterData().IsElite(), null, null);
							hit += 1;
						}
					}
				}
				monster.PlayIdleAnimation();
				return YieldDefault(1);
			}
		}
	}
}
