/*
 * This part of DFLobbyMaster lays out lobby characters and forwards lobby requests to coroutines
 * on game. LayoutCharacters picks a fixed table of positions and idle animations by how many
 * unlockable NPCs are shown, applies it to BoardCharacters for each entry in PlayerList and hides
 * the surplus. It then either shows only the focused NPC or arranges all NPCs by their unlock
 * state. LayoutScrollingCharacters places players in zigzag slots across the screen.
 * ProcessPendingCallbacks pops callbackStack, deferredCallbacks and navigationHistory together, so
 * they must stay the same depth.
 */
using Core;

public partial class DFLobbyMaster : JObject
{
	/// <summary>
	/// The focus flags are checked in the order first, second, third, fourth when choosing the NPC
	/// branch. If any flag is set, the player layout is also collapsed.
	/// </summary>
	private void LayoutCharacters(bool focusFirst, bool focusSecond, bool focusThird, bool focusFourth)
	{
		float scale;
		scale = layoutScale;
		float characterScale;
		// Kept apart from scale because the fourth NPC gets characterScale times an extra factor
		// while positions still use scale.
		characterScale = scale;
		int index = default(int);
		var fifthCheck = PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.GetString(162350));
		if (fifthCheck)
		{
			// The null test is turned into 0 or 1 and compared with a GetInt value, so the fifth
			// NPC depends on whether GetFeatureData returns null as well as on the unlock.
			fifthCheck = (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(GameConfig.GetInstance().GetFeatureData(), null) ? 1 : 0) == EmbeddedResourceLoader.GetInt(127023);
		}
		bool showFifth;
		showFifth = fifthCheck;
		var sixthCheck = PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.GetString(162379));
		if (sixthCheck)
		{
			// Because of the if, GameConfig is asked only when the sixth NPC is unlocked.
			sixthCheck = GameConfig.GetInstance().IsFeatureEnabled();
		}
		bool showSixth;
		showSixth = sixthCheck;
		bool showSeventh;
		showSeventh = PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.GetString(11724));
		int npcCount;
		// Starts at a base count and grows by a fixed step for each extra NPC shown; the total
		// selects one of three tables below.
		npcCount = EmbeddedResourceLoader.GetInt(127027);
		UnityEngine.Vector2[] positions;
		// All three arrays have BoardCharacters.Length slots. Every fixed index written below must
		// be less than that, or IndexOutOfRangeException is thrown.
		positions = new UnityEngine.Vector2[BoardCharacters.Length];
		string[] animations;
		animations = new string[BoardCharacters.Length];
		bool[] visibleFlags;
		visibleFlags = new bool[BoardCharacters.Length];
		if (showFifth)
			npcCount = npcCount + EmbeddedResourceLoader.GetInt(127031);
		if (showSixth)
			npcCount = npcCount + EmbeddedResourceLoader.GetInt(127035);
		if (showSeventh)
			npcCount = npcCount + EmbeddedResourceLoader.GetInt(127039);
		index = EmbeddedResourceLoader.GetInt(127043);
		// Every flag gets the same default first, so each table only needs to override the slots
		// it hides or shows.
		for (; index < BoardCharacters.Length; index = index + EmbeddedResourceLoader.GetInt(127051))
		{
			visibleFlags[index] = EmbeddedResourceLoader.GetInt(127047) != 0;
		}
		// Each table gives every player slot a position and one of two idle clips. The final else
		// covers any count other than the two values checked.
		if (npcCount == EmbeddedResourceLoader.GetInt(127055))
		{
			positions[EmbeddedResourceLoader.GetInt(127059)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127063), EmbeddedResourceLoader.GetInt(127067));
			animations[EmbeddedResourceLoader.GetInt(127071)] = SecondaryResourceLoader.GetString(8614);
			positions[EmbeddedResourceLoader.GetInt(127075)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127079), EmbeddedResourceLoader.GetInt(127083));
			animations[EmbeddedResourceLoader.GetInt(127087)] = SecondaryResourceLoader.GetString(8324);
			positions[EmbeddedResourceLoader.GetInt(127091)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127095), EmbeddedResourceLoader.GetInt(127099));
			animations[EmbeddedResourceLoader.GetInt(127103)] = SecondaryResourceLoader.GetString(8614);
			positions[EmbeddedResourceLoader.GetInt(127107)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127111), EmbeddedResourceLoader.GetInt(127115));
			animations[EmbeddedResourceLoader.GetInt(127119)] = SecondaryResourceLoader.GetString(8324);
			positions[EmbeddedResourceLoader.GetInt(127123)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127127), EmbeddedResourceLoader.GetInt(127131));
			animations[EmbeddedResourceLoader.GetInt(127135)] = SecondaryResourceLoader.GetString(8324);
			positions[EmbeddedResourceLoader.GetInt(127139)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127143), EmbeddedResourceLoader.GetInt(127147));
			animations[EmbeddedResourceLoader.GetInt(127151)] = SecondaryResourceLoader.GetString(8614);
			positions[EmbeddedResourceLoader.GetInt(127155)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127159), EmbeddedResourceLoader.GetInt(127163));
			animations[EmbeddedResourceLoader.GetInt(127167)] = SecondaryResourceLoader.GetString(8324);
			positions[EmbeddedResourceLoader.GetInt(127171)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127175), EmbeddedResourceLoader.GetInt(127179));
			animations[EmbeddedResourceLoader.GetInt(127183)] = SecondaryResourceLoader.GetString(8614);
			positions[EmbeddedResourceLoader.GetInt(127187)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127191), EmbeddedResourceLoader.GetInt(127195));
			animations[EmbeddedResourceLoader.GetInt(127199)] = SecondaryResourceLoader.GetString(8324);
			positions[EmbeddedResourceLoader.GetInt(127203)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127207), EmbeddedResourceLoader.GetInt(127211));
			animations[EmbeddedResourceLoader.GetInt(127215)] = SecondaryResourceLoader.GetString(8324);
		}
		else
		{
			if (npcCount == EmbeddedResourceLoader.GetInt(127219))
			{
				positions[EmbeddedResourceLoader.GetInt(127223)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127227), EmbeddedResourceLoader.GetInt(127231));
				animations[EmbeddedResourceLoader.GetInt(127235)] = SecondaryResourceLoader.GetString(8614);
				positions[EmbeddedResourceLoader.GetInt(127239)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127243), EmbeddedResourceLoader.GetInt(127247));
				animations[EmbeddedResourceLoader.GetInt(127251)] = SecondaryResourceLoader.GetString(8324);
				positions[EmbeddedResourceLoader.GetInt(127255)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127259), EmbeddedResourceLoader.GetInt(127263));
				animations[EmbeddedResourceLoader.GetInt(127267)] = SecondaryResourceLoader.GetString(8614);
				positions[EmbeddedResourceLoader.GetInt(127271)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127275), EmbeddedResourceLoader.GetInt(127279));
				animations[EmbeddedResourceLoader.GetInt(127283)] = SecondaryResourceLoader.GetString(8324);
				positions[EmbeddedResourceLoader.GetInt(127287)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127291), EmbeddedResourceLoader.GetInt(127295));
				animations[EmbeddedResourceLoader.GetInt(127299)] = SecondaryResourceLoader.GetString(8324);
				positions[EmbeddedResourceLoader.GetInt(127303)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127307), EmbeddedResourceLoader.GetInt(127311));
				animations[EmbeddedResourceLoader.GetInt(127315)] = SecondaryResourceLoader.GetString(8324);
				positions[EmbeddedResourceLoader.GetInt(127319)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127323), EmbeddedResourceLoader.GetInt(127327));
				animations[EmbeddedResourceLoader.GetInt(127331)] = SecondaryResourceLoader.GetString(8614);
				positions[EmbeddedResourceLoader.GetInt(127335)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127339), EmbeddedResourceLoader.GetInt(127343));
				animations[EmbeddedResourceLoader.GetInt(127347)] = SecondaryResourceLoader.GetString(8324);
				positions[EmbeddedResourceLoader.GetInt(127351)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127355), EmbeddedResourceLoader.GetInt(127359));
				animations[EmbeddedResourceLoader.GetInt(127363)] = SecondaryResourceLoader.GetString(8324);
				// The middle table also changes one slot's visibility flag.
				visibleFlags[EmbeddedResourceLoader.GetInt(127367)] = EmbeddedResourceLoader.GetInt(127371) != 0;
			}
			else
			{
				if (npcCount == EmbeddedResourceLoader.GetInt(127375))
				{
					positions[EmbeddedResourceLoader.GetInt(127379)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127383), EmbeddedResourceLoader.GetInt(127387));
					animations[EmbeddedResourceLoader.GetInt(127391)] = SecondaryResourceLoader.GetString(8614);
					positions[EmbeddedResourceLoader.GetInt(127395)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127399), EmbeddedResourceLoader.GetInt(127403));
					animations[EmbeddedResourceLoader.GetInt(127407)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127411)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127415), EmbeddedResourceLoader.GetInt(127419));
					animations[EmbeddedResourceLoader.GetInt(127423)] = SecondaryResourceLoader.GetString(8614);
					positions[EmbeddedResourceLoader.GetInt(127427)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127431), EmbeddedResourceLoader.GetInt(127435));
					animations[EmbeddedResourceLoader.GetInt(127439)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127443)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127447), EmbeddedResourceLoader.GetInt(127451));
					animations[EmbeddedResourceLoader.GetInt(127455)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127459)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127463), EmbeddedResourceLoader.GetInt(127467));
					animations[EmbeddedResourceLoader.GetInt(127471)] = SecondaryResourceLoader.GetString(8614);
					positions[EmbeddedResourceLoader.GetInt(127475)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127479), EmbeddedResourceLoader.GetInt(127483));
					animations[EmbeddedResourceLoader.GetInt(127487)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127491)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127495), EmbeddedResourceLoader.GetInt(127499));
					animations[EmbeddedResourceLoader.GetInt(127503)] = SecondaryResourceLoader.GetString(8324);
					// The third table changes two slots' flags.
					visibleFlags[EmbeddedResourceLoader.GetInt(127507)] = EmbeddedResourceLoader.GetInt(127511) != 0;
					visibleFlags[EmbeddedResourceLoader.GetInt(127515)] = EmbeddedResourceLoader.GetInt(127519) != 0;
				}
				else
				{
					// Reached for any other npcCount, including counts above all the checked
					// values.
					positions[EmbeddedResourceLoader.GetInt(127523)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127527), EmbeddedResourceLoader.GetInt(127531));
					animations[EmbeddedResourceLoader.GetInt(127535)] = SecondaryResourceLoader.GetString(8614);
					positions[EmbeddedResourceLoader.GetInt(127539)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127543), EmbeddedResourceLoader.GetInt(127547));
					animations[EmbeddedResourceLoader.GetInt(127551)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127555)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127559), EmbeddedResourceLoader.GetInt(127563));
					animations[EmbeddedResourceLoader.GetInt(127567)] = SecondaryResourceLoader.GetString(8614);
					positions[EmbeddedResourceLoader.GetInt(127571)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127575), EmbeddedResourceLoader.GetInt(127579));
					animations[EmbeddedResourceLoader.GetInt(127583)] = SecondaryResourceLoader.GetString(8614);
					positions[EmbeddedResourceLoader.GetInt(127587)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127591), EmbeddedResourceLoader.GetInt(127595));
					animations[EmbeddedResourceLoader.GetInt(127599)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127603)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127607), EmbeddedResourceLoader.GetInt(127611));
					animations[EmbeddedResourceLoader.GetInt(127615)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127619)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127623), EmbeddedResourceLoader.GetInt(127627));
					animations[EmbeddedResourceLoader.GetInt(127631)] = SecondaryResourceLoader.GetString(8614);
					positions[EmbeddedResourceLoader.GetInt(127635)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127639), EmbeddedResourceLoader.GetInt(127643));
					animations[EmbeddedResourceLoader.GetInt(127647)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127651)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127655), EmbeddedResourceLoader.GetInt(127659));
					animations[EmbeddedResourceLoader.GetInt(127663)] = SecondaryResourceLoader.GetString(8324);
					positions[EmbeddedResourceLoader.GetInt(127667)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127671), EmbeddedResourceLoader.GetInt(127675));
					animations[EmbeddedResourceLoader.GetInt(127679)] = SecondaryResourceLoader.GetString(8324);
				}
			}
		}
		// With any focus set, four slots are moved and given the same clip, overriding the table
		// chosen above.
		if (focusFirst || focusSecond || focusFourth || focusThird)
		{
			positions[EmbeddedResourceLoader.GetInt(127683)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127687), EmbeddedResourceLoader.GetInt(127691));
			positions[EmbeddedResourceLoader.GetInt(127695)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127699), EmbeddedResourceLoader.GetInt(127703));
			positions[EmbeddedResourceLoader.GetInt(127707)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127711), EmbeddedResourceLoader.GetInt(127715));
			positions[EmbeddedResourceLoader.GetInt(127719)] = new UnityEngine.Vector2(EmbeddedResourceLoader.GetInt(127723), EmbeddedResourceLoader.GetInt(127727));
			animations[EmbeddedResourceLoader.GetInt(127731)] = SecondaryResourceLoader.GetString(8324);
			animations[EmbeddedResourceLoader.GetInt(127735)] = SecondaryResourceLoader.GetString(8324);
			animations[EmbeddedResourceLoader.GetInt(127739)] = SecondaryResourceLoader.GetString(8324);
			animations[EmbeddedResourceLoader.GetInt(127743)] = SecondaryResourceLoader.GetString(8324);
		}
		// players.Count must not exceed BoardCharacters.Length, since the same index reads
		// BoardCharacters and the three layout arrays.
		System.Collections.Generic.List<TutorialStep> players;
		players = PlayerList;
		index = EmbeddedResourceLoader.GetInt(127747);
		while (index < players.Count)
		{
			// Every player gets a height offset and a character sprite even when the focus branch
			// hides it next.
			BoardCharacters[index].SetHeightOffset(EmbeddedResourceLoader.GetInt(127751));
			BoardCharacters[index].LoadCharacterSprite(players[index].GetCharacterName(), EmbeddedResourceLoader.GetInt(127755) != 0, EmbeddedResourceLoader.GetInt(127759) != 0);
			// During focus, players at or past a GetInt index are hidden instead of placed.
			if ((focusFirst || focusSecond || focusFourth || focusThird) && index >= EmbeddedResourceLoader.GetInt(127763))
			{
				BoardCharacters[index].SetVisible(EmbeddedResourceLoader.GetInt(127767) != 0);
			}
			else
			{
				BoardCharacters[index].SetScale(MoveSpeed * characterScale);
				// x and y are the table values times scale over a GetFloat divisor. A table x of
				// 200 at scale 1.5 gives 300 before the division.
				BoardCharacters[index].SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(127771), EmbeddedResourceLoader.GetInt(127775), positions[index].x * scale / EmbeddedResourceLoader.GetFloat(127779), positions[index].y * scale / EmbeddedResourceLoader.GetFloat(127783)));
				BoardCharacters[index].SetVisible(visibleFlags[index]);
				BoardCharacters[index].SetIdleAnimation(animations[index]);
			}
			index += EmbeddedResourceLoader.GetInt(127787);
		}
		// Board characters beyond the player count are set from a flag, so leftovers from a larger
		// earlier list are handled on every layout.
		index = players.Count;
		for (; index < BoardCharacters.Length; index += EmbeddedResourceLoader.GetInt(127795))
			BoardCharacters[index].SetVisible(EmbeddedResourceLoader.GetInt(127791) != 0);
		// Each focus branch shows one NPC with its action name and PlayerProgress timer and sets
		// every other NPC's visibility from GetInt flags.
		if (focusFirst)
		{
			FirstNpc.SetVisible(EmbeddedResourceLoader.GetInt(127799) != 0);
			// Vector4 times float scales all four components, the first two included.
			FirstNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(127803), EmbeddedResourceLoader.GetInt(127807), EmbeddedResourceLoader.GetInt(127811), EmbeddedResourceLoader.GetInt(127815)) * scale);
			FirstNpc.SetAction(SecondaryResourceLoader.GetString(162402), PlayerProgress.GetInstance().GetFirstNpcTime(), characterScale, scale);
			SecondNpc.SetVisible(EmbeddedResourceLoader.GetInt(127819) != 0);
			ThirdNpc.SetVisible(EmbeddedResourceLoader.GetInt(127823) != 0);
			FourthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127827) != 0);
			EventNpc.SetVisible(EmbeddedResourceLoader.GetInt(127831) != 0);
			FifthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127835) != 0);
			SixthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127839) != 0);
			SeventhNpc.SetVisible(EmbeddedResourceLoader.GetInt(127843) != 0);
		}
		else if (focusSecond)
		{
			SecondNpc.SetVisible(EmbeddedResourceLoader.GetInt(127847) != 0);
			SecondNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(127851), EmbeddedResourceLoader.GetInt(127855), EmbeddedResourceLoader.GetInt(127859), EmbeddedResourceLoader.GetInt(127863)) * scale);
			SecondNpc.SetAction(SecondaryResourceLoader.GetString(162433), PlayerProgress.GetInstance().GetSecondNpcTime(), characterScale, scale);
			FirstNpc.SetVisible(EmbeddedResourceLoader.GetInt(127867) != 0);
			ThirdNpc.SetVisible(EmbeddedResourceLoader.GetInt(127871) != 0);
			FourthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127875) != 0);
			EventNpc.SetVisible(EmbeddedResourceLoader.GetInt(127879) != 0);
			FifthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127883) != 0);
			SixthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127887) != 0);
			SeventhNpc.SetVisible(EmbeddedResourceLoader.GetInt(127891) != 0);
		}
		else if (focusThird)
		{
			ThirdNpc.SetVisible(EmbeddedResourceLoader.GetInt(127895) != 0);
			ThirdNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(127899), EmbeddedResourceLoader.GetInt(127903), EmbeddedResourceLoader.GetInt(127907), EmbeddedResourceLoader.GetInt(127911)) * scale);
			ThirdNpc.SetAction(SecondaryResourceLoader.GetString(162458), PlayerProgress.GetInstance().GetThirdNpcTime(), characterScale, scale);
			FirstNpc.SetVisible(EmbeddedResourceLoader.GetInt(127915) != 0);
			SecondNpc.SetVisible(EmbeddedResourceLoader.GetInt(127919) != 0);
			FourthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127923) != 0);
			EventNpc.SetVisible(EmbeddedResourceLoader.GetInt(127927) != 0);
			FifthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127931) != 0);
			SixthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127935) != 0);
			SeventhNpc.SetVisible(EmbeddedResourceLoader.GetInt(127939) != 0);
		}
		else if (focusFourth)
		{
			FourthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127943) != 0);
			FourthNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(127947), EmbeddedResourceLoader.GetInt(127951), EmbeddedResourceLoader.GetInt(127955), EmbeddedResourceLoader.GetInt(127959)) * scale);
			FourthNpc.SetAction(SecondaryResourceLoader.GetString(162495), PlayerProgress.GetInstance().GetFourthNpcTime(), characterScale, scale);
			FirstNpc.SetVisible(EmbeddedResourceLoader.GetInt(127963) != 0);
			ThirdNpc.SetVisible(EmbeddedResourceLoader.GetInt(127967) != 0);
			SecondNpc.SetVisible(EmbeddedResourceLoader.GetInt(127971) != 0);
			EventNpc.SetVisible(EmbeddedResourceLoader.GetInt(127975) != 0);
			FifthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127979) != 0);
			SixthNpc.SetVisible(EmbeddedResourceLoader.GetInt(127983) != 0);
			SeventhNpc.SetVisible(EmbeddedResourceLoader.GetInt(127987) != 0);
		}
		else
		{
			// With no focus, the first two NPCs are always placed; the rest depend on the unlock
			// checks made at the top.
			FirstNpc.SetVisible(EmbeddedResourceLoader.GetInt(127991) != 0);
			FirstNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(127995), EmbeddedResourceLoader.GetInt(127999), EmbeddedResourceLoader.GetInt(128003), EmbeddedResourceLoader.GetInt(128007)) * scale);
			FirstNpc.SetAction(SecondaryResourceLoader.GetString(117597), PlayerProgress.GetInstance().GetFirstNpcTime(), characterScale, scale);
			SecondNpc.SetVisible(EmbeddedResourceLoader.GetInt(128011) != 0);
			SecondNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128015), EmbeddedResourceLoader.GetInt(128019), EmbeddedResourceLoader.GetInt(128023), EmbeddedResourceLoader.GetInt(128027)) * scale);
			SecondNpc.SetAction(SecondaryResourceLoader.GetString(160049), PlayerProgress.GetInstance().GetSecondNpcTime(), characterScale, scale);
			if (showFifth)
			{
				FifthNpc.SetVisible(EmbeddedResourceLoader.GetInt(128031) != 0);
				if (npcCount == EmbeddedResourceLoader.GetInt(128035))
					FifthNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128039), EmbeddedResourceLoader.GetInt(128043), EmbeddedResourceLoader.GetInt(128047), EmbeddedResourceLoader.GetInt(128051)) * scale);
				else
					FifthNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128055), EmbeddedResourceLoader.GetInt(128059), EmbeddedResourceLoader.GetInt(128063), EmbeddedResourceLoader.GetInt(128067)) * scale);
				// Unlockable NPCs get DateTime.MinValue instead of a PlayerProgress timer.
				FifthNpc.SetAction(SecondaryResourceLoader.GetString(162350), System.DateTime.MinValue, characterScale, scale);
			}
			else
				FifthNpc.SetVisible(EmbeddedResourceLoader.GetInt(128071) != 0);
			if (showSixth)
			{
				SixthNpc.SetVisible(EmbeddedResourceLoader.GetInt(128075) != 0);
				// The sixth NPC's spot depends first on whether the fifth is shown and then on
				// npcCount, so the two never share a spot.
				if (showFifth)
					SixthNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128079), EmbeddedResourceLoader.GetInt(128083), EmbeddedResourceLoader.GetInt(128087), EmbeddedResourceLoader.GetInt(128091)) * scale);
				else if (npcCount == EmbeddedResourceLoader.GetInt(128095))
					SixthNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128099), EmbeddedResourceLoader.GetInt(128103), EmbeddedResourceLoader.GetInt(128107), EmbeddedResourceLoader.GetInt(128111)) * scale);
				else
					SixthNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128115), EmbeddedResourceLoader.GetInt(128119), EmbeddedResourceLoader.GetInt(128123), EmbeddedResourceLoader.GetInt(128127)) * scale);
				SixthNpc.SetAction(SecondaryResourceLoader.GetString(162379), System.DateTime.MinValue, characterScale, scale);
			}
			else
				SixthNpc.SetVisible(EmbeddedResourceLoader.GetInt(128131) != 0);
			if (showSeventh)
			{
				SeventhNpc.SetVisible(EmbeddedResourceLoader.GetInt(128135) != 0);
				if (npcCount == EmbeddedResourceLoader.GetInt(128139))
					SeventhNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128143), EmbeddedResourceLoader.GetInt(128147), EmbeddedResourceLoader.GetInt(128151), EmbeddedResourceLoader.GetInt(128155)) * scale);
				else if (npcCount == EmbeddedResourceLoader.GetInt(128159))
					SeventhNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128163), EmbeddedResourceLoader.GetInt(128167), EmbeddedResourceLoader.GetInt(128171), EmbeddedResourceLoader.GetInt(128175)) * scale);
				else
					SeventhNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128179), EmbeddedResourceLoader.GetInt(128183), EmbeddedResourceLoader.GetInt(128187), EmbeddedResourceLoader.GetInt(128191)) * scale);
				SeventhNpc.SetAction(SecondaryResourceLoader.GetString(162530), System.DateTime.MinValue, characterScale, scale);
			}
			if (PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.GetString(160056)))
			{
				ThirdNpc.SetVisible(EmbeddedResourceLoader.GetInt(128195) != 0);
				// The third NPC's spot depends on whether npcCount is below a GetInt value.
				if (npcCount < EmbeddedResourceLoader.GetInt(128199))
					ThirdNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128203), EmbeddedResourceLoader.GetInt(128207), EmbeddedResourceLoader.GetInt(128211), EmbeddedResourceLoader.GetInt(128215)) * scale);
				else
					ThirdNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128219), EmbeddedResourceLoader.GetInt(128223), EmbeddedResourceLoader.GetInt(128227), EmbeddedResourceLoader.GetInt(128231)) * scale);
				ThirdNpc.SetAction(SecondaryResourceLoader.GetString(160056), PlayerProgress.GetInstance().GetThirdNpcTime(), characterScale, scale);
				SecondNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128235), EmbeddedResourceLoader.GetInt(128239), EmbeddedResourceLoader.GetInt(128243), EmbeddedResourceLoader.GetInt(128247)) * scale);
			}
			if (PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.GetString(160075)))
			{
				FourthNpc.SetVisible(EmbeddedResourceLoader.GetInt(128251) != 0);
				FourthNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128255), EmbeddedResourceLoader.GetInt(128259), EmbeddedResourceLoader.GetInt(128263), EmbeddedResourceLoader.GetInt(128267)) * scale);
				// Only the fourth NPC has its character scale multiplied by an extra GetFloat
				// factor.
				FourthNpc.SetAction(SecondaryResourceLoader.GetString(160075), PlayerProgress.GetInstance().GetFourthNpcTime(), characterScale * EmbeddedResourceLoader.GetFloat(128271), scale);
			}
			var eventName = DataManager.GetInstance().GetEventName();
			// The event NPC shows only when DataManager reports a non-empty event name. The panel
			// is refreshed after LoadEvent has handed EventNpc the event's data.
			if (!string.IsNullOrEmpty(eventName))
			{
				EventNpc.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128275), EmbeddedResourceLoader.GetInt(128279), EmbeddedResourceLoader.GetInt(128283), EmbeddedResourceLoader.GetInt(128287)) * scale);
				EventNpc.LoadEvent(eventName, DataManager.GetInstance().GetEventData());
				eventPanel.RefreshPanel();
				EventNpc.SetVisible(EmbeddedResourceLoader.GetInt(128291) != 0);
			}
			else
				EventNpc.SetVisible(EmbeddedResourceLoader.GetInt(128295) != 0);
		}
	}

	/// <summary>
	/// Uses the same sprite setup as LayoutCharacters, but places players in computed slots across
	/// the screen width instead of a table.
	/// </summary>
	private void LayoutScrollingCharacters()
	{
		float scale;
		scale = layoutScale;
		float characterScale;
		characterScale = scale;
		int index = default(int);
		UnityEngine.Vector2 screenSize;
		screenSize = GetScreenSize();
		System.Collections.Generic.List<TutorialStep> players;
		players = PlayerList;
		index = EmbeddedResourceLoader.GetInt(128299);
		while (index < players.Count)
		{
			BoardCharacters[index].SetHeightOffset(EmbeddedResourceLoader.GetInt(128303));
			BoardCharacters[index].LoadCharacterSprite(players[index].GetCharacterName(), EmbeddedResourceLoader.GetInt(128307) != 0, EmbeddedResourceLoader.GetInt(128311) != 0);
			BoardCharacters[index].SetIdleAnimation();
			BoardCharacters[index].SetScale(MoveSpeed * characterScale);
			int slot;
			slot = index + EmbeddedResourceLoader.GetInt(128315);
			if (players.Count % EmbeddedResourceLoader.GetInt(128319) == 0)
				slot = slot + EmbeddedResourceLoader.GetInt(128323);
			// Integer division puts consecutive indices into the same slot. An even player count
			// shifts both the slot and the offset, which keeps the arrangement centred.
			slot = slot / EmbeddedResourceLoader.GetInt(128327);
			float offset;
			offset = slot;
			if (players.Count % EmbeddedResourceLoader.GetInt(128331) == 0)
				offset = offset - EmbeddedResourceLoader.GetFloat(128335);
			if (index % EmbeddedResourceLoader.GetInt(128339) == 0)
				offset = offset * EmbeddedResourceLoader.GetInt(128343);
			// Runs inside the loop, so with an empty PlayerList the scroll area is not reset and
			// swipe stays as it was.
			scrollArea.SetScrollValue(EmbeddedResourceLoader.GetInt(128347));
			scrollArea.DisableSwipe();
			// x starts from half-screen-style terms built from screenSize.x and grows linearly
			// with offset; both x and y are scaled and divided the way the table layout does it.
			BoardCharacters[index].SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.GetInt(128351), EmbeddedResourceLoader.GetInt(128355), (screenSize.x / EmbeddedResourceLoader.GetFloat(128359) + EmbeddedResourceLoader.GetInt(128363) + EmbeddedResourceLoader.GetInt(128367) * offset + EmbeddedResourceLoader.GetInt(128371)) * scale / EmbeddedResourceLoader.GetFloat(128375), (EmbeddedResourceLoader.GetInt(128379) + EmbeddedResourceLoader.GetInt(128383) * UnityEngine.Mathf.Abs(offset)) * scale / EmbeddedResourceLoader.GetFloat(128387)));
			BoardCharacters[index].SetVisible(EmbeddedResourceLoader.GetInt(128391) != 0);
			index = index + EmbeddedResourceLoader.GetInt(128395);
		}
		index = players.Count;
		for (; index < BoardCharacters.Length; index = index + EmbeddedResourceLoader.GetInt(128403))
			BoardCharacters[index].SetVisible(EmbeddedResourceLoader.GetInt(128399) != 0);
	}

	/// <summary>
	/// Hands back a new generator's enumerator bound to this object, which the caller drives as a
	/// coroutine.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadSpriteAnimations()
	{
		return new DFLobbyMaster.SpriteAnimationGenerator(this).GetEnumerator();
	}

	public virtual void StartGameAction(StepRecord step, string name)
	{
		// Unity's StartCoroutine runs the routine up to its first yield before returning; the
		// handle is stored only in a local.
		UnityEngine.Coroutine coroutine = StartCoroutine_Auto(game.UnloadSpriteRoutine(step, name));
	}

	public virtual void StartRequestRoutine(SessionRecord session)
	{
		UnityEngine.Coroutine coroutine = StartCoroutine_Auto(game.LoadItemRoutine(session));
	}

	public virtual void ReceiveRequestWithList(TutorialTrack track, System.Collections.Generic.List<string> items)
	{
		// awaitingResponse is set only while ServerConnection is non-null, and
		// HandleRequestFailure rewrites it.
		if (ServerConnection != null)
			awaitingResponse = EmbeddedResourceLoader.GetInt(128407) != 0;
		UnityEngine.Coroutine coroutine = StartCoroutine_Auto(game.ReceiveListRoutine(track, items));
	}

	public virtual void HandleRequestFailure(TutorialTrack track, string error)
	{
		awaitingResponse = EmbeddedResourceLoader.GetInt(128411) != 0;
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(SecondaryResourceLoader.GetString(162565), error));
		// The error text is logged and also passed on to the routine.
		StartCoroutine_Auto(game.NamedAssetRoutine(track, error));
	}

	public virtual void RequestCurrentLobby()
	{
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(SecondaryResourceLoader.GetString(162590), currentLobbyName));
		UnityEngine.Coroutine coroutine = StartCoroutine_Auto(game.NameRoutine(currentLobbyName));
		// The screen is popped right after the routine starts, not after it finishes.
		ScreenTracker.GetInstance().PopScreen();
	}

	public virtual void ProcessPendingCallbacks()
	{
		// When connected with an empty stack, the current lobby is requested and the warning below
		// is still logged.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(ServerConnection, null))
			if (callbackStack.Count == 0)
				RequestCurrentLobby();
		if (callbackStack.Count == 0)
			UnityEngine.Debug.LogWarning(SecondaryResourceLoader.GetString(162619));
		else
		{
			// Set before the callback so the callback can change it; the refresh check below reads
			// the value it leaves.
			isLocked = EmbeddedResourceLoader.GetInt(128415) != 0;
			Boo.Lang.ICallable callback;
			// The three stacks are popped together; Stack.Pop throws InvalidOperationException if
			// deferredCallbacks or navigationHistory is shorter than callbackStack.
			callback = callbackStack.Pop();
			deferredCallbacks.Pop();
			// The argument array is sized by GetInt and the result is discarded.
			object result = callback.Call((new object[EmbeddedResourceLoader.GetInt(128419)]));
			string title;
			title = navigationHistory.Pop();
			StatusText.SetStringCode(title);
			// The layout is refreshed only when the last callback has been popped and isLocked was
			// not left set.
			if (callbackStack.Count == 0 && !isLocked)
				RefreshLayout(EmbeddedResourceLoader.GetInt(128423) != 0);
			// With the stack emptied, no tutorial title and the online flag set, SetOnlineFlag is
			// called and the overlay opens with a fixed string.
			if (callbackStack.Count == 0)
				if (DFUITutorial.GetInstance().GetTitle() == null)
					if (DFNetwork.GetInstance().GetOnlineFlag())
					{
						DFNetwork.GetInstance().SetOnlineFlag();
						DFNetwork.GetInstance().OpenOverlay(SecondaryResourceLoader.GetString(162732));
					}
		}
	}
}
