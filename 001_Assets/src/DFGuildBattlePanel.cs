/*
 * Rebuilds the battle screen from DataManager's guild data each time it opens or switches side:
 * the two guild headers, the member rows of the chosen side filtered by GuildID, and the battle
 * records. leftTeam and selectedMember are the only view state. Open and SwitchTeam clear the
 * selection before ApplyData, and OnTransformSelectedHero toggles it and rebuilds only the
 * records. Both pools fill rows through callbacks that index shownMembers and shownRecords, so
 * each list is replaced before its SetItems call and must match the count passed there.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Core;
using CompilerGenerated;

// The guild battle screen: the two guilds, the members of the side shown, and the battle log,
// from the guild data that DataManager holds (guild list under the key its rows read, "Members", "Records").
[Serializable]
public class DFGuildBattlePanel : JObject
{
	private DFLobbyMaster master;

	private DFGuildBattleGuildItem[] guildItems;

	private DFObjectPool memberPool;

	private DFObjectPool historyPool;

	private DFButton2 teamButton;

	/// <summary>
	/// True lists guild 0's members and marks the first header selected; false lists guild 1's.
	/// </summary>
	private bool leftTeam = true;

	/// <summary>
	/// Member whose battles alone are listed, or null for all records; compared by reference when
	/// toggled.
	/// </summary>
	private Dictionary<string, object> selectedMember;

	private List<Dictionary<string, object>> shownMembers = new List<Dictionary<string, object>>();

	private List<Dictionary<string, object>> shownRecords = new List<Dictionary<string, object>>();

	/// <summary>
	/// Members of both guilds from the last ApplyData; FindMember searches only this list, so
	/// lookups see data as of that rebuild.
	/// </summary>
	private List<Dictionary<string, object>> allMembers = new List<Dictionary<string, object>>();

	public override void OnInitialize()
	{
		// Index 0 is the left header and 1 the right; ApplyData pairs them with guilds[0] and
		// guilds[1] and uses the same 0/1 numbering for team.
		guildItems = new DFGuildBattleGuildItem[2];
		guildItems[0] = (DFGuildBattleGuildItem)this.FindByPath("GuildItemLeft");
		guildItems[1] = (DFGuildBattleGuildItem)this.FindByPath("GuildItemRight");
		memberPool = (DFObjectPool)this.FindByPath("MemberPool");
		historyPool = (DFObjectPool)this.FindByPath("HistoryPool");
		teamButton = (DFButton2)this.FindByPath("Btn_SwitchTeam");
		teamButton.SetTouchUpEvent(new VoidCallback(SwitchTeam));
		for (int i = 0; i < guildItems.Length; i++)
		{
			guildItems[i].SetPanel(this);
		}
	}

	// set lobby (as DFChampionRoadPanel names it)
	public virtual void __n9c7ab60687139eb2964970da(DFLobbyMaster _master)
	{
		master = _master;
	}

	// the lobby calls this once the guild battle assets are loaded

	public virtual void Open()
	{
		SetVisible(true);
		selectedMember = null;
		ApplyData();
	}

	public virtual void Close()
	{
		SetVisible(false);
	}

	public virtual bool IsLeftTeam()
	{
		return leftTeam;
	}

	public virtual void SwitchTeam()
	{
		// Switching side also drops the record filter before the rebuild.
		leftTeam = !leftTeam;
		selectedMember = null;
		ApplyData();
	}

	/// <summary>
	/// A typed dictionary array is returned as is. An object array keeps only its dictionary
	/// elements, so [dict, 5, null] becomes [dict]. Null data, a missing key or any other value
	/// type give an empty array, never null, so callers can loop without checks.
	/// </summary>
	private static Dictionary<string, object>[] ReadList(Dictionary<string, object> data, string key)
	{
		if (data == null || !data.ContainsKey(key))
		{
			return new Dictionary<string, object>[0];
		}
		Dictionary<string, object>[] list = data[key] as Dictionary<string, object>[];
		if (list != null)
		{
			return list;
		}
		object[] items = data[key] as object[];
		List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
		if (items != null)
		{
			foreach (object item in items)
			{
				if (item is Dictionary<string, object>)
				{
					result.Add((Dictionary<string, object>)item);
				}
			}
		}
		return result.ToArray();
	}

	public virtual void ApplyData()
	{
		Dictionary<string, object> guild_data = DataManager.GetInstance().GetGuildData();
		Dictionary<string, object>[] guilds = ReadList(guild_data, typeof(DFGuildBattleMemberItem).Name);
		for (int i = 0; i < guildItems.Length; i++)
		{
			// Headers past the number of guilds are hidden; with one guild only the left header
			// shows and keeps its previous data.
			guildItems[i].SetVisible(i < guilds.Length);
			if (i < guilds.Length)
			{
				guildItems[i].SetData(guilds[i]);
				// Header i is selected when (i == 0) equals leftTeam: on the left side header 0 is
				// selected and header 1 normal, on the right side the reverse.
				guildItems[i].SetFrame((i == 0) == leftTeam ? "selected" : "normal");
			}
		}
		int team = leftTeam ? 0 : 1;
		allMembers = new List<Dictionary<string, object>>(ReadList(guild_data, "Members"));
		shownMembers = new List<Dictionary<string, object>>();
		foreach (Dictionary<string, object> member in allMembers)
		{
			// Members without GuildID count as guild 0 and therefore show on the left side; ids
			// other than 0 and 1 never show.
			int guild_id = member.ContainsKey("GuildID") ? DefaultOptions.ToInt(member["GuildID"]) : 0;
			if (guild_id == team)
			{
				shownMembers.Add(member);
			}
		}
		memberPool.SetItems(shownMembers.Count, new ItemCallback(SetupMemberItem));
		// Records use the current selectedMember, which Open and SwitchTeam clear just before
		// calling here.
		ApplyRecords(ReadList(guild_data, "Records"));
	}

	/// <summary>
	/// Keeps a record when nothing is selected, or when its Attacker or Defender equals the
	/// selected member's UserUID under Boo runtime equality, so number and string ids follow that
	/// operator's rules.
	/// </summary>
	private void ApplyRecords(Dictionary<string, object>[] records)
	{
		shownRecords = new List<Dictionary<string, object>>();
		foreach (Dictionary<string, object> record in records)
		{
			object uid = ReadValue(selectedMember, "UserUID");
			if (selectedMember == null || RuntimeServices.EqualityOperator(ReadValue(record, "Attacker"), uid) || RuntimeServices.EqualityOperator(ReadValue(record, "Defender"), uid))
			{
				shownRecords.Add(record);
			}
		}
		historyPool.SetItems(shownRecords.Count, new ItemCallback(SetupHistoryItem));
	}

	private static object ReadValue(Dictionary<string, object> data, string key)
	{
		return (data != null && data.ContainsKey(key)) ? data[key] : null;
	}

	/// <summary>
	/// Returns the first member whose UserUID matches, or a new empty dictionary, never null, so
	/// callers can use ContainsKey directly.
	/// </summary>
	private Dictionary<string, object> FindMember(object uid)
	{
		foreach (Dictionary<string, object> member in allMembers)
		{
			if (member.ContainsKey("UserUID") && RuntimeServices.EqualityOperator(member["UserUID"], uid))
			{
				return member;
			}
		}
		return new Dictionary<string, object>();
	}

	private void SetupMemberItem(int index, JObject item)
	{
		DFGuildBattleMemberItem member_item = (DFGuildBattleMemberItem)item;
		member_item.SetPanel(this);
		Dictionary<string, object> member = shownMembers[index];
		// The reserve flag is true only when Reserve exists and converts to true.
		bool reserve = member.ContainsKey("Reserve") && RuntimeServices.ToBool(member["Reserve"]);
		member_item.ApplyMemberDataWithRefresh(member, reserve);
	}

	private void SetupHistoryItem(int index, JObject item)
	{
		DFGuildBattleHistoryItem history_item = (DFGuildBattleHistoryItem)item;
		history_item.SetPanel(this);
		Dictionary<string, object> record = shownRecords[index];
		// Both sides of the record are resolved against allMembers; an unknown uid gives an empty
		// dictionary.
		history_item.SetData(record, FindMember(ReadValue(record, "Attacker")), FindMember(ReadValue(record, "Defender")));
	}

	// an own member's row was tapped: show only the battles of that member (tap again for all)
	public virtual void OnTransformSelectedHero(Dictionary<string, object> data, bool use_reserve_member)
	{
		// Passing the dictionary that is already selected clears the filter, and any other
		// dictionary replaces it; only the records are rebuilt, not the member rows.
		selectedMember = (selectedMember == data) ? null : data;
		ApplyRecords(ReadList(DataManager.GetInstance().GetGuildData(), "Records"));
	}

	// an opponent's row was tapped: show that member's card
	public virtual void OpenHeroDictionaryPopup(string user_uid, string title_code)
	{
		Dictionary<string, object> member = FindMember(user_uid);
		// An unknown uid falls back to showing the uid itself as the name, with empty level and
		// power; power shows Defense, the same figure as a row's combat-power label.
		string name = member.ContainsKey("Name") ? (string)RuntimeServices.Coerce(member["Name"], typeof(string)) : user_uid;
		string level = member.ContainsKey("HeroLevel") ? GameConfig.GetInstance().GetDisplayLevel(DefaultOptions.ToInt(member["HeroLevel"])).ToString() : string.Empty;
		string power = member.ContainsKey("Defense") ? DefaultOptions.ToInt(member["Defense"]).ToString() : string.Empty;
		DFOverlay.GetInstance().ShowMessage(title_code, new string[] { name, level, power }, null);
	}
}
