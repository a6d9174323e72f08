/*
 * Builds and drives a scrolling shop panel of rows for packs, token conversions, claims, upgrades
 * and two exchanges, each row showing a price, a total and icons tinted by what the player can
 * afford. OnInitialize finds the child widgets once and wires every row button to a small handler.
 * Each handler calls RequestAction or RequestExchange with an action name and an amount. Those
 * methods check balances, then open a confirm popup whose callback object sends the network
 * request. The response handlers apply the rewards, re-run RefreshContent and play or show the
 * rewards. RefreshContent lays the rows out top to bottom with one running vertical cursor, so row
 * order and visibility decide every later row's position.
 */
using System;
using System.Collections.Generic;
using Core;
/// <summary>
/// A panel object whose widget references are all filled by OnInitialize; every other method
/// assumes that lookup has run, because none of them re-checks the fields for null.
/// </summary>
[Serializable]
public class DFMagiclabPanel : JObject
{
	/// <summary>
	/// Set only through SetLobby; PlayRewards and OnMagiclabResponse dereference it, so SetLobby
	/// must be called before any reward can play.
	/// </summary>
	private DFLobbyMaster lobbyMaster;
	/// <summary>
	/// Root child of the panel; every other widget is found beneath it, directly or through
	/// contentPanel.
	/// </summary>
	private JObject zoneHolder;
	/// <summary>
	/// Container for the scroll area, the currency bars and all shop rows; RefreshLayout clears its
	/// effects and resets its position each time the panel is laid out.
	/// </summary>
	private JObject contentPanel;
	/// <summary>
	/// Its press and release handlers tint its label and shift it by a relative offset rather than
	/// setting an absolute position.
	/// </summary>
	private DFButton2 backButton;
	/// <summary>
	/// Overwritten with a configured value on every RefreshLayout.
	/// </summary>
	private int purchaseIndex;
	/// <summary>
	/// Swipe is turned off in compact mode and on otherwise; RefreshContent tells it the layout
	/// changed and resets the scroll value after the rows move.
	/// </summary>
	private JUIScrollableArea scrollArea;
	private JObject contactsButton;
	/// <summary>
	/// Row containers. Every row holds children under the same path strings, so one path finds the
	/// price text, the total text, the icon or the badge in any row.
	/// </summary>
	private JObject foodButton;
	private JObject victoryButton;
	private JObject sandboxAchievementButton;
	private JObject sandboxMineButton;
	private JObject upgradeMineButton;
	private JObject tradeButton;
	private JObject pointsPackButton;
	private JObject firstExchangeButton;
	private JObject secondExchangeButton;
	/// <summary>
	/// Each bar is paired with a text counter; RefreshContent moves the bars by section state and
	/// writes the three token balances and the point total into the counters.
	/// </summary>
	private JObject goldBar;
	private JDynamicText goldCount;
	private JObject gemBar;
	private JDynamicText gemCount;
	private JObject victoryBar;
	private JDynamicText victoryCost;
	private JObject achievementBar;
	private JDynamicText achievementPoint;
	/// <summary>
	/// Written from the final showImage value on each RefreshContent.
	/// </summary>
	private bool provideImage;
	/// <summary>
	/// Opens the event info popup; in the branch where the bonus section is off it is also moved to
	/// a configured offset.
	/// </summary>
	private DFButton2 unlockButton;
	/// <summary>
	/// Shown only when the panel is not compact and an event image row is displayed; hidden in
	/// every other case.
	/// </summary>
	private JAnimatedSprite unlockButtonSprite;
	/// <summary>
	/// Set by SetCompact. When true, swipe is off, the event image row is hidden, showImage comes
	/// from a configured flag and RequestAction plays configured rewards locally instead of
	/// charging the player.
	/// </summary>
	private bool showAwakenButton;
	public DFMagiclabPanel()
	{
	}
	/// <summary>
	/// Resolves every widget by child name or path and attaches the click callbacks; it must run
	/// before RefreshLayout, RefreshContent or any handler, since they all use these fields without
	/// null checks.
	/// </summary>
	public override void OnInitialize()
	{
		// The lookup order matters: contentPanel and the buttons are found under zoneHolder, so
		// zoneHolder must be found first.
		zoneHolder = this.FindChild(SecondaryResourceLoader.GetString(160502));
		contentPanel = zoneHolder.FindChild(SecondaryResourceLoader.GetString(165108));
		// The back button gets its two visual callbacks through the enabled and disabled hooks
		// instead of a click callback.
		backButton = ((DFButton2)(zoneHolder.FindChild(SecondaryResourceLoader.GetString(128769))));
		Boo.Lang.ICallable pressCallback = new CompilerGenerated.ButtonCallback(this.PressButton);
		Boo.Lang.ICallable releaseCallback = new CompilerGenerated.ButtonCallback(this.ReleaseButton);
		this.backButton.SetEnabledCallback(pressCallback);
		this.backButton.SetDisabledCallback(releaseCallback);
		// Found by path rather than as a direct child; its sprite child is then found on the
		// button itself.
		this.unlockButton = ((DFButton2)(this.zoneHolder.FindByPath(SecondaryResourceLoader.GetString(165135))));
		this.unlockButton.SetClickCallback(new CompilerGenerated.VoidCallback(this.ShowEventInfo));
		this.unlockButtonSprite = ((JAnimatedSprite)(((JObject)this.unlockButton).FindChild(SecondaryResourceLoader.GetString(161297))));
		// The scroll area and everything after it are looked up under contentPanel, not
		// zoneHolder.
		this.scrollArea = ((JUIScrollableArea)(this.contentPanel.FindChild(SecondaryResourceLoader.GetString(15561))));
		this.contactsButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165188));
		this.goldBar = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(94435));
		this.goldCount = ((JDynamicText)(this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165247))));
		this.gemBar = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(94527));
		this.gemCount = ((JDynamicText)(this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165284))));
		this.victoryBar = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165319));
		this.victoryCost = ((JDynamicText)(this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165340))));
		this.achievementBar = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165367));
		this.achievementPoint = ((JDynamicText)(this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165394))));
		// Kept only as a local: once its click callback is attached it needs no further updates.
		DFButton2 helpButton = (DFButton2)(this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165427)));
		helpButton.SetClickCallback(new CompilerGenerated.VoidCallback(this.ShowHelp));
		// The row containers must exist before the callbacks below, which find each row's buttons
		// by path inside them.
		this.foodButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165478));
		this.victoryButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165541));
		this.sandboxAchievementButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165618));
		this.sandboxMineButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165701));
		this.upgradeMineButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165786));
		this.tradeButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165867));
		this.pointsPackButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(165942));
		this.firstExchangeButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(166005));
		this.secondExchangeButton = this.contentPanel.FindByPath(SecondaryResourceLoader.GetString(166092));
		// Most rows have two action buttons under the same two child paths. The first usually
		// sends a fixed amount and the second a fixed or balance-capped amount. Both food buttons
		// send the same action name with different amounts.
		this.foodButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.BuyFirstPack));
		this.foodButton.FindByPath(SecondaryResourceLoader.GetString(166240)).SetClickCallback(new CompilerGenerated.VoidCallback(this.BuySecondPack));
		// The points row's second child opens an info popup instead of a second purchase.
		this.pointsPackButton.FindByPath(SecondaryResourceLoader.GetString(166303)).SetClickCallback(new CompilerGenerated.VoidCallback(this.BuyThirdPack));
		this.pointsPackButton.FindByPath(SecondaryResourceLoader.GetString(166362)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ShowPackInfo));
		this.victoryButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ExchangeFirst));
		this.victoryButton.FindByPath(SecondaryResourceLoader.GetString(166240)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ExchangeSecond));
		// The second convert button sends the player's first-token balance capped by a configured
		// maximum, computed when the button is clicked rather than taken from the total text on
		// screen.
		this.sandboxAchievementButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ConvertFirst));
		this.sandboxAchievementButton.FindByPath(SecondaryResourceLoader.GetString(166240)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ConvertCapped));
		this.tradeButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.TradeFirst));
		this.tradeButton.FindByPath(SecondaryResourceLoader.GetString(166240)).SetClickCallback(new CompilerGenerated.VoidCallback(this.TradeSecond));
		// The second claim button sends as many whole claim units as the third-token balance
		// covers, up to a cap; see ClaimScaled.
		this.sandboxMineButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ClaimFirst));
		this.sandboxMineButton.FindByPath(SecondaryResourceLoader.GetString(166240)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ClaimScaled));
		this.upgradeMineButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.UpgradeFirst));
		this.upgradeMineButton.FindByPath(SecondaryResourceLoader.GetString(166240)).SetClickCallback(new CompilerGenerated.VoidCallback(this.UpgradeCapped));
		// Each exchange row wires only the first of the two standard child paths.
		this.firstExchangeButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ExchangeFirstRow));
		this.secondExchangeButton.FindByPath(SecondaryResourceLoader.GetString(166177)).SetClickCallback(new CompilerGenerated.VoidCallback(this.ExchangeSecondRow));
	}
	/// <summary>
	/// Only stores the flag. Its effects appear when RefreshLayout, RefreshContent or RequestAction
	/// next run, so callers should set it before refreshing.
	/// </summary>
	public virtual void SetCompact(bool flag)
	{
		this.showAwakenButton = flag;
	}
	/// <summary>
	/// Full re-show of the panel: sets visibility, swipe mode and row contents, then resets
	/// position, effects and the back button and registers the screen with ScreenTracker.
	/// </summary>
	public virtual void RefreshLayout()
	{
		// Visibility and position values throughout come from configured integers, where any
		// non-zero value means visible.
		this.zoneHolder.SetVisible(EmbeddedResourceLoader.GetInt(135536) != 0);
		// Compact mode locks scrolling, presumably alongside the shortened row list RefreshContent
		// builds for it.
		if (this.showAwakenButton)
		{
			this.scrollArea.DisableSwipe();
		}
		else
		{
			this.scrollArea.EnableSwipe();
		}
		// Contents are rebuilt before the holder is repositioned and given its effect, so the
		// effect starts on a fully laid-out tree.
		this.RefreshContent();
		this.zoneHolder.SetPosition(ColorPalette.DefaultTint);
		// A new effect is added on every call; contentPanel's effects are cleared below, but
		// zoneHolder's are not.
		this.zoneHolder.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(111004)));
		this.SetVisible(EmbeddedResourceLoader.GetInt(135540) != 0);
		this.contentPanel.ClearEffects();
		this.contentPanel.SetVisible(EmbeddedResourceLoader.GetInt(135544) != 0);
		// The content panel is reset to a configured four-component position on every layout,
		// undoing any earlier movement.
		this.contentPanel.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(135548), EmbeddedResourceLoader.GetInt(135552), EmbeddedResourceLoader.GetInt(135556), EmbeddedResourceLoader.GetInt(135560)));
		this.backButton.SetEnabled(EmbeddedResourceLoader.GetInt(135564) != 0);
		this.purchaseIndex = EmbeddedResourceLoader.GetInt(135568);
		// This push is matched by the PopScreen in OnOpen, which pops only while the panel is
		// still visible.
		ScreenTracker.GetInstance().PushScreen(SecondaryResourceLoader.GetString(166445));
	}
	/// <summary>
	/// Lays out all rows with a running vertical cursor and refreshes every price, total, colour
	/// and icon from the current player and config state. OnImageLoaded, both response handlers and
	/// RefreshLayout call it, so it must be repeatable with no leftover state beyond widget
	/// properties.
	/// </summary>
	public virtual void RefreshContent()
	{
		// By default the image row depends on an active event id; compact mode overrides this with
		// a configured flag, whatever the event state.
		string eventId = DataManager.GetInstance().GetCurrentEventId();
		bool showImage = eventId != null;
		if (this.showAwakenButton)
		{
			showImage = (EmbeddedResourceLoader.GetInt(135572) != 0);
		}
		// The bonus-section flag picks one of two sets of bar offsets and whether the points row
		// is placed at all.
		bool sectionEnabled = GameConfig.GetInstance().IsBonusSectionEnabled();
		int points = PlayerProgress.GetInstance().GetPoints();
		int requiredPoints = GameConfig.GetInstance().GetRequiredPoints();
		// The shortage flag is 1 when points are below the requirement and 0 otherwise;
		// pointsRowFirst is true when that flag equals the configured int. For example, 40 of 50
		// points gives 1 and 60 of 50 gives 0, and whichever matches the configured value puts the
		// points row at the top instead of after the sandbox achievement row.
		bool pointsRowFirst = ((points < requiredPoints) ? 1 : 0) == EmbeddedResourceLoader.GetInt(135576);
		if (sectionEnabled)
		{
			// With the section on, the three bars take one configured set of offsets; the else
			// branch uses another and also moves the unlock button.
			this.goldBar.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(135580), (float)EmbeddedResourceLoader.GetInt(135584)));
			this.gemBar.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(135588), (float)EmbeddedResourceLoader.GetInt(135592)));
			this.victoryBar.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(135596), (float)EmbeddedResourceLoader.GetInt(135600)));
			this.achievementBar.SetVisible(EmbeddedResourceLoader.GetInt(135604) != 0);
		}
		else
		{
			this.goldBar.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(135608), (float)EmbeddedResourceLoader.GetInt(135612)));
			this.gemBar.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(135616), (float)EmbeddedResourceLoader.GetInt(135620)));
			this.victoryBar.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(135624), (float)EmbeddedResourceLoader.GetInt(135628)));
			this.achievementBar.SetVisible(EmbeddedResourceLoader.GetInt(135632) != 0);
			((JObject)this.unlockButton).SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(135636), (float)EmbeddedResourceLoader.GetInt(135640)));
		}
		this.provideImage = showImage;
		// offsetY is the layout cursor. Each placed row sits at minus offsetY minus its height
		// over a configured divisor, then the cursor advances by height plus spacing. Starting at
		// 10 with an 80-unit row and spacing 6, the next row begins at 96.
		float spacing = EmbeddedResourceLoader.GetInt(135644);
		float offsetY = EmbeddedResourceLoader.GetInt(135648);
		// size carries the last measured row height; the image row below may reuse it when it does
		// not re-measure.
		UnityEngine.Vector2 size;
		size = default(UnityEngine.Vector2);
		float rowWidth = EmbeddedResourceLoader.GetInt(135652);
		JSprite sprite = null;
		// The points row starts from a configured visibility so that, when neither placement
		// branch runs, it keeps that state.
		this.pointsPackButton.SetVisible(EmbeddedResourceLoader.GetInt(135656) != 0);
		// Top placement of the points row. Exactly one of this branch and the later one can run,
		// because they test pointsRowFirst in opposite senses.
		if (sectionEnabled && pointsRowFirst)
		{
			sprite = (this.pointsPackButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
			// The row background is set from the shared collection first, so GetDimensions returns
			// that sprite's size for the height.
			sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166489));
			size = sprite.GetDimensions();
			this.pointsPackButton.SetSize(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(135660), (float)EmbeddedResourceLoader.GetInt(135664), rowWidth, size.y));
			// The position uses the cursor before it advances, so the row's vertical anchor sits
			// below everything placed earlier.
			this.pointsPackButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135668), (float)EmbeddedResourceLoader.GetInt(135672), (float)EmbeddedResourceLoader.GetInt(135676), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135680)));
			// The image child inside the points row follows showImage even though this row has no
			// event image of its own.
			this.pointsPackButton.FindByPath(SecondaryResourceLoader.GetString(166542)).SetVisible(showImage);
			this.pointsPackButton.SetVisible(EmbeddedResourceLoader.GetInt(135684) != 0);
			offsetY += size.y + spacing;
		}
		// Event image row: uses a loaded online image when there is one, otherwise a collection
		// sprite named after the event, otherwise a default sprite.
		if (showImage)
		{
			string imageUrl = DataManager.GetInstance().GetEventImageUrl();
			UnityEngine.Sprite onlineSprite = null;
			string spriteName = null;
			// A non-empty URL starts a load and reads any sprite already cached. The first call
			// may find none; OnImageLoaded then runs RefreshContent again to pick it up.
			if (!string.IsNullOrEmpty(imageUrl))
			{
				List<string> urls = new List<string>();
				urls.Add(imageUrl);
				OnlineImageManager.GetInstance().LoadImages(urls, new CompilerGenerated.VoidCallback(this.OnImageLoaded));
				onlineSprite = OnlineImageManager.GetInstance().GetSprite(imageUrl);
				// Unity's implicit bool is false for both null and destroyed sprites, so only a
				// live sprite supplies the size.
				if (onlineSprite)
				{
					float width = onlineSprite.rect.width;
					UnityEngine.Rect rect = onlineSprite.rect;
					size = new UnityEngine.Vector2(width, rect.height);
				}
			}
			else
			{
				// With no URL, the sprite name is a fixed prefix plus the event id; in compact
				// mode the event id may be null, and string concatenation then appends nothing.
				spriteName = SecondaryResourceLoader.GetString(166589) + eventId;
			}
			// Reached when a URL exists but its sprite is not loaded yet: the default sprite name
			// fills the row until the load completes.
			if (onlineSprite == null && spriteName == null)
			{
				spriteName = SecondaryResourceLoader.GetString(166624);
			}
			sprite = (this.foodButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
			JSimpleSprite imageSprite = (((JObject)sprite).FindChild(SecondaryResourceLoader.GetString(122685)) as JSimpleSprite);
			// The collection path runs whenever a sprite name was chosen or no online sprite
			// exists. The default sprite is set first and replaced only if the collection holds
			// the chosen name, so a missing event sprite falls back to the default.
			if (!string.IsNullOrEmpty(spriteName) || onlineSprite == null)
			{
				sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166624));
				if (sprite.HasSpriteNamed(spriteName))
				{
					sprite.SetSprite5(spriteName);
				}
				size = sprite.GetDimensions();
				((JObject)imageSprite).SetVisible(EmbeddedResourceLoader.GetInt(135688) != 0);
			}
			else
			{
				((JObject)imageSprite).SetVisible(EmbeddedResourceLoader.GetInt(135692) != 0);
				// The online sprite goes into the inner renderer while the frame shows a sprite
				// from the default collection; ClearDetail later clears this renderer.
				imageSprite.GetSpriteRenderer().sprite = onlineSprite;
				sprite.SetSprite4(SpriteCache.GetInstance().GetDefaultCollection(), SecondaryResourceLoader.GetString(8313));
			}
			// Height is the online sprite's rect height or the collection sprite's dimensions,
			// whichever path set size above.
			this.foodButton.SetSize(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(135696), (float)EmbeddedResourceLoader.GetInt(135700), rowWidth, size.y));
			this.foodButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135704), (float)EmbeddedResourceLoader.GetInt(135708), (float)EmbeddedResourceLoader.GetInt(135712), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135716)));
			this.foodButton.FindByPath(SecondaryResourceLoader.GetString(166542)).SetVisible(showImage);
		}
		// The image row takes up space only outside compact mode. In compact mode it is hidden and
		// the cursor does not move even when showImage came back true from the configured flag.
		if (!this.showAwakenButton && showImage)
		{
			offsetY += size.y + spacing;
			this.foodButton.SetVisible(EmbeddedResourceLoader.GetInt(135720) != 0);
			((JObject)this.unlockButtonSprite).SetVisible(EmbeddedResourceLoader.GetInt(135724) != 0);
		}
		else
		{
			this.foodButton.SetVisible(EmbeddedResourceLoader.GetInt(135728) != 0);
			((JObject)this.unlockButtonSprite).SetVisible(EmbeddedResourceLoader.GetInt(135732) != 0);
		}
		// Victory and sandbox achievement rows are always placed, using the same background sprite
		// name, and each moves the cursor by its own measured height.
		sprite = (this.victoryButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
		sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166681));
		size = sprite.GetDimensions();
		this.victoryButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135736), (float)EmbeddedResourceLoader.GetInt(135740), (float)EmbeddedResourceLoader.GetInt(135744), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135748)));
		offsetY += size.y + spacing;
		this.victoryButton.SetVisible(EmbeddedResourceLoader.GetInt(135752) != 0);
		// No visibility change here, so this row keeps whatever visibility it already had.
		sprite = (this.sandboxAchievementButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
		sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166681));
		size = sprite.GetDimensions();
		this.sandboxAchievementButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135756), (float)EmbeddedResourceLoader.GetInt(135760), (float)EmbeddedResourceLoader.GetInt(135764), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135768)));
		offsetY += size.y + spacing;
		// Lower placement of the points row, used when the section is on and the points row did
		// not go first; its configured size and position values are separate from the top
		// placement's.
		if (sectionEnabled && !pointsRowFirst)
		{
			sprite = (this.pointsPackButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
			sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166489));
			size = sprite.GetDimensions();
			this.pointsPackButton.SetSize(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(135772), (float)EmbeddedResourceLoader.GetInt(135776), rowWidth, size.y));
			this.pointsPackButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135780), (float)EmbeddedResourceLoader.GetInt(135784), (float)EmbeddedResourceLoader.GetInt(135788), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135792)));
			this.pointsPackButton.FindByPath(SecondaryResourceLoader.GetString(166542)).SetVisible(showImage);
			this.pointsPackButton.SetVisible(EmbeddedResourceLoader.GetInt(135796) != 0);
			offsetY += size.y + spacing;
		}
		// Trade, sandbox mine and upgrade rows share one background sprite and are always placed,
		// in this order, after the points row slot.
		sprite = (this.tradeButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
		sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166718));
		size = sprite.GetDimensions();
		this.tradeButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135800), (float)EmbeddedResourceLoader.GetInt(135804), (float)EmbeddedResourceLoader.GetInt(135808), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135812)));
		offsetY += size.y + spacing;
		sprite = (this.sandboxMineButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
		sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166718));
		size = sprite.GetDimensions();
		this.sandboxMineButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135816), (float)EmbeddedResourceLoader.GetInt(135820), (float)EmbeddedResourceLoader.GetInt(135824), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135828)));
		offsetY += size.y + spacing;
		sprite = (this.upgradeMineButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
		sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(166718));
		size = sprite.GetDimensions();
		this.upgradeMineButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135832), (float)EmbeddedResourceLoader.GetInt(135836), (float)EmbeddedResourceLoader.GetInt(135840), -offsetY - size.y / EmbeddedResourceLoader.GetInt(135844)));
		offsetY += size.y + spacing;
		// Counters show raw balances; the points counter reuses the value read at the top, so it
		// matches the test that chose the row order.
		this.goldCount.SetText(PlayerProgress.GetInstance().GetFirstTokens().ToString());
		this.gemCount.SetText(PlayerProgress.GetInstance().GetSecondTokens().ToString());
		this.victoryCost.SetText(PlayerProgress.GetInstance().GetThirdTokens().ToString());
		this.achievementPoint.SetText(points.ToString());
		// Affordability tinting: the single price takes one colour when it exceeds the current
		// currency and another when it fits.
		int firstPackPrice = GameConfig.GetInstance().GetFirstPackPrice();
		JDynamicText firstPriceText = (JDynamicText)(this.foodButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
		JDynamicText firstTotalText = (JDynamicText)(this.foodButton.FindByPath(SecondaryResourceLoader.GetString(166858)));
		firstPriceText.SetText(firstPackPrice.ToString());
		if (firstPackPrice > PlayerProgress.GetInstance().GetCurrency())
		{
			firstPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135848), (float)EmbeddedResourceLoader.GetInt(135852), (float)EmbeddedResourceLoader.GetInt(135856)));
		}
		else
		{
			firstPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135860), (float)EmbeddedResourceLoader.GetInt(135864), (float)EmbeddedResourceLoader.GetInt(135868)));
		}
		// The total is the unit price times a configured multiplier. The same product is compared
		// with currency, so a price of 50 can fit a balance of 120 while the total fails once the
		// multiplier goes above 2.
		firstTotalText.SetText((firstPackPrice * EmbeddedResourceLoader.GetInt(135872)).ToString());
		if (firstPackPrice * EmbeddedResourceLoader.GetInt(135876) > PlayerProgress.GetInstance().GetCurrency())
		{
			firstTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135880), (float)EmbeddedResourceLoader.GetInt(135884), (float)EmbeddedResourceLoader.GetInt(135888)));
		}
		else
		{
			firstTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135892), (float)EmbeddedResourceLoader.GetInt(135896), (float)EmbeddedResourceLoader.GetInt(135900)));
		}
		// Each icon uses a localized sprite when the collection has one named base plus language
		// suffix; otherwise it uses base plus a fixed fallback suffix. All four icons resolve the
		// same way.
		string languageSuffix = LocaleSettings.GetInstance().GetLanguageSuffix();
		tk2dSpriteCollectionData collection = SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828));
		string primaryIcon = SecondaryResourceLoader.GetString(166963);
		if (collection.GetSpriteDefinition(Boo.Lang.Runtime.RuntimeServices.op_Addition(primaryIcon, languageSuffix)) != null)
		{
			primaryIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(primaryIcon, languageSuffix);
		}
		else
		{
			primaryIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(primaryIcon, SecondaryResourceLoader.GetString(1291));
		}
		string secondaryIcon = SecondaryResourceLoader.GetString(167002);
		if (collection.GetSpriteDefinition(Boo.Lang.Runtime.RuntimeServices.op_Addition(secondaryIcon, languageSuffix)) != null)
		{
			secondaryIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(secondaryIcon, languageSuffix);
		}
		else
		{
			secondaryIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(secondaryIcon, SecondaryResourceLoader.GetString(1291));
		}
		string packIcon = SecondaryResourceLoader.GetString(167043);
		if (collection.GetSpriteDefinition(Boo.Lang.Runtime.RuntimeServices.op_Addition(packIcon, languageSuffix)) != null)
		{
			packIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(packIcon, languageSuffix);
		}
		else
		{
			packIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(packIcon, SecondaryResourceLoader.GetString(1291));
		}
		string pointsIcon = SecondaryResourceLoader.GetString(167080);
		if (collection.GetSpriteDefinition(Boo.Lang.Runtime.RuntimeServices.op_Addition(pointsIcon, languageSuffix)) != null)
		{
			pointsIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(pointsIcon, languageSuffix);
		}
		else
		{
			pointsIcon = Boo.Lang.Runtime.RuntimeServices.op_Addition(pointsIcon, SecondaryResourceLoader.GetString(1291));
		}
		// The collection reference is dropped once the four icon names are resolved; later lookups
		// ask SpriteCache again.
		collection = null;
		// Icons are centred by subtracting half their measured size through configured divisors
		// and offsets, so a localized icon of a different size still lines up.
		JSprite iconSprite = (JSprite)(this.foodButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
		iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), packIcon);
		UnityEngine.Vector2 iconSize = iconSprite.GetDimensions();
		((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135904), EmbeddedResourceLoader.GetFloat(135908), -iconSize.x / EmbeddedResourceLoader.GetFloat(135912) - EmbeddedResourceLoader.GetInt(135916), -iconSize.y / EmbeddedResourceLoader.GetFloat(135920) - EmbeddedResourceLoader.GetInt(135924)));
		iconSprite = (JSprite)(this.pointsPackButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
		iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), pointsIcon);
		iconSize = iconSprite.GetDimensions();
		((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(135928), EmbeddedResourceLoader.GetFloat(135932), -iconSize.x / EmbeddedResourceLoader.GetFloat(135936) - EmbeddedResourceLoader.GetInt(135940), -iconSize.y / EmbeddedResourceLoader.GetFloat(135944) - EmbeddedResourceLoader.GetInt(135948)));
		// The required-points text takes the pointsRowFirst colour, the same test that decides the
		// row order.
		JDynamicText requiredPointsText = (JDynamicText)(this.pointsPackButton.FindByPath(SecondaryResourceLoader.GetString(167164)));
		requiredPointsText.SetText(requiredPoints.ToString());
		if (pointsRowFirst)
		{
			requiredPointsText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135952), (float)EmbeddedResourceLoader.GetInt(135956), (float)EmbeddedResourceLoader.GetInt(135960)));
		}
		else
		{
			requiredPointsText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135964), (float)EmbeddedResourceLoader.GetInt(135968), (float)EmbeddedResourceLoader.GetInt(135972)));
		}
		// The second pack's price and total are tinted against currency exactly like the first
		// pack's, but in the victory row.
		int secondPackPrice = GameConfig.GetInstance().GetSecondPackPrice();
		JDynamicText secondPriceText = (JDynamicText)(this.victoryButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
		JDynamicText secondTotalText = (JDynamicText)(this.victoryButton.FindByPath(SecondaryResourceLoader.GetString(166858)));
		secondPriceText.SetText(secondPackPrice.ToString());
		if (secondPackPrice > PlayerProgress.GetInstance().GetCurrency())
		{
			secondPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135976), (float)EmbeddedResourceLoader.GetInt(135980), (float)EmbeddedResourceLoader.GetInt(135984)));
		}
		else
		{
			secondPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(135988), (float)EmbeddedResourceLoader.GetInt(135992), (float)EmbeddedResourceLoader.GetInt(135996)));
		}
		secondTotalText.SetText((secondPackPrice * EmbeddedResourceLoader.GetInt(136000)).ToString());
		if (secondPackPrice * EmbeddedResourceLoader.GetInt(136004) > PlayerProgress.GetInstance().GetCurrency())
		{
			secondTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136008), (float)EmbeddedResourceLoader.GetInt(136012), (float)EmbeddedResourceLoader.GetInt(136016)));
		}
		else
		{
			secondTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136020), (float)EmbeddedResourceLoader.GetInt(136024), (float)EmbeddedResourceLoader.GetInt(136028)));
		}
		iconSprite = (JSprite)(this.victoryButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
		iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), secondaryIcon);
		iconSize = iconSprite.GetDimensions();
		((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136032), EmbeddedResourceLoader.GetFloat(136036), -iconSize.x / EmbeddedResourceLoader.GetFloat(136040) - EmbeddedResourceLoader.GetInt(136044), -iconSize.y / EmbeddedResourceLoader.GetFloat(136048) - EmbeddedResourceLoader.GetInt(136052)));
		// The badge sits to the left of the icon at minus the icon width minus two configured
		// gaps, so a wider localized icon pushes the badge further left.
		JSprite badgeSprite = (JSprite)(this.victoryButton.FindByPath(SecondaryResourceLoader.GetString(167265)));
		((JObject)badgeSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136056), EmbeddedResourceLoader.GetFloat(136060), -iconSize.x - EmbeddedResourceLoader.GetInt(136064) - EmbeddedResourceLoader.GetInt(136068), (float)EmbeddedResourceLoader.GetInt(136072)));
		// Conversion rows show a fixed text instead of a numeric price and are tinted by token
		// balance rather than currency.
		JDynamicText convertPriceText = (JDynamicText)(this.sandboxAchievementButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
		JDynamicText convertTotalText = (JDynamicText)(this.sandboxAchievementButton.FindByPath(SecondaryResourceLoader.GetString(166858)));
		convertPriceText.SetText(SecondaryResourceLoader.GetString(17927));
		if (PlayerProgress.GetInstance().GetFirstTokens() < EmbeddedResourceLoader.GetInt(136076))
		{
			convertPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136080), (float)EmbeddedResourceLoader.GetInt(136084), (float)EmbeddedResourceLoader.GetInt(136088)));
		}
		else
		{
			convertPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136092), (float)EmbeddedResourceLoader.GetInt(136096), (float)EmbeddedResourceLoader.GetInt(136100)));
		}
		// The convert total is the first-token balance capped by a configured maximum;
		// ConvertCapped sends the amount the same way, so the number shown matches the amount
		// requested.
		int convertAmount = UnityEngine.Mathf.Min(PlayerProgress.GetInstance().GetFirstTokens(), EmbeddedResourceLoader.GetInt(136104));
		convertTotalText.SetText(convertAmount.ToString());
		if (PlayerProgress.GetInstance().GetFirstTokens() < EmbeddedResourceLoader.GetInt(136108))
		{
			convertTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136112), (float)EmbeddedResourceLoader.GetInt(136116), (float)EmbeddedResourceLoader.GetInt(136120)));
		}
		else
		{
			convertTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136124), (float)EmbeddedResourceLoader.GetInt(136128), (float)EmbeddedResourceLoader.GetInt(136132)));
		}
		iconSprite = (JSprite)(this.sandboxAchievementButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
		iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), secondaryIcon);
		iconSize = iconSprite.GetDimensions();
		((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136136), EmbeddedResourceLoader.GetFloat(136140), -iconSize.x / EmbeddedResourceLoader.GetFloat(136144) - EmbeddedResourceLoader.GetInt(136148), -iconSize.y / EmbeddedResourceLoader.GetFloat(136152) - EmbeddedResourceLoader.GetInt(136156)));
		badgeSprite = (JSprite)(this.sandboxAchievementButton.FindByPath(SecondaryResourceLoader.GetString(167265)));
		((JObject)badgeSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136160), EmbeddedResourceLoader.GetFloat(136164), -iconSize.x - EmbeddedResourceLoader.GetInt(136168) - EmbeddedResourceLoader.GetInt(136172), (float)EmbeddedResourceLoader.GetInt(136176)));
		// Trade prices, totals and tints work like the pack rows but use the third pack price.
		int thirdPackPrice = GameConfig.GetInstance().GetThirdPackPrice();
		JDynamicText tradePriceText = (JDynamicText)(this.tradeButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
		JDynamicText tradeTotalText = (JDynamicText)(this.tradeButton.FindByPath(SecondaryResourceLoader.GetString(166858)));
		tradePriceText.SetText(thirdPackPrice.ToString());
		if (thirdPackPrice > PlayerProgress.GetInstance().GetCurrency())
		{
			tradePriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136180), (float)EmbeddedResourceLoader.GetInt(136184), (float)EmbeddedResourceLoader.GetInt(136188)));
		}
		else
		{
			tradePriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136192), (float)EmbeddedResourceLoader.GetInt(136196), (float)EmbeddedResourceLoader.GetInt(136200)));
		}
		tradeTotalText.SetText((thirdPackPrice * EmbeddedResourceLoader.GetInt(136204)).ToString());
		if (thirdPackPrice * EmbeddedResourceLoader.GetInt(136208) > PlayerProgress.GetInstance().GetCurrency())
		{
			tradeTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136212), (float)EmbeddedResourceLoader.GetInt(136216), (float)EmbeddedResourceLoader.GetInt(136220)));
		}
		else
		{
			tradeTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136224), (float)EmbeddedResourceLoader.GetInt(136228), (float)EmbeddedResourceLoader.GetInt(136232)));
		}
		iconSprite = (JSprite)(this.tradeButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
		iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), primaryIcon);
		iconSize = iconSprite.GetDimensions();
		((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136236), EmbeddedResourceLoader.GetFloat(136240), -iconSize.x / EmbeddedResourceLoader.GetFloat(136244) - EmbeddedResourceLoader.GetInt(136248), -iconSize.y / EmbeddedResourceLoader.GetFloat(136252) - EmbeddedResourceLoader.GetInt(136256)));
		badgeSprite = (JSprite)(this.tradeButton.FindByPath(SecondaryResourceLoader.GetString(167265)));
		((JObject)badgeSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136260), EmbeddedResourceLoader.GetFloat(136264), -iconSize.x - EmbeddedResourceLoader.GetInt(136268) - EmbeddedResourceLoader.GetInt(136272), (float)EmbeddedResourceLoader.GetInt(136276)));
		// Upgrade mirrors conversion with second tokens: fixed price text, balance-based tint and
		// a capped amount.
		JDynamicText upgradePriceText = (JDynamicText)(this.upgradeMineButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
		JDynamicText upgradeTotalText = (JDynamicText)(this.upgradeMineButton.FindByPath(SecondaryResourceLoader.GetString(166858)));
		upgradePriceText.SetText(SecondaryResourceLoader.GetString(17927));
		if (PlayerProgress.GetInstance().GetSecondTokens() < EmbeddedResourceLoader.GetInt(136280))
		{
			upgradePriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136284), (float)EmbeddedResourceLoader.GetInt(136288), (float)EmbeddedResourceLoader.GetInt(136292)));
		}
		else
		{
			upgradePriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136296), (float)EmbeddedResourceLoader.GetInt(136300), (float)EmbeddedResourceLoader.GetInt(136304)));
		}
		int upgradeAmount = UnityEngine.Mathf.Min(PlayerProgress.GetInstance().GetSecondTokens(), EmbeddedResourceLoader.GetInt(136308));
		upgradeTotalText.SetText(upgradeAmount.ToString());
		if (PlayerProgress.GetInstance().GetSecondTokens() < EmbeddedResourceLoader.GetInt(136312))
		{
			upgradeTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136316), (float)EmbeddedResourceLoader.GetInt(136320), (float)EmbeddedResourceLoader.GetInt(136324)));
		}
		else
		{
			upgradeTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136328), (float)EmbeddedResourceLoader.GetInt(136332), (float)EmbeddedResourceLoader.GetInt(136336)));
		}
		iconSprite = (JSprite)(this.upgradeMineButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
		iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), primaryIcon);
		iconSize = iconSprite.GetDimensions();
		((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136340), EmbeddedResourceLoader.GetFloat(136344), -iconSize.x / EmbeddedResourceLoader.GetFloat(136348) - EmbeddedResourceLoader.GetInt(136352), -iconSize.y / EmbeddedResourceLoader.GetFloat(136356) - EmbeddedResourceLoader.GetInt(136360)));
		badgeSprite = (JSprite)(this.upgradeMineButton.FindByPath(SecondaryResourceLoader.GetString(167265)));
		((JObject)badgeSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136364), EmbeddedResourceLoader.GetFloat(136368), -iconSize.x - EmbeddedResourceLoader.GetInt(136372) - EmbeddedResourceLoader.GetInt(136376), (float)EmbeddedResourceLoader.GetInt(136380)));
		// Claim prices are in third tokens per unit; the price text turns to the unaffordable
		// colour when the balance cannot cover one unit.
		int claimUnitCost = GameConfig.GetInstance().GetClaimUnitCost();
		JDynamicText claimPriceText = (JDynamicText)(this.sandboxMineButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
		JDynamicText claimTotalText = (JDynamicText)(this.sandboxMineButton.FindByPath(SecondaryResourceLoader.GetString(166858)));
		claimPriceText.SetText(claimUnitCost.ToString());
		if (PlayerProgress.GetInstance().GetThirdTokens() < claimUnitCost)
		{
			claimPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136384), (float)EmbeddedResourceLoader.GetInt(136388), (float)EmbeddedResourceLoader.GetInt(136392)));
		}
		else
		{
			claimPriceText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136396), (float)EmbeddedResourceLoader.GetInt(136400), (float)EmbeddedResourceLoader.GetInt(136404)));
		}
		// Whole units are counted with integer division and then capped. With unit cost 30 and 95
		// tokens, 95 / 30 = 3, and if the cap is at least 3 the total shown is 90; ClaimScaled
		// requests the same count.
		int claimCount = UnityEngine.Mathf.Min(PlayerProgress.GetInstance().GetThirdTokens() / claimUnitCost, EmbeddedResourceLoader.GetInt(136408));
		claimTotalText.SetText((claimCount * claimUnitCost).ToString());
		// The total's tint depends on the unit count, not on the balance, so a balance just under
		// a full extra unit does not change it.
		if (claimCount < EmbeddedResourceLoader.GetInt(136412))
		{
			claimTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136416), (float)EmbeddedResourceLoader.GetInt(136420), (float)EmbeddedResourceLoader.GetInt(136424)));
		}
		else
		{
			claimTotalText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136428), (float)EmbeddedResourceLoader.GetInt(136432), (float)EmbeddedResourceLoader.GetInt(136436)));
		}
		iconSprite = (JSprite)(this.sandboxMineButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
		iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), primaryIcon);
		iconSize = iconSprite.GetDimensions();
		((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136440), EmbeddedResourceLoader.GetFloat(136444), -iconSize.x / EmbeddedResourceLoader.GetFloat(136448) - EmbeddedResourceLoader.GetInt(136452), -iconSize.y / EmbeddedResourceLoader.GetFloat(136456) - EmbeddedResourceLoader.GetInt(136460)));
		badgeSprite = (JSprite)(this.sandboxMineButton.FindByPath(SecondaryResourceLoader.GetString(167265)));
		((JObject)badgeSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136464), EmbeddedResourceLoader.GetFloat(136468), -iconSize.x - EmbeddedResourceLoader.GetInt(136472) - EmbeddedResourceLoader.GetInt(136476), (float)EmbeddedResourceLoader.GetInt(136480)));
		// The two exchange rows are laid out and priced only after the player unlocks the named
		// feature; otherwise both are set to configured visibilities and the cursor stops at the
		// upgrade row.
		if (PlayerProgress.GetInstance().HasUnlocked(SecondaryResourceLoader.GetString(134042)))
		{
			sprite = (this.firstExchangeButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
			sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(167322));
			size = sprite.GetDimensions();
			this.firstExchangeButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136484), (float)EmbeddedResourceLoader.GetInt(136488), (float)EmbeddedResourceLoader.GetInt(136492), -offsetY - size.y / EmbeddedResourceLoader.GetInt(136496)));
			// The cursor advances after each exchange row, so the second exchange row always sits
			// below the first.
			offsetY += size.y + spacing;
			this.firstExchangeButton.SetVisible(EmbeddedResourceLoader.GetInt(136500) != 0);
			sprite = (this.secondExchangeButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
			sprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), SecondaryResourceLoader.GetString(167371));
			size = sprite.GetDimensions();
			this.secondExchangeButton.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136504), (float)EmbeddedResourceLoader.GetInt(136508), (float)EmbeddedResourceLoader.GetInt(136512), -offsetY - size.y / EmbeddedResourceLoader.GetInt(136516)));
			offsetY += size.y + spacing;
			int firstExchangePrice = GameConfig.GetInstance().GetFirstExchangePrice();
			JDynamicText firstExchangeText = (JDynamicText)(this.firstExchangeButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
			firstExchangeText.SetText(firstExchangePrice.ToString());
			if (firstExchangePrice > PlayerProgress.GetInstance().GetCurrency())
			{
				firstExchangeText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136520), (float)EmbeddedResourceLoader.GetInt(136524), (float)EmbeddedResourceLoader.GetInt(136528)));
			}
			else
			{
				firstExchangeText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136532), (float)EmbeddedResourceLoader.GetInt(136536), (float)EmbeddedResourceLoader.GetInt(136540)));
			}
			iconSprite = (JSprite)(this.firstExchangeButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
			iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), secondaryIcon);
			iconSize = iconSprite.GetDimensions();
			((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136544), EmbeddedResourceLoader.GetFloat(136548), -iconSize.x / EmbeddedResourceLoader.GetFloat(136552) - EmbeddedResourceLoader.GetInt(136556), -iconSize.y / EmbeddedResourceLoader.GetFloat(136560) - EmbeddedResourceLoader.GetInt(136564)));
			badgeSprite = (JSprite)(this.firstExchangeButton.FindByPath(SecondaryResourceLoader.GetString(167265)));
			((JObject)badgeSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136568), EmbeddedResourceLoader.GetFloat(136572), -iconSize.x - EmbeddedResourceLoader.GetInt(136576) - EmbeddedResourceLoader.GetInt(136580), (float)EmbeddedResourceLoader.GetInt(136584)));
			int secondExchangePrice = GameConfig.GetInstance().GetSecondExchangePrice();
			JDynamicText secondExchangeText = (JDynamicText)(this.secondExchangeButton.FindByPath(SecondaryResourceLoader.GetString(166753)));
			secondExchangeText.SetText(secondExchangePrice.ToString());
			if (secondExchangePrice > PlayerProgress.GetInstance().GetCurrency())
			{
				secondExchangeText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136588), (float)EmbeddedResourceLoader.GetInt(136592), (float)EmbeddedResourceLoader.GetInt(136596)));
			}
			else
			{
				secondExchangeText.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.GetInt(136600), (float)EmbeddedResourceLoader.GetInt(136604), (float)EmbeddedResourceLoader.GetInt(136608)));
			}
			iconSprite = (JSprite)(this.secondExchangeButton.FindByPath(SecondaryResourceLoader.GetString(167117)));
			iconSprite.SetSprite4(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.GetString(163828)), primaryIcon);
			iconSize = iconSprite.GetDimensions();
			((JObject)iconSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136612), EmbeddedResourceLoader.GetFloat(136616), -iconSize.x / EmbeddedResourceLoader.GetFloat(136620) - EmbeddedResourceLoader.GetInt(136624), -iconSize.y / EmbeddedResourceLoader.GetFloat(136628) - EmbeddedResourceLoader.GetInt(136632)));
			badgeSprite = (JSprite)(this.secondExchangeButton.FindByPath(SecondaryResourceLoader.GetString(167265)));
			((JObject)badgeSprite).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetFloat(136636), EmbeddedResourceLoader.GetFloat(136640), -iconSize.x - EmbeddedResourceLoader.GetInt(136644) - EmbeddedResourceLoader.GetInt(136648), (float)EmbeddedResourceLoader.GetInt(136652)));
			// Visibility is set after both rows are positioned and their texts filled.
			this.secondExchangeButton.SetVisible(EmbeddedResourceLoader.GetInt(136656) != 0);
			this.firstExchangeButton.SetVisible(EmbeddedResourceLoader.GetInt(136660) != 0);
		}
		else
		{
			this.secondExchangeButton.SetVisible(EmbeddedResourceLoader.GetInt(136664) != 0);
			this.firstExchangeButton.SetVisible(EmbeddedResourceLoader.GetInt(136668) != 0);
		}
		// The scroll area is told about the layout change only after every row has moved, then its
		// scroll value is reset to a configured value.
		this.scrollArea.OnLayoutChanged();
		this.scrollArea.SetScrollValue((float)EmbeddedResourceLoader.GetInt(136672));
	}
	/// <summary>
	/// Tears the panel down rather than filling it: pops the screen pushed by RefreshLayout, then
	/// clears effects, flushes pending ticks, disposes the child tree and sets visibility.
	/// </summary>
	public virtual void OnOpen()
	{
		// Popping only while visible keeps pushes and pops balanced when the panel was never laid
		// out.
		if (this.visible_)
		{
			ScreenTracker.GetInstance().PopScreen();
		}
		// Effects are cleared before ticks are committed and the tree is disposed, so no effect
		// runs on a disposed child.
		this.ClearEffectsTree();
		this.CommitTicksRecursive();
		this.DisposeTree();
		this.SetVisible(EmbeddedResourceLoader.GetInt(136676) != 0);
	}
	/// <summary>
	/// Must be called before any reward sequence plays; PlayRewards and OnMagiclabResponse use this
	/// reference without checking it.
	/// </summary>
	public virtual void SetLobby(DFLobbyMaster lobby)
	{
		this.lobbyMaster = lobby;
	}
	/// <summary>
	/// Checks what an action costs and opens a confirm popup. Confirming sends the request, and
	/// RequestResponseHandler applies the result. An unknown action name shows a generic message,
	/// and a failed check shows an error without a popup.
	/// </summary>
	public virtual void RequestAction(string actionName, int amount)
	{
		DFMagiclabPanel.MagiclabRequest request = new DFMagiclabPanel.MagiclabRequest();
		request.ActionName = actionName;
		request.ActionAmount = amount;
		// Compact mode skips every cost check and server call. It builds rewards from an id array
		// in a config section and plays them at once.
		if (this.showAwakenButton)
		{
			Dictionary<string, object> section = GameConfig.GetInstance().GetSection(SecondaryResourceLoader.GetString(162836));
			int[] ids = DefaultOptions.ToIntArray(section[SecondaryResourceLoader.GetString(9266)]);
			TutorialStep[] rewards = new TutorialStep[ids.Length];
			// One reward per configured id, each with a configured kind and count; the array
			// length follows the id list, so an empty list plays an empty sequence.
			for (int i = EmbeddedResourceLoader.GetInt(136680); i < rewards.Length; i += EmbeddedResourceLoader.GetInt(136692))
			{
				rewards[i] = new TutorialStep(EmbeddedResourceLoader.GetInt(136684), ids[i], EmbeddedResourceLoader.GetInt(136688));
			}
			this.PlayRewards(rewards, EmbeddedResourceLoader.GetInt(136696) != 0, EmbeddedResourceLoader.GetInt(136700));
			return;
		}
		// All prices are read up front; only the branch matching the action name uses them.
		int claimUnitCost = GameConfig.GetInstance().GetClaimUnitCost();
		int firstPackPrice = GameConfig.GetInstance().GetFirstPackPrice();
		int secondPackPrice = GameConfig.GetInstance().GetSecondPackPrice();
		int thirdPackPrice = GameConfig.GetInstance().GetThirdPackPrice();
		string message = null;
		string[] messageArgs = null;
		if (request.ActionName == SecondaryResourceLoader.GetString(13241))
		{
			// The cost is price times amount. With price 40 and amount 3, a balance under 120
			// shows the not-enough-currency overlay and nothing is sent.
			if (PlayerProgress.GetInstance().GetCurrency() < secondPackPrice * request.ActionAmount)
			{
				DFOverlay.GetInstance().ShowNotEnoughCurrency();
				return;
			}
			message = SecondaryResourceLoader.GetString(167418);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136704)];
			messageArgs[EmbeddedResourceLoader.GetInt(136708)] = request.ActionAmount.ToString();
			messageArgs[EmbeddedResourceLoader.GetInt(136712)] = (secondPackPrice * request.ActionAmount).ToString();
		}
		else if (request.ActionName == SecondaryResourceLoader.GetString(7129))
		{
			// This action is the one both food buttons send; it uses the first pack price, so only
			// the amount differs between them.
			if (PlayerProgress.GetInstance().GetCurrency() < firstPackPrice * request.ActionAmount)
			{
				DFOverlay.GetInstance().ShowNotEnoughCurrency();
				return;
			}
			message = SecondaryResourceLoader.GetString(167475);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136716)];
			messageArgs[EmbeddedResourceLoader.GetInt(136720)] = request.ActionAmount.ToString();
			messageArgs[EmbeddedResourceLoader.GetInt(136724)] = (firstPackPrice * request.ActionAmount).ToString();
		}
		else if (request.ActionName == SecondaryResourceLoader.GetString(130043))
		{
			// The points action has no amount-based cost. It needs the point total to reach the
			// configured requirement, and its message shows the requirement, not the amount.
			if (PlayerProgress.GetInstance().GetPoints() < GameConfig.GetInstance().GetRequiredPoints())
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(167528), new string[EmbeddedResourceLoader.GetInt(136728)], null);
				return;
			}
			message = SecondaryResourceLoader.GetString(167581);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136732)];
			messageArgs[EmbeddedResourceLoader.GetInt(136736)] = GameConfig.GetInstance().GetRequiredPoints().ToString();
		}
		else if (request.ActionName == SecondaryResourceLoader.GetString(167646))
		{
			// Amount 0 is rejected as well as amounts over the balance. ConvertCapped sends 0 when
			// the player has no first tokens, so that case shows this message.
			if (PlayerProgress.GetInstance().GetFirstTokens() < request.ActionAmount || request.ActionAmount == 0)
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(167675), new string[EmbeddedResourceLoader.GetInt(136740)], null);
				return;
			}
			message = SecondaryResourceLoader.GetString(167736);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136744)];
			messageArgs[EmbeddedResourceLoader.GetInt(136748)] = request.ActionAmount.ToString();
		}
		else if (request.ActionName == SecondaryResourceLoader.GetString(167807))
		{
			// The trade action uses the third pack price, the same price shown in the trade row.
			if (PlayerProgress.GetInstance().GetCurrency() < thirdPackPrice * request.ActionAmount)
			{
				DFOverlay.GetInstance().ShowNotEnoughCurrency();
				return;
			}
			message = SecondaryResourceLoader.GetString(167830);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136752)];
			messageArgs[EmbeddedResourceLoader.GetInt(136756)] = request.ActionAmount.ToString();
			messageArgs[EmbeddedResourceLoader.GetInt(136760)] = (thirdPackPrice * request.ActionAmount).ToString();
		}
		else if (request.ActionName == SecondaryResourceLoader.GetString(7116))
		{
			// The claim cost is units times the unit cost, paid in third tokens. Zero units, which
			// ClaimScaled sends when the balance is below one unit, is refused here.
			if (PlayerProgress.GetInstance().GetThirdTokens() < claimUnitCost * request.ActionAmount || request.ActionAmount == 0)
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(167895), new string[EmbeddedResourceLoader.GetInt(136764)], null);
				return;
			}
			message = SecondaryResourceLoader.GetString(167946);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136768)];
			messageArgs[EmbeddedResourceLoader.GetInt(136772)] = request.ActionAmount.ToString();
			messageArgs[EmbeddedResourceLoader.GetInt(136776)] = (claimUnitCost * request.ActionAmount).ToString();
		}
		else if (request.ActionName == SecondaryResourceLoader.GetString(168001))
		{
			// Upgrade checks second tokens one-for-one against the amount and refuses zero,
			// mirroring the conversion check.
			if (PlayerProgress.GetInstance().GetSecondTokens() < request.ActionAmount || request.ActionAmount == 0)
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(168028), new string[EmbeddedResourceLoader.GetInt(136780)], null);
				return;
			}
			message = SecondaryResourceLoader.GetString(168087);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136784)];
			messageArgs[EmbeddedResourceLoader.GetInt(136788)] = request.ActionAmount.ToString();
		}
		else
		{
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(168156), new string[EmbeddedResourceLoader.GetInt(136792)], null);
			return;
		}
		// The confirm object captures this panel and the request, so the network call is made only
		// if the player confirms and carries the original name and amount.
		DFOverlay.GetInstance().ShowConfirmPopup(message, messageArgs, new CompilerGenerated.VoidCallback(new DFMagiclabPanel.RequestConfirmAction(this, request).Confirm), null);
	}
	/// <summary>
	/// Runs the lobby's reward sequence as a coroutine on this panel, so the sequence depends on
	/// this object staying active; the returned handle is not kept.
	/// </summary>
	private void PlayRewards(TutorialStep[] items, bool enabled, int sandboxId)
	{
		UnityEngine.Coroutine routine = this.StartCoroutine_Auto(this.lobbyMaster.PlayRewardSequence(items, enabled, sandboxId));
	}
	/// <summary>
	/// Same check-then-confirm flow as RequestAction, but priced with the two exchange prices and
	/// answered by OnMagiclabResponse through the alternate request call. It has no compact-mode
	/// branch.
	/// </summary>
	public virtual void RequestExchange(string name, int index)
	{
		DFMagiclabPanel.ExchangeRequest request = new DFMagiclabPanel.ExchangeRequest();
		request.ExchangeName = name;
		// The index argument is stored as the amount and multiplies the exchange price, so it acts
		// as a quantity.
		request.ExchangeAmount = index;
		int firstExchangePrice = GameConfig.GetInstance().GetFirstExchangePrice();
		int secondExchangePrice = GameConfig.GetInstance().GetSecondExchangePrice();
		string message = null;
		string[] messageArgs = null;
		// These two name strings are shared with RequestAction's actions but carry exchange prices
		// here; the name alone does not fix the price, the calling method does.
		if (request.ExchangeName == SecondaryResourceLoader.GetString(13241))
		{
			if (PlayerProgress.GetInstance().GetCurrency() < firstExchangePrice * request.ExchangeAmount)
			{
				DFOverlay.GetInstance().ShowNotEnoughCurrency();
				return;
			}
			message = SecondaryResourceLoader.GetString(168199);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136796)];
			messageArgs[EmbeddedResourceLoader.GetInt(136800)] = request.ExchangeAmount.ToString();
			messageArgs[EmbeddedResourceLoader.GetInt(136804)] = (firstExchangePrice * request.ExchangeAmount).ToString();
		}
		else if (request.ExchangeName == SecondaryResourceLoader.GetString(7116))
		{
			if (PlayerProgress.GetInstance().GetCurrency() < secondExchangePrice * request.ExchangeAmount)
			{
				DFOverlay.GetInstance().ShowNotEnoughCurrency();
				return;
			}
			message = SecondaryResourceLoader.GetString(168266);
			messageArgs = new string[EmbeddedResourceLoader.GetInt(136808)];
			messageArgs[EmbeddedResourceLoader.GetInt(136812)] = request.ExchangeAmount.ToString();
			messageArgs[EmbeddedResourceLoader.GetInt(136816)] = (secondExchangePrice * request.ExchangeAmount).ToString();
		}
		else
		{
			// Unknown exchange names show the same generic message as unknown actions.
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(168156), new string[EmbeddedResourceLoader.GetInt(136820)], null);
			return;
		}
		// Confirming calls ExchangeConfirmAction.Confirm, which routes the response to
		// OnMagiclabResponse instead of RequestResponseHandler.
		DFOverlay.GetInstance().ShowConfirmPopup(message, messageArgs, new CompilerGenerated.VoidCallback(new DFMagiclabPanel.ExchangeConfirmAction(this, request).Confirm), null);
	}
	/// <summary>
	/// Shows the current event's start, end and the names of its linked profiles, or a fixed
	/// message when no event is active.
	/// </summary>
	private void ShowEventInfo()
	{
		string eventId = DataManager.GetInstance().GetCurrentEventId();
		if (eventId != null)
		{
			DateTime startTime = DataManager.GetInstance().GetEventStart(eventId);
			DateTime endTime = DataManager.GetInstance().GetEventEnd(eventId);
			List<int> profileIds = DataManager.GetInstance().GetEventProfileIds(eventId);
			string names = string.Empty;
			// The first-name flag keeps the separator off the front: it is added only before the
			// second and later names. Profiles that resolve to null are skipped and never reset
			// the flag.
			bool isFirst = (byte)EmbeddedResourceLoader.GetInt(136824) != 0;
			for (int i = EmbeddedResourceLoader.GetInt(136828); i < profileIds.Count; i += EmbeddedResourceLoader.GetInt(136836))
			{
				PlayerProfile profile = DataManager.GetInstance().GetProfile(profileIds[i]);
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(profile, null))
				{
					if (isFirst)
					{
						isFirst = (byte)EmbeddedResourceLoader.GetInt(136832) != 0;
					}
					else
					{
						names = Boo.Lang.Runtime.RuntimeServices.op_Addition(names, SecondaryResourceLoader.GetString(4));
					}
					names = Boo.Lang.Runtime.RuntimeServices.op_Addition(names, profile.GetName());
				}
			}
			// Both dates use the same format string; the joined names go in the remaining slot,
			// and an event with no profiles gets an empty string.
			string[] infoArgs = new string[EmbeddedResourceLoader.GetInt(136840)];
			infoArgs[EmbeddedResourceLoader.GetInt(136844)] = startTime.ToString(SecondaryResourceLoader.GetString(122131));
			infoArgs[EmbeddedResourceLoader.GetInt(136848)] = endTime.ToString(SecondaryResourceLoader.GetString(122131));
			infoArgs[EmbeddedResourceLoader.GetInt(136852)] = names;
			DFOverlay.GetInstance().ShowInfo(SecondaryResourceLoader.GetString(114522), infoArgs, null);
		}
		else
		{
			// The message gets an empty argument array of configured length.
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(114608), new string[EmbeddedResourceLoader.GetInt(136856)], null);
		}
	}
	/// <summary>
	/// Drops the online sprite from the image row's inner renderer. The next RefreshContent sets it
	/// again if the image is still cached and the online path is taken.
	/// </summary>
	public virtual void ClearDetail()
	{
		JSprite jSprite = (this.foodButton.FindChild(SecondaryResourceLoader.GetString(166452)) as JSprite);
		JSimpleSprite jSimpleSprite = (((JObject)jSprite).FindChild(SecondaryResourceLoader.GetString(122685)) as JSimpleSprite);
		jSimpleSprite.GetSpriteRenderer().sprite = null;
	}
	/// <summary>
	/// Tints the button's label and adds an offset to its current position. Because the offset is
	/// added, repeated calls without a matching release keep moving the button.
	/// </summary>
	internal void PressButton(DFButton2 button)
	{
		JDynamicText label = (((JObject)button).FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText);
		label.SetBaseColor(new UnityEngine.Color(EmbeddedResourceLoader.GetFloat(136860), EmbeddedResourceLoader.GetFloat(136864), EmbeddedResourceLoader.GetFloat(136868), (float)EmbeddedResourceLoader.GetInt(136872)));
		((JObject)button).SetPosition(((JObject)button).GetPosition() + new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(136876), (float)EmbeddedResourceLoader.GetInt(136880), (float)EmbeddedResourceLoader.GetInt(136884), (float)EmbeddedResourceLoader.GetInt(136888)));
	}
	/// <summary>
	/// Applies its own colour and relative offset. The button returns to its old place only if this
	/// offset cancels the press offset.
	/// </summary>
	internal void ReleaseButton(DFButton2 button)
	{
		JDynamicText label = (((JObject)button).FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText);
		label.SetBaseColor(new UnityEngine.Color(EmbeddedResourceLoader.GetFloat(136892), EmbeddedResourceLoader.GetFloat(136896), EmbeddedResourceLoader.GetFloat(136900), (float)EmbeddedResourceLoader.GetInt(136904)));
		((JObject)button).SetPosition(((JObject)button).GetPosition() + new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(136908), (float)EmbeddedResourceLoader.GetInt(136912), (float)EmbeddedResourceLoader.GetInt(136916), (float)EmbeddedResourceLoader.GetInt(136920)));
	}
	/// <summary>
	/// Info popup with an empty argument array of configured length.
	/// </summary>
	internal void ShowHelp()
	{
		DFOverlay.GetInstance().ShowInfo(SecondaryResourceLoader.GetString(168331), new string[EmbeddedResourceLoader.GetInt(136924)], null);
	}
	/// <summary>
	/// Sends the same action name as BuySecondPack; the two differ only in the configured amount,
	/// which sets the total price.
	/// </summary>
	internal void BuyFirstPack()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(7129), EmbeddedResourceLoader.GetInt(136928));
	}
	internal void BuySecondPack()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(7129), EmbeddedResourceLoader.GetInt(136932));
	}
	/// <summary>
	/// The amount is passed, but RequestAction's points branch checks only the point requirement
	/// and never uses it.
	/// </summary>
	internal void BuyThirdPack()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(130043), EmbeddedResourceLoader.GetInt(136936));
	}
	internal void ShowPackInfo()
	{
		DFOverlay.GetInstance().ShowInfo(SecondaryResourceLoader.GetString(168368), new string[EmbeddedResourceLoader.GetInt(136940)], null);
	}
	internal void ExchangeFirst()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(13241), EmbeddedResourceLoader.GetInt(136944));
	}
	internal void ExchangeSecond()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(13241), EmbeddedResourceLoader.GetInt(136948));
	}
	internal void ConvertFirst()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(167646), EmbeddedResourceLoader.GetInt(136952));
	}
	/// <summary>
	/// Capped at send time from the live balance. A zero balance gives 0, which RequestAction
	/// rejects with its own message.
	/// </summary>
	internal void ConvertCapped()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(167646), UnityEngine.Mathf.Min(PlayerProgress.GetInstance().GetFirstTokens(), EmbeddedResourceLoader.GetInt(136956)));
	}
	internal void TradeFirst()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(167807), EmbeddedResourceLoader.GetInt(136960));
	}
	internal void TradeSecond()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(167807), EmbeddedResourceLoader.GetInt(136964));
	}
	internal void ClaimFirst()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(7116), EmbeddedResourceLoader.GetInt(136968));
	}
	/// <summary>
	/// Integer division counts only whole units. With 95 tokens and unit cost 30 it sends at most
	/// 3, so the leftover 5 tokens are never requested.
	/// </summary>
	internal void ClaimScaled()
	{
		int unitCost = GameConfig.GetInstance().GetClaimUnitCost();
		this.RequestAction(SecondaryResourceLoader.GetString(7116), UnityEngine.Mathf.Min(PlayerProgress.GetInstance().GetThirdTokens() / unitCost, EmbeddedResourceLoader.GetInt(136972)));
	}
	internal void UpgradeFirst()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(168001), EmbeddedResourceLoader.GetInt(136976));
	}
	/// <summary>
	/// Same capping as ConvertCapped, but against the second-token balance.
	/// </summary>
	internal void UpgradeCapped()
	{
		this.RequestAction(SecondaryResourceLoader.GetString(168001), UnityEngine.Mathf.Min(PlayerProgress.GetInstance().GetSecondTokens(), EmbeddedResourceLoader.GetInt(136980)));
	}
	/// <summary>
	/// The two exchange rows pass different names and configured amounts; RequestExchange maps the
	/// name to one of the two exchange prices.
	/// </summary>
	internal void ExchangeFirstRow()
	{
		this.RequestExchange(SecondaryResourceLoader.GetString(13241), EmbeddedResourceLoader.GetInt(136984));
	}
	internal void ExchangeSecondRow()
	{
		this.RequestExchange(SecondaryResourceLoader.GetString(7116), EmbeddedResourceLoader.GetInt(136988));
	}
	/// <summary>
	/// Called when the online image load finishes; it refreshes only while the panel is active and
	/// visible, so a hidden panel picks up the image on its next refresh instead.
	/// </summary>
	internal void OnImageLoaded()
	{
		if (this.IsActiveAndVisible())
		{
			this.RefreshContent();
		}
	}
	/// <summary>
	/// Response for the exchange path: hides loading, shows an error on failure, otherwise applies
	/// rewards, refreshes the lobby and this panel, then shows any returned ids as a rewards
	/// overlay.
	/// </summary>
	internal void OnMagiclabResponse(object error, int status, Dictionary<string, object> data)
	{
		// Loading is hidden before the error check, so both the success and the failure path start
		// with the overlay cleared.
		DFOverlay.GetInstance().HideLoading();
		// Any truthy error or a status other than the configured success value counts as a
		// failure, and the message is resolved from the error and the response data.
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.GetInt(136992))
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(136996)], null);
			return;
		}
		// Rewards are applied and both views refreshed before the reward list is read, so balances
		// and row tints already reflect the exchange when the overlay appears.
		PlayerProgress.GetInstance().LogAction(SecondaryResourceLoader.GetString(168425));
		List<TutorialStep> items = PlayerProgress.GetInstance().ApplyRewards(data);
		this.lobbyMaster.RefreshLobby();
		this.RefreshContent();
		// The entry list must be a dictionary array. A missing key, another type or null entries
		// are skipped rather than raising an error.
		if (data.ContainsKey(SecondaryResourceLoader.GetString(168450)))
		{
			Dictionary<string, object>[] entries = (data[SecondaryResourceLoader.GetString(168450)] as Dictionary<string, object>[]);
			if (entries != null)
			{
				List<int> ids = new List<int>();
				// Only entries with the id key add an id; others are ignored, so the list may be
				// shorter than the entries.
				for (int j = EmbeddedResourceLoader.GetInt(137000); j < entries.Length; j += EmbeddedResourceLoader.GetInt(137004))
				{
					if (entries[j] != null && entries[j].ContainsKey(SecondaryResourceLoader.GetString(98252)))
					{
						ids.Add(DefaultOptions.ToInt(entries[j][SecondaryResourceLoader.GetString(98252)]));
					}
				}
				// The overlay appears only when the id count exceeds a configured threshold;
				// otherwise the exchange completes with just the refreshed panel.
				if (ids.Count > EmbeddedResourceLoader.GetInt(137008))
				{
					Dictionary<string, object> rewards = new Dictionary<string, object>();
					rewards[SecondaryResourceLoader.GetString(94140)] = ids.ToArray();
					DFOverlay.GetInstance().ShowRewards(rewards, SecondaryResourceLoader.GetString(109138), null);
				}
			}
		}
	}
	/// <summary>
	/// Carries the action name and amount from RequestAction through the confirm popup to the
	/// network call and its response handler.
	/// </summary>
	[Serializable]
	internal sealed class MagiclabRequest
	{
		internal string ActionName;
		internal int ActionAmount;
		public MagiclabRequest()
		{
		}
	}
	/// <summary>
	/// Same role as MagiclabRequest for RequestExchange; the amount comes from the index argument.
	/// </summary>
	[Serializable]
	internal sealed class ExchangeRequest
	{
		internal string ExchangeName;
		internal int ExchangeAmount;
		public ExchangeRequest()
		{
		}
	}
	/// <summary>
	/// Per-request response handler for RequestAction. It keeps the owning panel and the original
	/// request so the result can be shown and announced with the right action name.
	/// </summary>
	[Serializable]
	internal sealed class RequestResponseHandler
	{
		internal DFMagiclabPanel owner;
		internal DFMagiclabPanel.MagiclabRequest request;
		public RequestResponseHandler(DFMagiclabPanel owner, DFMagiclabPanel.MagiclabRequest request)
		{
			this.owner = owner;
			this.request = request;
		}
		/// <summary>
		/// On success it logs the action, applies rewards, refreshes the panel and, if reward
		/// entries came back, builds a reward sequence and plays it. Otherwise it hides loading and
		/// shows a message. It does not refresh the lobby the way OnMagiclabResponse does.
		/// </summary>
		public void HandleResponse(object result, int status, Dictionary<string, object> res)
		{
			// On failure loading is hidden here; on the reward-playing path this method never
			// hides it.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(result) || status != EmbeddedResourceLoader.GetInt(137012))
			{
				DFOverlay.GetInstance().HideLoading();
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, res), new string[EmbeddedResourceLoader.GetInt(137016)], null);
				return;
			}
			PlayerProgress.GetInstance().LogAction(SecondaryResourceLoader.GetString(168469));
			List<TutorialStep> items = PlayerProgress.GetInstance().ApplyRewards(res);
			this.owner.RefreshContent();
			// The id passed to the reward sequence starts at a configured default and is replaced
			// only when the response carries the key.
			int sandboxId = EmbeddedResourceLoader.GetInt(137020);
			if (res.ContainsKey(SecondaryResourceLoader.GetString(130043)))
			{
				sandboxId = DefaultOptions.ToInt(res[SecondaryResourceLoader.GetString(130043)]);
			}
			// Rewards play only when the entry array exists and is longer than a configured
			// minimum; a missing key, another type or a short array falls through to the message
			// at the end.
			if (res.ContainsKey(SecondaryResourceLoader.GetString(131003)))
			{
				Dictionary<string, object>[] entries = res[SecondaryResourceLoader.GetString(131003)] as Dictionary<string, object>[];
				if (entries != null && entries.Length > EmbeddedResourceLoader.GetInt(137024))
				{
					TutorialStep[] rewards = new TutorialStep[entries.Length];
					int index = EmbeddedResourceLoader.GetInt(137028);
					// Each entry must hold both the kind key and the item key. The indexer throws
					// if either is missing, since no ContainsKey check guards these reads.
					for (int i = EmbeddedResourceLoader.GetInt(137032); i < entries.Length; i += EmbeddedResourceLoader.GetInt(137048))
					{
						int kind = DefaultOptions.ToInt(entries[i][SecondaryResourceLoader.GetString(156297)]);
						int itemId = DefaultOptions.ToInt(entries[i][SecondaryResourceLoader.GetString(19281)]);
						TutorialStep reward = new TutorialStep(kind, itemId, EmbeddedResourceLoader.GetInt(137036));
						// Rewards at or above a configured rarity trigger an announcement built
						// from a prefix, the source, a joiner, the reward name and a suffix.
						if (reward.GetRarity() >= EmbeddedResourceLoader.GetInt(137040))
						{
							string source = this.request.ActionName;
							// For the food action the source in the announcement is replaced by a
							// fixed string; every other action announces under its own name.
							if (source == SecondaryResourceLoader.GetString(7129))
							{
								source = SecondaryResourceLoader.GetString(114313);
							}
							DFNetwork.GetInstance().SendAnnouncement(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(SecondaryResourceLoader.GetString(168496), source), SecondaryResourceLoader.GetString(168529)), reward.GetName()), SecondaryResourceLoader.GetString(131083)));
						}
						rewards[index] = reward;
						index += EmbeddedResourceLoader.GetInt(137044);
					}
					// Playing returns early, skipping the fallback message, so a successful roll
					// never shows both.
					this.owner.PlayRewards(rewards, EmbeddedResourceLoader.GetInt(137052) != 0, sandboxId);
					return;
				}
			}
			// Reached on success when no usable reward entries were returned: the rewards are
			// already applied, and a fixed message replaces the sequence.
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), new string[EmbeddedResourceLoader.GetInt(137056)], null);
		}
	}
	/// <summary>
	/// Callback target for the RequestAction confirm popup; it binds the owner and request so
	/// Confirm takes no arguments.
	/// </summary>
	[Serializable]
	internal sealed class RequestConfirmAction
	{
		internal DFMagiclabPanel owner;
		internal DFMagiclabPanel.MagiclabRequest request;
		public RequestConfirmAction(DFMagiclabPanel owner, DFMagiclabPanel.MagiclabRequest request)
		{
			this.owner = owner;
			this.request = request;
		}
		/// <summary>
		/// Closes the popup and shows loading before the request starts; the loading overlay then
		/// waits for RequestResponseHandler to hide it or play rewards.
		/// </summary>
		public void Confirm()
		{
			DFOverlay.GetInstance().ClosePopup();
			DFOverlay.GetInstance().ShowLoading();
			UnityEngine.Coroutine routine = DFNetwork.GetInstance().RequestItemCoroutine(this.request.ActionName, this.request.ActionAmount, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFMagiclabPanel.RequestResponseHandler(this.owner, this.request).HandleResponse));
		}
	}
	/// <summary>
	/// Callback target for the RequestExchange confirm popup; unlike RequestConfirmAction it sends
	/// responses to the owner's OnMagiclabResponse.
	/// </summary>
	[Serializable]
	internal sealed class ExchangeConfirmAction
	{
		internal DFMagiclabPanel owner;
		internal DFMagiclabPanel.ExchangeRequest request;
		public ExchangeConfirmAction(DFMagiclabPanel owner, DFMagiclabPanel.ExchangeRequest request)
		{
			this.owner = owner;
			this.request = request;
		}
		/// <summary>
		/// Same popup-close and loading order as RequestConfirmAction.Confirm, but it uses the
		/// alternate item request, and OnMagiclabResponse hides loading on both outcomes.
		/// </summary>
		public void Confirm()
		{
			DFOverlay.GetInstance().ClosePopup();
			DFOverlay.GetInstance().ShowLoading();
			UnityEngine.Coroutine routine = DFNetwork.GetInstance().RequestItemAltCoroutine(this.request.ExchangeName, this.request.ExchangeAmount, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(this.owner.OnMagiclabResponse));
		}
	}
}
