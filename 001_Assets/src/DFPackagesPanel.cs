/*
 * Shows a scrolling panel of purchasable packages and gacha reward rows, loads each package's
 * banner image, and runs the buy and claim flows for those rows. ShowPanel and UpdateData cache
 * parts of the package data, and PreloadAll plus the icon coroutines fill package_res_sprite_dict.
 * update_item_list then turns the cached data and the loaded sprites into m_item_info_list, which
 * the object pool renders through bind_item_view. Taps go through small handler classes that
 * capture a per-row ItemState or a per-flow PurchaseState, RetryState or TierState, so a later
 * network response updates the same widgets that were bound. OnInitialize and SetLobby must run
 * before the other methods, because nearly all of them use the child references and the lobby
 * those two store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using UnityEngine;
using ICallable = Boo.Lang.ICallable;
using Object = UnityEngine.Object;

[Serializable]
public partial class DFPackagesPanel : JObject
{
    /// <summary>
    /// Set only by SetLobby. It is used to return to the lobby, open the tier and VIP panels, push
    /// or pop callbacks and refresh, so every tap handler and purchase flow needs it already
    /// assigned.
    /// </summary>
    private DFLobbyMaster m_lobby_menu;
    /// <summary>
    /// Full-panel touch rectangle. ShowPanel clears its tap handler, while ShowForPackage routes
    /// taps to ToggleFooter.
    /// </summary>
    private JRectangle m_touch_area;
    private JObject m_tier_root;
    private DFButton2 m_crack_egg_btn;
    /// <summary>
    /// These three texts are written only by update_info, which reads them from PlayerProgress; a
    /// claim or a purchase calls update_info again.
    /// </summary>
    private JDynamicText m_update_current_txt;
    private JDynamicText m_update_max_txt;
    private JDynamicText m_update_next_txt;
    /// <summary>
    /// Tapping this text opens the store URL. ShowPanel sets its visibility from the current
    /// language, and UpdateData sets it from a stored flag.
    /// </summary>
    private JDynamicText m_no_items_txt;
    /// <summary>
    /// Renders one pooled view per entry of m_item_info_list and calls bind_item_view with that
    /// entry's index.
    /// </summary>
    private DFObjectPool m_object_pool;
    private JSprite m_object_pool_bg;
    /// <summary>
    /// The loading, load-failed and reload widgets are toggled together by ShowForPackage and by
    /// the empty and non-empty branches of update_item_list.
    /// </summary>
    private JAnimatedSprite m_data_loading_ani;
    private JDynamicText m_data_load_failed_txt;
    private JAnimatedSprite m_data_reload_ani;
    /// <summary>
    /// Whole data object last passed to ShowPanel or UpdateData. ClaimResponseHandler edits a gacha
    /// entry inside it through shared references and then hands this same instance back to
    /// PlayerProgress.
    /// </summary>
    private Dictionary<string, object> package_str2info_dict;
    /// <summary>
    /// Per-package resource entries keyed by package id. Gacha rows also look up their id here.
    /// Each entry carries the sort key, the language-to-image map, the layouts, price, sale,
    /// progress and reward data.
    /// </summary>
    private Dictionary<string, object> package_res_dict;
    /// <summary>
    /// Its keys decide which packages can be listed. Its values may hold a start time and a
    /// duration that drive the countdown timer in bind_item_view.
    /// </summary>
    private Dictionary<string, object> package_limit_dict;
    /// <summary>
    /// Gacha entries. Each one becomes a row in one of update_item_list's two gacha passes, split
    /// by a time value compared against a stored limit.
    /// </summary>
    private Dictionary<string, object>[] gacha_reward_array;
    /// <summary>
    /// One dictionary per displayed row, at the same index the pool passes to bind_item_view.
    /// Handlers read and write the entry at ItemState.itemIndex.
    /// </summary>
    private List<Dictionary<string, object>> m_item_info_list;
    /// <summary>
    /// Resource names whose download is in flight. IconLoadEnumerator adds a name,
    /// DownloadCompleteHandler removes it, and LoadPackageEnumerator polls the list to wait for
    /// another routine's download.
    /// </summary>
    private List<string> resource_loading_list;
    /// <summary>
    /// Keyed by the localized resource name that get_right_language_text returns, not by package
    /// id. update_item_list lists a package row only once its sprite is present here.
    /// </summary>
    private Dictionary<string, Sprite> package_res_sprite_dict;
    /// <summary>
    /// Set by the purchase-retry handlers and read by ShowPanel and the two wait coroutines.
    /// ShowPanel uses it to pick the scroll position and then resets it from a stored flag.
    /// </summary>
    private bool m_show_third_update;
    /// <summary>
    /// Chooses between the layout set up by ShowPanel and the one set up by ShowForPackage; each
    /// method assigns it from its own stored flag. It changes click behaviour, margins, and whether
    /// finished downloads rebuild the list.
    /// </summary>
    private bool m_is_showing;

    /// <summary>
    /// Creates only the two collections the loaders touch. The other dictionaries stay null until
    /// package data arrives, and update_item_list returns early while the limit dictionary is still
    /// null.
    /// </summary>
    public DFPackagesPanel()
    {
        this.resource_loading_list = new List<string>();
        this.package_res_sprite_dict = new Dictionary<string, Sprite>();
    }

    /// <summary>
    /// Resolves child widgets by name or path and wires two taps. A direct cast throws if the child
    /// found under a name has another type.
    /// </summary>
    public override void OnInitialize()
    {
        this.m_touch_area = (JRectangle) this.FindChild(SecondaryResourceLoader.bxs(14414));
        this.m_tier_root = this.FindChild(SecondaryResourceLoader.bxs(135911));
        this.m_crack_egg_btn = (DFButton2) this.FindByPath(SecondaryResourceLoader.bxs(146442));
        this.m_update_current_txt = (JDynamicText) this.FindByPath(SecondaryResourceLoader.bxs(137663));
        this.m_update_max_txt = (JDynamicText) this.FindByPath(SecondaryResourceLoader.bxs(146483));
        this.m_update_next_txt = (JDynamicText) this.FindByPath(SecondaryResourceLoader.bxs(146516));
        // This child is searched under m_tier_root rather than the panel, so the tier root must be
        // resolved first, as it is two lines above.
        this.m_no_items_txt = (JDynamicText) this.m_tier_root.FindChild(SecondaryResourceLoader.bxs(192316));
        // A tap on the no-items text opens the store page through OpenStoreUrl.
        this.m_no_items_txt.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.OpenStoreUrl));
        this.m_object_pool = (DFObjectPool) this.FindChild(SecondaryResourceLoader.bxs(95308));
        this.m_object_pool_bg = (JSprite) this.FindByPath(SecondaryResourceLoader.bxs(192347));
        this.m_data_loading_ani = (JAnimatedSprite) this.FindChild(SecondaryResourceLoader.bxs(199));
        this.m_data_load_failed_txt = (JDynamicText) this.FindChild(SecondaryResourceLoader.bxs(192420));
        this.m_data_reload_ani = (JAnimatedSprite) this.FindChild(SecondaryResourceLoader.bxs(192441));
        // The crack-egg button runs ReturnToLobby, which hands control back through the lobby's
        // pending callbacks.
        this.m_crack_egg_btn.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.ReturnToLobby));
    }

    public virtual void SetLobby(DFLobbyMaster lobby_menu)
    {
        this.m_lobby_menu = lobby_menu;
    }

    /// <summary>
    /// Enters the full-list layout. It may send a rate-limited tracking event, caches the sections
    /// of package_data, starts image loads, rebuilds the rows and finally makes the panel visible.
    /// </summary>
    public virtual void ShowPanel(Dictionary<string, object> package_data, bool show_third_update)
    {
        // The tracking block is wrapped in a try so that a parse failure or a failed lookup is
        // only logged and never stops the panel from being shown.
        try
        {
            var string1 = PlayerPrefs.GetString(SecondaryResourceLoader.bxs(192452), null);
            // With no stored timestamp, the reference time is now shifted by a stored number of
            // days, so the elapsed-seconds test below depends on that offset.
            var dateTime = DateTime.Now.AddDays(EmbeddedResourceLoader.bxn(153052));
            if (!string.IsNullOrEmpty(string1))
                dateTime = Convert.ToDateTime(string1);
            // Seconds since the reference time. For example, a timestamp stored 90 seconds ago
            // gives 90.
            var totalSeconds = (float) (DateTime.Now - dateTime).TotalSeconds;
            // The event is sent only when more than a stored number of seconds has passed;
            // otherwise the elapsed value is logged as a warning.
            if (!(totalSeconds <= EmbeddedResourceLoader.bxn(153056)))
            {
                // Uses the same ProgressTracker lookup that get_package_price uses to turn a
                // product id into text.
                var string2 = ProgressTracker.jpv().__n9652595f37edd08c51dfa265(SecondaryResourceLoader.bxs(192495));
                if (string2 == null)
                    ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(155399), SecondaryResourceLoader.bxs(192512),
                        SecondaryResourceLoader.bxs(107550), EmbeddedResourceLoader.bxn(153060));
                else
                {
                    // Removes every match of the stored pattern from the looked-up text before it
                    // is joined to Language.Country and a separator for the event label.
                    var pattern = SecondaryResourceLoader.bxs(192545);
                    var regex = new Regex(pattern);
                    var replacement = regex.Replace(string2, string.Empty);
                    ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(155399), SecondaryResourceLoader.bxs(192512),
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition(Language.Country, SecondaryResourceLoader.bxs(438)), replacement),
                        EmbeddedResourceLoader.bxn(153064));
                    // The timestamp is written only in this branch. When the lookup returns null,
                    // the elapsed test keeps passing and the other event is sent on every call.
                    // DateTime.ToString and Convert.ToDateTime both use the current culture, so a
                    // culture change between the write and the read can throw; the catch below
                    // absorbs that.
                    PlayerPrefs.SetString(SecondaryResourceLoader.bxs(192452), DateTime.Now.ToString());
                }
            }
            else
                Debug.LogWarning((object) RuntimeServices.op_Addition((object) totalSeconds,
                    SecondaryResourceLoader.bxs(192562)));
        }
        catch (Exception ex)
        {
            // The error is logged and execution falls through to the panel setup.
            Debug.LogError((object) ex);
        }

        // The no-items text uses one stored visibility for one language and another for all other
        // languages, including when LocaleSettings.ens() is null.
        if (LocaleSettings.ens() != null &&
            LocaleSettings.ens().__nbeead77994cf573341ec17b5() == SecondaryResourceLoader.bxs(20180))
            this.m_no_items_txt.SetVisible(EmbeddedResourceLoader.bxn(153068) != 0);
        else
            this.m_no_items_txt.SetVisible(EmbeddedResourceLoader.bxn(153072) != 0);

        // Stored before any rebuild, so that ClaimResponseHandler can later pass the same object
        // back to PlayerProgress.
        this.package_str2info_dict = package_data;
        this.m_is_showing = EmbeddedResourceLoader.bxn(153076) != 0;
        var num1 = EmbeddedResourceLoader.bxn(153080);
        // localPosition returns a copy of the Vector3 struct, so z is changed on a local and
        // written back; setting the property's field directly would not compile.
        var localPosition1 = this.cachedTransform.localPosition;
        localPosition1.z = num1;
        this.cachedTransform.localPosition = localPosition1;
        this.m_object_pool_bg.SetVisible(EmbeddedResourceLoader.bxn(153084) != 0);
        this.m_touch_area.SetVisible(EmbeddedResourceLoader.bxn(153088) != 0);
        this.m_touch_area.SetAlpha(EmbeddedResourceLoader.bxn(153092));
        this.m_touch_area.SetColor(new Color(
            EmbeddedResourceLoader.ste(153096), EmbeddedResourceLoader.ste(153100),
            EmbeddedResourceLoader.ste(153104)));
        this.m_touch_area.bounding_box_clickable_ = EmbeddedResourceLoader.bxn(153108) != 0;
        // Clears the ToggleFooter handler that ShowForPackage may have installed on the same
        // rectangle.
        this.m_touch_area.__n1e41fa5a397c649fafed65ef((ICallable) null);
        this.m_tier_root.SetVisible(EmbeddedResourceLoader.bxn(153112) != 0);
        this.update_info();
        // The parameter only resets the pool's effects, position and visibility. The scroll choice
        // further down reads the m_show_third_update field instead.
        if (show_third_update)
        {
            this.m_object_pool.ClearEffects();
            this.m_object_pool.SetPosition(new Vector4(
                EmbeddedResourceLoader.bxn(153116),
                EmbeddedResourceLoader.bxn(153120),
                EmbeddedResourceLoader.bxn(153124),
                EmbeddedResourceLoader.bxn(153128)));
            this.m_object_pool.SetVisible(EmbeddedResourceLoader.bxn(153132) != 0);
        }

        // PreloadAll contains no yield, so it is an ordinary method. Its body runs right here and
        // starts the load routines, and StartCoroutine_Auto only receives an empty enumerator. It
        // reads package_data itself, so it does not need package_res_dict to be assigned first.
        this.StartCoroutine_Auto(this.PreloadAll(package_data, EmbeddedResourceLoader.bxn(153136) != 0));

        // Each section is cached only when its key is present. A missing key leaves the value from
        // an earlier call in place.
        if (package_data.ContainsKey(SecondaryResourceLoader.bxs(175036)))
            this.package_res_dict =
                package_data[SecondaryResourceLoader.bxs(175036)] as Dictionary<string, object>;
        if (package_data.ContainsKey(SecondaryResourceLoader.bxs(175007)))
            this.package_limit_dict =
                package_data[SecondaryResourceLoader.bxs(175007)] as Dictionary<string, object>;
        if (package_data.ContainsKey(SecondaryResourceLoader.bxs(175072)))
            this.gacha_reward_array = package_data[SecondaryResourceLoader.bxs(175072)] as Dictionary<string, object>[];
        // Rebuilds every row. Packages whose sprite has not loaded yet are left out, and they
        // appear when DownloadEnumerator rebuilds the list after a load.
        this.update_item_list(null);
        // The scroll position comes from the field set by the retry handlers. The field is then
        // reset, so the choice applies to one ShowPanel call only.
        if (this.m_show_third_update)
        {
            this.m_object_pool.SetScrollPosition((float) EmbeddedResourceLoader.bxn(153140));
            this.m_show_third_update = EmbeddedResourceLoader.bxn(153144) != 0;
        }
        else
            this.m_object_pool.SetScrollPosition((float) EmbeddedResourceLoader.bxn(153148));

        // Visibility is set last, after the rows exist. DownloadEnumerator rebuilds the list only
        // while the panel is visible.
        this.SetVisible(EmbeddedResourceLoader.bxn(153152) != 0);
    }

    /// <summary>
    /// Refreshes the cached sections and starts image loads without rebuilding rows. Rows change
    /// later, when a finished download calls update_item_list, which happens only while the panel
    /// is visible and not in the ShowForPackage layout.
    /// </summary>
    public virtual void UpdateData(Dictionary<string, object> package_data)
    {
        this.package_str2info_dict = package_data;
        this.StartCoroutine_Auto(this.PreloadAll(package_data, EmbeddedResourceLoader.bxn(153156) != 0));

        if (package_data.ContainsKey(SecondaryResourceLoader.bxs(175036)))
            this.package_res_dict =
                package_data[SecondaryResourceLoader.bxs(175036)] as Dictionary<string, object>;
        if (package_data.ContainsKey(SecondaryResourceLoader.bxs(175007)))
            this.package_limit_dict =
                package_data[SecondaryResourceLoader.bxs(175007)] as Dictionary<string, object>;
        if (package_data.ContainsKey(SecondaryResourceLoader.bxs(175072)))
            this.gacha_reward_array = package_data[SecondaryResourceLoader.bxs(175072)] as Dictionary<string, object>[];

        this.m_no_items_txt.SetVisible(EmbeddedResourceLoader.bxn(153160) != 0);
    }

    /// <summary>
    /// Enters the single-package layout. It shows the loading widgets and then runs
    /// LoadPackageGenerator, which makes sure the package's image is loaded and rebuilds the list
    /// filtered to show_package_id. It relies on package_res_dict and package_limit_dict already
    /// cached by ShowPanel or UpdateData.
    /// </summary>
    public virtual void ShowForPackage(string show_package_id)
    {
        this.m_is_showing = EmbeddedResourceLoader.bxn(153164) != 0;
        var num1 = EmbeddedResourceLoader.bxn(153168);
        var localPosition1 = this.cachedTransform.localPosition;
        localPosition1.z = num1;
        this.cachedTransform.localPosition = localPosition1;
        this.m_touch_area.SetVisible(EmbeddedResourceLoader.bxn(153172) != 0);
        this.m_touch_area.SetAlpha(EmbeddedResourceLoader.ste(153176));
        this.m_touch_area.SetColor(new Color(
            EmbeddedResourceLoader.bxn(153180), EmbeddedResourceLoader.bxn(153184),
            EmbeddedResourceLoader.bxn(153188)));
        this.m_touch_area.bounding_box_clickable_ = EmbeddedResourceLoader.bxn(153192) != 0;
        // In this layout a tap anywhere on the rectangle runs ToggleFooter, which sets the panel's
        // visibility from a stored flag.
        this.m_touch_area.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.ToggleFooter));
        this.m_tier_root.SetVisible(EmbeddedResourceLoader.bxn(153196) != 0);

        this.m_data_loading_ani.SetVisible(EmbeddedResourceLoader.bxn(153200) != 0);
        this.m_data_reload_ani.SetVisible(EmbeddedResourceLoader.bxn(153204) != 0);
        this.m_data_load_failed_txt.SetVisible(EmbeddedResourceLoader.bxn(153208) != 0);
        this.m_object_pool_bg.SetVisible(EmbeddedResourceLoader.bxn(153212) != 0);
        this.StartRoutine(this.LoadPackageResource(show_package_id));
    }

    /// <summary>
    /// The one-argument overload runs the whole load-then-rebuild sequence for a package id; the
    /// two-argument overload further down only starts a download.
    /// </summary>
    private IEnumerator LoadPackageResource(string show_package_id)
    {
        return new LoadPackageGenerator(show_package_id, this).GetEnumerator();
    }

    /// <summary>
    /// Fills the three update texts from PlayerProgress. The current text is the second value, a
    /// separator, then the first; for example 3 and 10 give "3", the separator, then "10", because
    /// Boo's op_Addition concatenates when one side is a string.
    /// </summary>
    private void update_info()
    {
        var instance = PlayerProgress.mbt();
        this.m_update_next_txt.SetText(instance.__n58f7b0780592032e4d8602a3().ToString());
        this.m_update_max_txt.SetText(instance.__n2f0fd1e89b8de1d57292742e().ToString());
        var num1 = PlayerProgress.mbt().__nb66a097e998ed718a95d7da0();
        var num2 = instance.__naebd54197f941f2940dc67e5();
        this.m_update_current_txt.SetText(RuntimeServices.op_Addition(
            RuntimeServices.op_Addition((object) num2, SecondaryResourceLoader.bxs(930)), (object) num1));
    }

    /// <summary>
    /// Comparison for List.Sort over package ids. It reads an integer sort key from each id's
    /// resource entry; a missing entry or key keeps a stored default. package_res_dict must be
    /// non-null when this runs.
    /// </summary>
    private int order_item_list(string a_package_id, string b_package_id)
    {
        Dictionary<string, object> dictionary1 = null;
        Dictionary<string, object> dictionary2 = null;
        if (this.package_res_dict.ContainsKey(a_package_id))
            dictionary1 = this.package_res_dict[a_package_id] as Dictionary<string, object>;
        if (this.package_res_dict.ContainsKey(b_package_id))
            dictionary2 = this.package_res_dict[b_package_id] as Dictionary<string, object>;
        var num1 = EmbeddedResourceLoader.bxn(153216);
        var num2 = EmbeddedResourceLoader.bxn(153220);
        if (dictionary1 != null)
            if (dictionary1.ContainsKey(SecondaryResourceLoader.bxs(99784)))
                num1 = DefaultOptions.cle(dictionary1[SecondaryResourceLoader.bxs(99784)]);
        if (dictionary2 != null)
            if (dictionary2.ContainsKey(SecondaryResourceLoader.bxs(99784)))
                num2 = DefaultOptions.cle(dictionary2[SecondaryResourceLoader.bxs(99784)]);
        // Three stored results cover the three cases. With a at 5 and b at 2 the outer test fails
        // and the last value is returned; with a at 2 and b at 5 it is the middle value; with
        // equal keys it is the first.
        return num1 <= num2
            ? (num1 >= num2 ? EmbeddedResourceLoader.bxn(153232) : EmbeddedResourceLoader.bxn(153228))
            : EmbeddedResourceLoader.bxn(153224);
    }

    /// <summary>
    /// Rebuilds m_item_info_list and hands it to the pool. A null show_package_id gives the full
    /// list with gacha rows; a package id lists only that package and its sub rows.
    /// </summary>
    private void update_item_list(string show_package_id)
    {
        // Without limit data nothing is rebuilt, and the rows from the last build stay in place.
        if (RuntimeServices.EqualityOperator((object) this.package_limit_dict, (object) null))
            return;
        // The keys are copied into a list so that Sort can reorder them without touching the
        // dictionary.
        var stringList = new List<string>((IEnumerable<string>) this.package_limit_dict.Keys);
        this.m_item_info_list = new List<Dictionary<string, object>>();
        // These two per-row size lists are passed to the pool with the row count. Every Add to
        // m_item_info_list is paired with one Add to each list, so all three stay the same length
        // and index-aligned.
        var intList1 = new List<int>();
        var intList2 = new List<int>();
        Dictionary<string, object> dictionary = null;
        int index;
        // num1 counts every gacha entry and package key looked at, including skipped ones, and
        // later picks the empty-list message. num2 keeps the banner height of the last package row
        // in the ShowForPackage layout.
        var num1 = EmbeddedResourceLoader.bxn(153236);
        float num2 = EmbeddedResourceLoader.bxn(153240);
        // First gacha pass, full list only. It adds the entries whose time value is at or below a
        // stored limit, so they come before the packages; the other entries are added after the
        // packages by the second pass.
        if (this.gacha_reward_array != null && show_package_id == null)
        {
            for (index = EmbeddedResourceLoader.bxn(153244);
                 index < this.gacha_reward_array.Length;
                 index += EmbeddedResourceLoader.bxn(153268))
            {
                num1 += EmbeddedResourceLoader.bxn(153248);
                if (DefaultOptions.stj(this.gacha_reward_array[index][SecondaryResourceLoader.bxs(175099)]) <=
                    EmbeddedResourceLoader.bxn(153252))
                {
                    intList1.Add(EmbeddedResourceLoader.bxn(153256));
                    intList2.Add(EmbeddedResourceLoader.bxn(153260));
                    dictionary = new Dictionary<string, object>();
                    // A gacha row holds its id, a second id used by the claim request, the
                    // row-type flag, the page index, the remaining time, and a reference to the
                    // original entry so ClaimResponseHandler can write into it.
                    dictionary[SecondaryResourceLoader.bxs(1837)] = this.gacha_reward_array[index][SecondaryResourceLoader.bxs(182953)] as string;
                    dictionary[SecondaryResourceLoader.bxs(183139)] = this.gacha_reward_array[index][SecondaryResourceLoader.bxs(183139)] as string;
                    dictionary[SecondaryResourceLoader.bxs(192595)] = EmbeddedResourceLoader.bxn(153264) != 0;
                    dictionary[SecondaryResourceLoader.bxs(192620)] = DefaultOptions.cle(this.gacha_reward_array[index][SecondaryResourceLoader.bxs(192631)]);
                    dictionary[SecondaryResourceLoader.bxs(192638)] = DefaultOptions.stj(this.gacha_reward_array[index][SecondaryResourceLoader.bxs(175099)]);
                    dictionary[SecondaryResourceLoader.bxs(192663)] = this.gacha_reward_array[index];
                    this.m_item_info_list.Add(dictionary);
                }
            }
        }

        // Sorts the package keys with order_item_list before any package row is emitted.
        stringList.Sort(new Comparison<string>(this.order_item_list));
        for (index = EmbeddedResourceLoader.bxn(153272);
             index < stringList.Count;
             index += EmbeddedResourceLoader.bxn(153324))
        {
            num1 += EmbeddedResourceLoader.bxn(153276);
            // In filtered mode every other key is skipped but still counted in num1.
            if (show_package_id != null && show_package_id != stringList[index])
                continue;

            // Takes a suffix of stored length. Every key must be at least that long, or Substring
            // throws ArgumentOutOfRangeException.
            var str1 = stringList[index].Substring(stringList[index].Length -
                                                   EmbeddedResourceLoader.bxn(153280));
            // Keys ending in either sub-row suffix are never listed on their own. They are emitted
            // only next to their base key in the block below.
            if (str1 == SecondaryResourceLoader.bxs(175045) || str1 == SecondaryResourceLoader.bxs(175050))
                continue;
            Dictionary<string, object> dictionary1 = null;
            if (this.package_res_dict.ContainsKey(stringList[index]))
                dictionary1 =
                    this.package_res_dict[stringList[index]] as Dictionary<string, object>;
            // A key with no dictionary resource entry is skipped.
            if (RuntimeServices.EqualityOperator((object) dictionary1, (object) null))
                continue;
            var str2 = this.get_right_language_text(dictionary1);
            // A package is listed only when it has a localized resource name whose sprite is
            // already loaded, so rows can appear one by one as downloads finish.
            if (str2 == null || !this.package_res_sprite_dict.ContainsKey(str2))
                continue;
            // For a base key with the third suffix, the stem is cut out using stored start and
            // length offsets. Each sub key that exists as stem plus suffix gets its own row before
            // the base row, sized from the base sprite's height minus a stored amount.
            if (str1 == SecondaryResourceLoader.bxs(192678))
            {
                var str3 = stringList[index].Substring(EmbeddedResourceLoader.bxn(153284),
                    stringList[index].Length - EmbeddedResourceLoader.bxn(153288));
                if (stringList.Contains(RuntimeServices.op_Addition(str3, SecondaryResourceLoader.bxs(175050))))
                {
                    intList1.Add(EmbeddedResourceLoader.bxn(153292));
                    intList2.Add((int) (this.package_res_sprite_dict[str2].rect.height -
                                        EmbeddedResourceLoader.bxn(153296)));
                    dictionary = new Dictionary<string, object>();
                    dictionary[SecondaryResourceLoader.bxs(1837)] =
                        RuntimeServices.op_Addition(str3, SecondaryResourceLoader.bxs(175050));
                    dictionary[SecondaryResourceLoader.bxs(192595)] =
                        EmbeddedResourceLoader.bxn(153300) != 0;
                    this.m_item_info_list.Add(dictionary);
                }

                if (stringList.Contains(RuntimeServices.op_Addition(str3, SecondaryResourceLoader.bxs(175045))))
                {
                    intList1.Add(EmbeddedResourceLoader.bxn(153304));
                    intList2.Add((int) (this.package_res_sprite_dict[str2].rect.height -
                                        EmbeddedResourceLoader.bxn(153308)));
                    dictionary = new Dictionary<string, object>();
                    dictionary[SecondaryResourceLoader.bxs(1837)] =
                        RuntimeServices.op_Addition(str3, SecondaryResourceLoader.bxs(175045));
                    dictionary[SecondaryResourceLoader.bxs(192595)] =
                        EmbeddedResourceLoader.bxn(153312) != 0;
                    this.m_item_info_list.Add(dictionary);
                }
            }

            // In the ShowForPackage layout the banner height is kept for the margin calculation
            // after the loop.
            if (this.m_is_showing)
                num2 = this.package_res_sprite_dict[str2].rect.height;
            // The package row's first size is the sprite's pixel height truncated to int; its
            // second size is a stored value.
            intList1.Add((int) this.package_res_sprite_dict[str2].rect.height);
            intList2.Add(EmbeddedResourceLoader.bxn(153316));
            dictionary = new Dictionary<string, object>();
            dictionary[SecondaryResourceLoader.bxs(1837)] = stringList[index];
            dictionary[SecondaryResourceLoader.bxs(192595)] =
                EmbeddedResourceLoader.bxn(153320) != 0;
            this.m_item_info_list.Add(dictionary);
        }

        // Second gacha pass: the entries above the time limit, placed after all package rows.
        if (this.gacha_reward_array != null && show_package_id == null)
        {
            for (index = EmbeddedResourceLoader.bxn(153328);
                 index < this.gacha_reward_array.Length;
                 index += EmbeddedResourceLoader.bxn(153348))
                if (DefaultOptions.stj(this.gacha_reward_array[index][SecondaryResourceLoader.bxs(175099)]) >
                    EmbeddedResourceLoader.bxn(153332))
                {
                    intList1.Add(EmbeddedResourceLoader.bxn(153336));
                    intList2.Add(EmbeddedResourceLoader.bxn(153340));
                    dictionary = new Dictionary<string, object>();
                    dictionary[SecondaryResourceLoader.bxs(1837)] = this.gacha_reward_array[index][SecondaryResourceLoader.bxs(182953)] as string;
                    dictionary[SecondaryResourceLoader.bxs(183139)] = this.gacha_reward_array[index][SecondaryResourceLoader.bxs(183139)] as string;
                    dictionary[SecondaryResourceLoader.bxs(192595)] = EmbeddedResourceLoader.bxn(153344) != 0;
                    dictionary[SecondaryResourceLoader.bxs(192620)] = DefaultOptions.cle(this.gacha_reward_array[index][SecondaryResourceLoader.bxs(192631)]);
                    dictionary[SecondaryResourceLoader.bxs(192638)] = DefaultOptions.stj(this.gacha_reward_array[index][SecondaryResourceLoader.bxs(175099)]);
                    dictionary[SecondaryResourceLoader.bxs(192663)] = this.gacha_reward_array[index];
                    this.m_item_info_list.Add(dictionary);
                }
        }

        DefaultOptions.clf();
        // No rows: every pooled view is hidden first, so views from the previous build do not stay
        // on screen.
        if (this.m_item_info_list.Count == 0)
        {
            this.m_object_pool.ForEachItem(new ItemBinder(this.HideItem));
            // num1 is compared against a stored limit, so the message and widget state depend on
            // whether entries were looked at and then filtered out.
            if (num1 > EmbeddedResourceLoader.bxn(153352))
            {
                this.m_data_loading_ani.SetVisible(EmbeddedResourceLoader.bxn(153356) != 0);
                this.m_data_reload_ani.SetVisible(EmbeddedResourceLoader.bxn(153360) != 0);
                this.m_data_load_failed_txt.SetVisible(EmbeddedResourceLoader.bxn(153364) != 0);
                this.m_data_load_failed_txt.SetOffset(new Vector2(
                    EmbeddedResourceLoader.bxn(153368),
                    EmbeddedResourceLoader.bxn(153372)));
                this.m_data_load_failed_txt.SetStringCode(SecondaryResourceLoader.bxs(192683));
            }
            else
            {
                this.m_data_loading_ani.SetVisible(EmbeddedResourceLoader.bxn(153376) != 0);
                this.m_data_reload_ani.SetVisible(EmbeddedResourceLoader.bxn(153380) != 0);
                this.m_data_load_failed_txt.SetVisible(EmbeddedResourceLoader.bxn(153384) != 0);
                this.m_data_load_failed_txt.SetOffset(new Vector2(
                    EmbeddedResourceLoader.bxn(153388),
                    EmbeddedResourceLoader.bxn(153392)));
                this.m_data_load_failed_txt.SetStringCode(SecondaryResourceLoader.bxs(192728));
            }
        }
        else
        {
            // With rows present, the loading, reload and failed widgets take their stored states
            // for a filled list.
            this.m_data_loading_ani.SetVisible(EmbeddedResourceLoader.bxn(153396) != 0);
            this.m_data_reload_ani.SetVisible(EmbeddedResourceLoader.bxn(153400) != 0);
            this.m_data_load_failed_txt.SetVisible(EmbeddedResourceLoader.bxn(153404) != 0);
        }

        this.m_object_pool.__n23262ad17bb267f2cdb7101d();
        // ShowForPackage layout: the bottom margin is the panel height minus the banner height,
        // divided and reduced by stored amounts and floored by Mathf.Max. For example, a panel
        // 1280 high and a banner 800 high give 480 before the division.
        if (this.m_is_showing)
        {
            var max = Mathf.Max(
                EmbeddedResourceLoader.bxn(153408),
                (this.__n7eddc22b5fb2e3edcb7fbd4f().y - num2) / EmbeddedResourceLoader.ste(153412) -
                EmbeddedResourceLoader.bxn(153416));
            this.m_object_pool.margin_ = new Vector2(EmbeddedResourceLoader.bxn(153420), max);
            this.m_object_pool_bg.SetPosition(new Vector4(
                EmbeddedResourceLoader.bxn(153424),
                EmbeddedResourceLoader.bxn(153428),
                EmbeddedResourceLoader.bxn(153432),
                -max + EmbeddedResourceLoader.bxn(153436)));
            this.m_object_pool_bg.SetVisible(EmbeddedResourceLoader.bxn(153440) != 0);
            // The extra pool call runs only when the panel's height is larger than the banner
            // height plus a stored slack.
            if (!(this.__n7eddc22b5fb2e3edcb7fbd4f().y <= num2 + EmbeddedResourceLoader.bxn(153444)))
                this.m_object_pool.__n2943c8f670f74549e133ab0a();
        }
        else
        {
            // In the full list the bottom margin adds a stored extra for one language and a
            // different stored amount for all others.
            float num3 = EmbeddedResourceLoader.bxn(153448);
            if (LocaleSettings.ens() != null &&
                LocaleSettings.ens().__nbeead77994cf573341ec17b5() == SecondaryResourceLoader.bxs(20180))
                num3 = EmbeddedResourceLoader.bxn(153452);
            this.m_object_pool.margin_ = new Vector2(EmbeddedResourceLoader.bxn(153456),
                EmbeddedResourceLoader.bxn(153460) + num3);
            this.m_object_pool_bg.SetVisible(EmbeddedResourceLoader.bxn(153464) != 0);
        }

        this.m_object_pool.SetVariableHeight(EmbeddedResourceLoader.bxn(153468) != 0);
        // The pool gets the row count, bind_item_view as the per-row callback, and the two size
        // lists built above.
        this.m_object_pool.__neacf92248fb326c695e12781(this.m_item_info_list.Count,
            new ItemCallback(this.bind_item_view), intList1, intList2);
    }

    /// <summary>
    /// Values already of type Dictionary&lt;string, object&gt; pass through unchanged. Anything
    /// else is converted with Boo's RuntimeServices.Coerce, and the cast that follows throws if the
    /// result is not that type.
    /// </summary>
    private static Dictionary<string, object> to_dictionary(object value)
    {
        if (!(value is Dictionary<string, object>))
            value = RuntimeServices.Coerce(value, typeof(Dictionary<string, object>));
        return (Dictionary<string, object>) value;
    }

    /// <summary>
    /// Fills one pooled view for row index. A package row shows banner, price, buy, detail, timer,
    /// sale, progress and reward widgets from its layout; a gacha row shows page, reward, level and
    /// a lock countdown. Handlers created here capture a fresh ItemState.
    /// </summary>
    private void bind_item_view(int index, JObject item_view)
    {
        // One ItemState per bind. Every handler made below captures it, so a later claim response
        // updates exactly this view's texts, timer and buttons.
        var state = new ItemState();
        state.itemIndex = index;
        JObject package_root = item_view.FindChild(SecondaryResourceLoader.bxs(192767));
        JObject gacha_root = item_view.FindChild(SecondaryResourceLoader.bxs(192800));
        // The stored row-type flag is turned into 0 or 1 and compared with a stored value, which
        // decides the package branch or the gacha branch.
        bool is_package = (DefaultOptions.stl(this.m_item_info_list[state.itemIndex][SecondaryResourceLoader.bxs(192595)]) ? 1 : 0) ==
                          EmbeddedResourceLoader.bxn(153472);
        string package_id = this.m_item_info_list[state.itemIndex][SecondaryResourceLoader.bxs(1837)] as string;
        // Same suffix rule as update_item_list. Sub rows skip the timer and hide the banner.
        string suffix = package_id.Substring(package_id.Length - EmbeddedResourceLoader.bxn(153476));
        bool is_sub_item = suffix == SecondaryResourceLoader.bxs(175045) || suffix == SecondaryResourceLoader.bxs(175050);
        // Every row, gacha rows included, needs an entry in package_res_dict under its id;
        // otherwise the indexer throws KeyNotFoundException.
        state.pageData = to_dictionary(this.package_res_dict[package_id]);
        // Pooled views are reused for different rows, so the previous row's tap handler and
        // clickability are cleared before being set again.
        item_view.__n1e41fa5a397c649fafed65ef((ICallable) null);
        item_view.bounding_box_clickable_ = EmbeddedResourceLoader.bxn(153480) != 0;
        if (is_package)
        {
            // In the ShowForPackage layout the whole view becomes clickable over a stored box and
            // opens the lobby tab.
            if (this.m_is_showing)
            {
                item_view.bounding_box_clickable_ = EmbeddedResourceLoader.bxn(153484) != 0;
                item_view.bounding_box_origin_ = new Vector4(EmbeddedResourceLoader.bxn(153488),
                    EmbeddedResourceLoader.bxn(153492), EmbeddedResourceLoader.bxn(153496),
                    EmbeddedResourceLoader.bxn(153500));
                item_view.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.OpenLobbyTab));
            }

            var banner = (JSimpleSprite) package_root.FindChild(SecondaryResourceLoader.bxs(95360));
            var price_txt = (JDynamicText) package_root.FindChild(SecondaryResourceLoader.bxs(95367));
            var buy_txt = (JDynamicText) package_root.FindChild(SecondaryResourceLoader.bxs(95378));
            var timer = (JTimer) package_root.FindChild(SecondaryResourceLoader.bxs(95407));
            var buy_btn = (DFButton2) package_root.FindChild(SecondaryResourceLoader.bxs(95435));
            var detail_btn = (DFButton2) package_root.FindChild(SecondaryResourceLoader.bxs(192835));
            var progress_txt = (JDynamicText) package_root.FindChild(SecondaryResourceLoader.bxs(95418));
            var sale_txt = (JDynamicText) package_root.FindChild(SecondaryResourceLoader.bxs(16207));
            JObject reward_root = package_root.FindChild(SecondaryResourceLoader.bxs(192862));
            string res_key = this.get_right_language_text(state.pageData);
            // Looks up the sprite by localized name; this lookup relies on that image having been
            // loaded into package_res_sprite_dict.
            Sprite sprite = this.package_res_sprite_dict[res_key];
            // Every widget is hidden first, and each layout key found below shows only its own
            // widget again. A row without layout keeps them all hidden.
            price_txt.SetVisible(EmbeddedResourceLoader.bxn(153504) != 0);
            buy_txt.SetVisible(EmbeddedResourceLoader.bxn(153508) != 0);
            timer.SetVisible(EmbeddedResourceLoader.bxn(153512) != 0);
            buy_btn.SetVisible(EmbeddedResourceLoader.bxn(153516) != 0);
            detail_btn.SetVisible(EmbeddedResourceLoader.bxn(153520) != 0);
            progress_txt.SetVisible(EmbeddedResourceLoader.bxn(153524) != 0);
            sale_txt.SetVisible(EmbeddedResourceLoader.bxn(153528) != 0);
            reward_root.SetVisible(EmbeddedResourceLoader.bxn(153532) != 0);
            if (state.pageData.ContainsKey(SecondaryResourceLoader.bxs(99771)))
            {
                // Layouts are keyed by language code plus a suffix, with a default key as
                // fallback. If neither exists, layout stays null and nothing is placed.
                var layout_map = state.pageData[SecondaryResourceLoader.bxs(99771)] as Dictionary<string, object>;
                Dictionary<string, object> layout = null;
                string lang = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
                if (layout_map.ContainsKey(RuntimeServices.op_Addition(lang, SecondaryResourceLoader.bxs(99883))))
                    layout = layout_map[RuntimeServices.op_Addition(lang, SecondaryResourceLoader.bxs(99883))] as Dictionary<string, object>;
                else if (layout_map.ContainsKey(SecondaryResourceLoader.bxs(99896)))
                    layout = layout_map[SecondaryResourceLoader.bxs(99896)] as Dictionary<string, object>;
                if (layout != null)
                {
                    Vector4 rect = default(Vector4);
                    Color color = default(Color);
                    Vector4 text_rect;
                    if (layout.ContainsKey(SecondaryResourceLoader.bxs(95456)))
                    {
                        // The buy-button rectangle. By default the price is anchored at the
                        // button's centre, for example x 100 and width 200 give 100 plus 200 over
                        // a stored divisor.
                        rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(95456)]), sprite);
                        var price_pos = new Vector4(EmbeddedResourceLoader.bxn(153536), EmbeddedResourceLoader.bxn(153540),
                            rect.x + rect.z / EmbeddedResourceLoader.ste(153544),
                            rect.y + rect.w / EmbeddedResourceLoader.ste(153548));
                        if (layout.ContainsKey(SecondaryResourceLoader.bxs(95367)))
                        {
                            text_rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(95367)]), sprite);
                            // The layout's z value is used as the font size. A value at or below a
                            // stored floor falls back to a stored default size.
                            price_txt.SetFontSize((int) (text_rect.z <= EmbeddedResourceLoader.bxn(153552) ? EmbeddedResourceLoader.bxn(153556) : text_rect.z));
                            price_pos = new Vector4(EmbeddedResourceLoader.bxn(153560), EmbeddedResourceLoader.bxn(153564), text_rect.x, text_rect.y);
                        }
                        else
                            price_txt.SetFontSize(EmbeddedResourceLoader.bxn(153568));

                        // Scale-to-fit is capped at the font size just set, so long prices can
                        // only shrink.
                        price_txt.scale_to_fit_ = EmbeddedResourceLoader.bxn(153572) != 0;
                        price_txt.scale_max_size_ = price_txt.GetFontSize();
                        price_txt.__n9ddee67f21f22b7d7795f6f6((float) EmbeddedResourceLoader.bxn(153576));
                        price_txt.SetSize(new Vector4(EmbeddedResourceLoader.bxn(153580), EmbeddedResourceLoader.bxn(153584),
                            rect.z - EmbeddedResourceLoader.bxn(153588), EmbeddedResourceLoader.bxn(153592)));
                        price_txt.SetText(this.get_package_price(state.pageData));
                        // The price is shifted by a fraction of its font size so the text sits
                        // relative to the anchor point.
                        price_txt.SetPosition(price_pos - new Vector4(EmbeddedResourceLoader.bxn(153596), EmbeddedResourceLoader.bxn(153600),
                            EmbeddedResourceLoader.bxn(153604), price_txt.GetFontSize() * EmbeddedResourceLoader.ste(153608)));
                        price_txt.SetVisible(EmbeddedResourceLoader.bxn(153612) != 0);
                        if (layout.ContainsKey(SecondaryResourceLoader.bxs(95378)))
                        {
                            text_rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(95378)]), sprite);
                            buy_txt.SetFontSize((int) (text_rect.z <= EmbeddedResourceLoader.bxn(153616) ? EmbeddedResourceLoader.bxn(153620) : text_rect.z));
                            buy_txt.scale_to_fit_ = EmbeddedResourceLoader.bxn(153624) != 0;
                            buy_txt.scale_max_size_ = buy_txt.GetFontSize();
                            buy_txt.SetSize(new Vector4(EmbeddedResourceLoader.bxn(153628), EmbeddedResourceLoader.bxn(153632),
                                rect.z - EmbeddedResourceLoader.bxn(153636), EmbeddedResourceLoader.bxn(153640)));
                            buy_txt.SetText(this.get_package_buy_text(state.pageData));
                            buy_txt.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153644), EmbeddedResourceLoader.bxn(153648),
                                text_rect.x, text_rect.y - buy_txt.GetFontSize() * EmbeddedResourceLoader.ste(153652)));
                            buy_txt.SetAlpha(EmbeddedResourceLoader.ste(153656));
                            buy_txt.SetVisible(EmbeddedResourceLoader.bxn(153660) != 0);
                        }
                        else
                            buy_txt.SetVisible(EmbeddedResourceLoader.bxn(153664) != 0);

                        // The buy button covers the layout rectangle exactly.
                        buy_btn.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153668), EmbeddedResourceLoader.bxn(153672), rect.x, rect.y));
                        buy_btn.SetSize(new Vector4(EmbeddedResourceLoader.bxn(153676), EmbeddedResourceLoader.bxn(153680), rect.z, rect.w));
                        buy_btn.SetHighlightAlpha(EmbeddedResourceLoader.ste(153684));
                        // In the ShowForPackage layout the buy button gets no handler. In the full
                        // list a tap opens the confirm overlay, which then calls buy_package.
                        if (this.m_is_showing)
                        {
                            buy_btn.SetVisible(EmbeddedResourceLoader.bxn(153688) != 0);
                            buy_btn.__n1e41fa5a397c649fafed65ef((ICallable) null);
                        }
                        else
                        {
                            buy_btn.SetVisible(EmbeddedResourceLoader.bxn(153692) != 0);
                            buy_btn.__n1e41fa5a397c649fafed65ef(new VoidCallback(new ConfirmOverlayHandler(state, this).ShowConfirmOverlay));
                        }
                    }
                    else
                    {
                        buy_btn.SetVisible(EmbeddedResourceLoader.bxn(153696) != 0);
                        price_txt.SetVisible(EmbeddedResourceLoader.bxn(153700) != 0);
                        buy_txt.SetVisible(EmbeddedResourceLoader.bxn(153704) != 0);
                    }

                    // The detail button reopens the reward tier through ReopenTierHandler, but
                    // only in the full list.
                    if (layout.ContainsKey(SecondaryResourceLoader.bxs(192873)))
                    {
                        rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(192873)]), sprite);
                        detail_btn.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153708), EmbeddedResourceLoader.bxn(153712), rect.x, rect.y));
                        detail_btn.SetSize(new Vector4(EmbeddedResourceLoader.bxn(153716), EmbeddedResourceLoader.bxn(153720), rect.z, rect.w));
                        detail_btn.SetHighlightAlpha(EmbeddedResourceLoader.ste(153724));
                        if (this.m_is_showing)
                            detail_btn.SetVisible(EmbeddedResourceLoader.bxn(153728) != 0);
                        else
                        {
                            detail_btn.SetVisible(EmbeddedResourceLoader.bxn(153732) != 0);
                            detail_btn.__n1e41fa5a397c649fafed65ef(new VoidCallback(new ReopenTierHandler(state, this).ReopenTier));
                        }
                    }

                    // Every package row's id came from the limit dictionary's keys, sub ids
                    // included, so this indexer finds an entry; the value may still be null.
                    var limit = this.package_limit_dict[package_id] as Dictionary<string, object>;
                    // Countdown mode needs a timer layout, and limit data with both a start time
                    // and a duration. The end time is start plus duration seconds, for example
                    // 10:00 plus 3600 gives 11:00.
                    if (layout.ContainsKey(SecondaryResourceLoader.bxs(175055)) &&
                        !RuntimeServices.EqualityOperator((object) limit, (object) null) &&
                        limit.ContainsKey(SecondaryResourceLoader.bxs(95463)) &&
                        limit.ContainsKey(SecondaryResourceLoader.bxs(175055)) && !is_sub_item)
                    {
                        DateTime start_time = Convert.ToDateTime(limit[SecondaryResourceLoader.bxs(95463)] as string);
                        float duration = DefaultOptions.stj(limit[SecondaryResourceLoader.bxs(175055)]);
                        DateTime end_time = start_time.AddSeconds(duration);
                        rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(175055)]), sprite);
                        color = this.get_package_res_color(to_dictionary(layout[SecondaryResourceLoader.bxs(175055)]));
                        timer.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153736), EmbeddedResourceLoader.bxn(153740),
                            rect.x, rect.y - timer.GetFontSize() * EmbeddedResourceLoader.ste(153744)));
                        timer.SetVisible(EmbeddedResourceLoader.bxn(153748) != 0);
                        timer.SetEndTime(end_time);
                        timer.SetBaseColor(color);
                        timer.SetAlpha(color.a);
                    }
                    else if (layout.ContainsKey(SecondaryResourceLoader.bxs(95463)) &&
                             state.pageData.ContainsKey(SecondaryResourceLoader.bxs(99845)) &&
                             state.pageData.ContainsKey(SecondaryResourceLoader.bxs(99866)) && !is_sub_item)
                    {
                        try
                        {
                            DateTime start_time = Convert.ToDateTime(state.pageData[SecondaryResourceLoader.bxs(99845)] as string);
                            DateTime end_time = Convert.ToDateTime(state.pageData[SecondaryResourceLoader.bxs(99866)] as string);
                            rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(95463)]), sprite);
                            color = this.get_package_res_color(to_dictionary(layout[SecondaryResourceLoader.bxs(95463)]));
                            timer.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153752), EmbeddedResourceLoader.bxn(153756),
                                rect.x, rect.y - timer.GetFontSize() * EmbeddedResourceLoader.ste(153760)));
                            timer.SetVisible(EmbeddedResourceLoader.bxn(153764) != 0);
                            timer.Reset();
                            // The text is the start time, a separator and the end time, both
                            // formatted with the same format string.
                            timer.SetText(RuntimeServices.op_Addition(
                                RuntimeServices.op_Addition(start_time.ToString(SecondaryResourceLoader.bxs(99917)), SecondaryResourceLoader.bxs(99938)),
                                end_time.ToString(SecondaryResourceLoader.bxs(99917))));
                            timer.SetBaseColor(color);
                            timer.SetAlpha(color.a);
                        }
                        catch (Exception ex)
                        {
                            Debug.LogError((object) ex);
                        }
                    }

                    // The sale text shrinks to fit the rectangle's width less a stored inset, and
                    // is capped at a stored size.
                    if (layout.ContainsKey(SecondaryResourceLoader.bxs(16207)))
                    {
                        rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(16207)]), sprite);
                        sale_txt.scale_to_fit_ = EmbeddedResourceLoader.bxn(153768) != 0;
                        sale_txt.SetSize(new Vector4(EmbeddedResourceLoader.bxn(153772), EmbeddedResourceLoader.bxn(153776),
                            rect.z - EmbeddedResourceLoader.bxn(153780), rect.w));
                        sale_txt.scale_max_size_ = EmbeddedResourceLoader.bxn(153784);
                        sale_txt.__n9ddee67f21f22b7d7795f6f6((float) EmbeddedResourceLoader.bxn(153788));
                        sale_txt.SetText(this.get_sale_text(state.pageData));
                        sale_txt.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153792), EmbeddedResourceLoader.bxn(153796), rect.x, rect.y) -
                                             new Vector4(EmbeddedResourceLoader.bxn(153800), EmbeddedResourceLoader.bxn(153804),
                                                 EmbeddedResourceLoader.bxn(153808), sale_txt.GetFontSize() * EmbeddedResourceLoader.ste(153812)));
                        sale_txt.SetVisible(EmbeddedResourceLoader.bxn(153816) != 0);
                    }

                    // The progress text is get_package_progress's integer followed by a suffix
                    // string, in the layout's color and alpha.
                    if (layout.ContainsKey(SecondaryResourceLoader.bxs(95418)))
                    {
                        rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(95418)]), sprite);
                        color = this.get_package_res_color(to_dictionary(layout[SecondaryResourceLoader.bxs(95418)]));
                        progress_txt.scale_to_fit_ = EmbeddedResourceLoader.bxn(153820) != 0;
                        progress_txt.SetFontSize((int) (rect.z <= EmbeddedResourceLoader.bxn(153824) ? EmbeddedResourceLoader.bxn(153828) : rect.z));
                        progress_txt.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153832), EmbeddedResourceLoader.bxn(153836), rect.x, rect.y) -
                                                 new Vector4(EmbeddedResourceLoader.bxn(153840), EmbeddedResourceLoader.bxn(153844),
                                                     EmbeddedResourceLoader.bxn(153848), progress_txt.GetFontSize() * EmbeddedResourceLoader.ste(153852)));
                        progress_txt.__n9ddee67f21f22b7d7795f6f6((float) EmbeddedResourceLoader.bxn(153856));
                        progress_txt.SetText(RuntimeServices.op_Addition((object) this.get_package_progress(state.pageData), SecondaryResourceLoader.bxs(2519)));
                        progress_txt.SetBaseColor(color);
                        progress_txt.SetAlpha(color.a);
                        progress_txt.SetVisible(EmbeddedResourceLoader.bxn(153860) != 0);
                    }

                    // The reward strip is positioned at the layout point, with up to a stored
                    // number of reward slots and separators found by name prefix plus index.
                    if (layout.ContainsKey(SecondaryResourceLoader.bxs(192862)))
                    {
                        rect = this.get_package_res_property(to_dictionary(layout[SecondaryResourceLoader.bxs(192862)]), sprite);
                        reward_root.SetVisible(EmbeddedResourceLoader.bxn(153864) != 0);
                        reward_root.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153868), EmbeddedResourceLoader.bxn(153872), rect.x, rect.y));
                        var reward_items = new DFRewardItem[EmbeddedResourceLoader.bxn(153876)];
                        var separators = new JSprite[EmbeddedResourceLoader.bxn(153880)];
                        int pos;
                        // All slots and separators are hidden first. The reward list must not have
                        // more entries than there are slots, nor need more separators than exist,
                        // or the array index throws.
                        for (pos = EmbeddedResourceLoader.bxn(153884); pos < reward_items.Length; pos += EmbeddedResourceLoader.bxn(153892))
                        {
                            reward_items[pos] = (DFRewardItem) reward_root.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(9237), (object) pos));
                            reward_items[pos].SetVisible(EmbeddedResourceLoader.bxn(153888) != 0);
                        }

                        for (pos = EmbeddedResourceLoader.bxn(153896); pos < separators.Length; pos += EmbeddedResourceLoader.bxn(153904))
                        {
                            separators[pos] = (JSprite) reward_root.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(192888), (object) pos));
                            separators[pos].SetVisible(EmbeddedResourceLoader.bxn(153900) != 0);
                        }

                        var rewards = this.get_package_res_reward_list(state.pageData);
                        if (rewards != null && rewards.Length > EmbeddedResourceLoader.bxn(153908))
                        {
                            // Centres the strip: the total width is the reward count times the
                            // item width plus spacing for the gaps, and the first item starts left
                            // of zero by the total minus one item width, over a stored divisor.
                            float item_width = EmbeddedResourceLoader.bxn(153912);
                            float spacing = EmbeddedResourceLoader.bxn(153916);
                            float total_width = item_width * rewards.Length + spacing * (rewards.Length - EmbeddedResourceLoader.bxn(153920));
                            float offset_x = -(total_width - item_width) / EmbeddedResourceLoader.ste(153924);
                            for (pos = EmbeddedResourceLoader.bxn(153928); pos < rewards.Length; pos += EmbeddedResourceLoader.bxn(153992))
                            {
                                reward_items[pos].SetVisible(EmbeddedResourceLoader.bxn(153932) != 0);
                                reward_items[pos].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153936), EmbeddedResourceLoader.bxn(153940),
                                    offset_x, EmbeddedResourceLoader.bxn(153944)));
                                reward_items[pos].SetReward(rewards[pos]);
                                reward_items[pos].SetSizeScale(EmbeddedResourceLoader.ste(153948));
                                if (pos < rewards.Length - EmbeddedResourceLoader.bxn(153952))
                                {
                                    separators[pos].SetVisible(EmbeddedResourceLoader.bxn(153956) != 0);
                                    separators[pos].SetScale(new Vector3(EmbeddedResourceLoader.bxn(153960), EmbeddedResourceLoader.bxn(153964),
                                        EmbeddedResourceLoader.bxn(153968)));
                                    // offset_x moves forward twice per gap: once to place the
                                    // separator between two items, and again to reach the next
                                    // item's position.
                                    offset_x += (item_width + spacing) / EmbeddedResourceLoader.ste(153972);
                                    separators[pos].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(153976), EmbeddedResourceLoader.bxn(153980),
                                        offset_x, EmbeddedResourceLoader.bxn(153984)));
                                    offset_x += (item_width + spacing) / EmbeddedResourceLoader.ste(153988);
                                }
                            }
                        }
                    }
                }
            }

            // Sub rows hide the banner. Other rows show the sprite, centred horizontally by half
            // of any panel width left over; for example, panel 720 and sprite 640 leave 80 to
            // split by a stored divisor.
            if (is_sub_item)
                banner.SetVisible(EmbeddedResourceLoader.bxn(153996) != 0);
            else
            {
                banner.SetVisible(EmbeddedResourceLoader.bxn(154000) != 0);
                banner.GetSpriteRenderer().sprite = sprite;
                banner.SetOffset(new Vector2(
                    (this.__n7eddc22b5fb2e3edcb7fbd4f().x - sprite.rect.width) / EmbeddedResourceLoader.ste(154004),
                    EmbeddedResourceLoader.bxn(154008)));
            }

            // The two roots are shown or hidden by stored flags so only the branch's own widgets
            // are visible on a reused view.
            package_root.SetVisible(EmbeddedResourceLoader.bxn(154012) != 0);
            gacha_root.SetVisible(EmbeddedResourceLoader.bxn(154016) != 0);
        }
        else
        {
            // Gacha branch: the page index and remaining time come from the row built by
            // update_item_list, and the name comes from the sale text.
            state.pageIndex = DefaultOptions.cle(this.m_item_info_list[state.itemIndex][SecondaryResourceLoader.bxs(192620)]);
            state.remainingTime = DefaultOptions.stj(this.m_item_info_list[state.itemIndex][SecondaryResourceLoader.bxs(192638)]);
            state.itemName = this.get_sale_text(state.pageData);
            var detail_btn = (DFButton2) gacha_root.FindChild(SecondaryResourceLoader.bxs(192835));
            // The detail button shows the reward tier for this row's current page and time through
            // ItemActionHandler.
            detail_btn.__n1e41fa5a397c649fafed65ef(new VoidCallback(new ItemActionHandler(state, this).RunItemAction));
            state.maxIndex = EmbeddedResourceLoader.bxn(154020);
            state.groupData = null;
            state.rewardData = null;
            if (state.pageData.ContainsKey(SecondaryResourceLoader.bxs(17266)))
                state.groupData = state.pageData[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>;
            // The maximum page and the reward for the current page come from the nested group. A
            // page index at or past the end of the reward array falls back to the entry a stored
            // distance from the end.
            if (state.groupData != null)
            {
                if (state.groupData.ContainsKey(SecondaryResourceLoader.bxs(192899)))
                    state.maxIndex = DefaultOptions.cle(state.groupData[SecondaryResourceLoader.bxs(192899)]);
                if (state.groupData.ContainsKey(SecondaryResourceLoader.bxs(17266)))
                {
                    var rewards = state.groupData[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>[];
                    if (rewards != null)
                    {
                        if (state.pageIndex < rewards.Length)
                            state.rewardData = rewards[state.pageIndex];
                        else
                            state.rewardData = rewards[rewards.Length - EmbeddedResourceLoader.bxn(154024)];
                    }
                }
            }

            state.indexText = (JDynamicText) gacha_root.FindChild(SecondaryResourceLoader.bxs(112508));
            // Index text arguments are the name, the page index, and the maximum page or a
            // placeholder when the maximum is at or below a stored limit.
            var index_args = new string[EmbeddedResourceLoader.bxn(154028)];
            index_args[EmbeddedResourceLoader.bxn(154032)] = state.itemName;
            index_args[EmbeddedResourceLoader.bxn(154036)] = state.pageIndex.ToString();
            index_args[EmbeddedResourceLoader.bxn(154040)] = state.maxIndex <= EmbeddedResourceLoader.bxn(154044)
                ? SecondaryResourceLoader.bxs(95490)
                : state.maxIndex.ToString();
            state.indexText.SetStringCode(SecondaryResourceLoader.bxs(192908), index_args);
            state.rewardItem = (DFRewardItem) gacha_root.FindChild(SecondaryResourceLoader.bxs(112606));
            if (state.rewardData != null)
            {
                state.rewardItem.SetVisible(EmbeddedResourceLoader.bxn(154048) != 0);
                state.rewardItem.size_scale_ = EmbeddedResourceLoader.ste(154052);
                state.rewardItem.SetReward(state.rewardData);
            }
            else
                state.rewardItem.SetVisible(EmbeddedResourceLoader.bxn(154056) != 0);

            state.levelText = (JDynamicText) gacha_root.FindChild(SecondaryResourceLoader.bxs(192975));
            state.levelText.SetFontSize(EmbeddedResourceLoader.bxn(154060));
            var level_args = new string[EmbeddedResourceLoader.bxn(154064)];
            // The level text shows the page index plus a stored offset.
            level_args[EmbeddedResourceLoader.bxn(154068)] = (state.pageIndex + EmbeddedResourceLoader.bxn(154072)).ToString();
            state.levelText.SetStringCode(SecondaryResourceLoader.bxs(192990), level_args);
            state.actionButton = (DFButton2) gacha_root.FindChild(SecondaryResourceLoader.bxs(193041));
            state.lockedRoot = gacha_root.FindChild(SecondaryResourceLoader.bxs(193066));
            state.countdownTimer = (JTimer) gacha_root.FindByPath(SecondaryResourceLoader.bxs(193083));
            // When time remains, the lock is shown and the countdown ends at now plus the
            // remaining seconds plus a stored padding; CountdownHandler unlocks the row when it
            // finishes.
            if (!(state.remainingTime <= EmbeddedResourceLoader.bxn(154076)))
            {
                state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154080) != 0);
                state.lockedRoot.SetVisible(EmbeddedResourceLoader.bxn(154084) != 0);
                state.countdownTimer.SetEndTime(DateTime.Now.AddSeconds(state.remainingTime + EmbeddedResourceLoader.bxn(154088)));
                state.countdownTimer.__n1d88e9361d2516fcec3294ae(new TimerCallback2(new CountdownHandler(state).OnCountdownEnded));
            }
            else
            {
                state.lockedRoot.SetVisible(EmbeddedResourceLoader.bxn(154092) != 0);
                state.countdownTimer.__n1d88e9361d2516fcec3294ae((ICallable) null);
                // With no time left the lock is hidden and the callback cleared. On the last page
                // the action button takes a stored visibility and the level text is replaced with
                // a stored code.
                if (state.pageIndex == state.maxIndex)
                {
                    state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154096) != 0);
                    state.levelText.SetStringCode(SecondaryResourceLoader.bxs(193112));
                }
                else
                    state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154100) != 0);
            }

            // The action button sends the claim request. Its response goes to
            // ClaimResponseHandler, which shares this ItemState.
            state.actionButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(new ErrorRetryHandler(state, this).RetryAfterError));
            package_root.SetVisible(EmbeddedResourceLoader.bxn(154104) != 0);
            gacha_root.SetVisible(EmbeddedResourceLoader.bxn(154108) != 0);
        }
    }

    /// <summary>
    /// Shows the reward tier for a package or gacha entry. It returns silently if convert is null
    /// or has no nested group dictionary. A non-null reward becomes tierData, and TierOpenHandler
    /// or TierRefreshHandler then passes it to ShowPanel.
    /// </summary>
    private void show_reward_tier(
        Dictionary<string, object> convert,
        int index,
        float left_time,
        string desc,
        Dictionary<string, object> reward)
    {
        var tier = new TierState();
        tier.tierData = reward;
        if (RuntimeServices.EqualityOperator((object) convert, (object) null))
            return;

        Dictionary<string, object> dictionary = null;
        if (convert.ContainsKey(SecondaryResourceLoader.bxs(17266)))
            dictionary = convert[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>;
        if (RuntimeServices.EqualityOperator((object) dictionary, (object) null))
            return;

        // A group without the tier-count key gets a plain reward popup built from the group
        // instead of the tier panel.
        if (!dictionary.ContainsKey(SecondaryResourceLoader.bxs(192899)))
            DFOverlay.GetInstance().__ne265f8cf3e730f27951a3696(desc, StringTable2.rkj(dictionary), (ICallable) null);
        else
        {
            // rewardClaimed is shared through one TierState by TierOpenHandler and
            // TierRefreshHandler. Whichever of them sets it first decides what the other sees.
            tier.rewardClaimed = EmbeddedResourceLoader.bxn(154112) != 0;
            this.m_object_pool.ClearEffects();
            // The pool shakes for a stored duration, then OpenTier runs.
            this.m_object_pool.AddEffectWithDurationAndCallback(
                new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(154116), EmbeddedResourceLoader.bxn(154120),
                    EmbeddedResourceLoader.bxn(154124), EmbeddedResourceLoader.bxn(154128)), EmbeddedResourceLoader.ste(154132)),
                EmbeddedResourceLoader.bxn(154136), EmbeddedResourceLoader.bxn(154140) != 0,
                new VoidCallback(new TierOpenHandler(tier, this).OpenTier));
            tier.tierPanel = this.m_lobby_menu.GetRewardTierPanel();
            tier.tierPanel.ShowDetail(convert, index, left_time, desc);
            // The lobby receives a refresh callback and an assets-loaded callback for the tier
            // panel opened just above.
            this.m_lobby_menu.PushCallback(
                new VoidCallback(new TierRefreshHandler(tier, this).RefreshTier),
                new AssetsLoadedCallable(new TierCloseHandler(tier).OnTierClosed));
        }
    }

    /// <summary>
    /// Starts a purchase for one package's resource entry. It needs an id, plus either a product id
    /// or a count that reaches a stored limit. Otherwise an error message is shown and nothing is
    /// sent.
    /// </summary>
    private void buy_package(Dictionary<string, object> package_res)
    {
        string UUID = null;
        string product_id = null;
        var purchase = new PurchaseState();
        purchase.purchaseData = package_res;
        var num = EmbeddedResourceLoader.bxn(154144);

        if (purchase.purchaseData.ContainsKey(SecondaryResourceLoader.bxs(182953)))
            UUID = purchase.purchaseData[SecondaryResourceLoader.bxs(182953)] as string;
        if (purchase.purchaseData.ContainsKey(SecondaryResourceLoader.bxs(96990)))
            product_id = purchase.purchaseData[SecondaryResourceLoader.bxs(96990)] as string;
        if (purchase.purchaseData.ContainsKey(SecondaryResourceLoader.bxs(193159)))
            num = DefaultOptions.clf(purchase.purchaseData[SecondaryResourceLoader.bxs(193159)], EmbeddedResourceLoader.bxn(154148));
        // && binds tighter than ||, so this reads: no id, or (no product id and the count below
        // the limit). An entry with an id, no product id and a large enough count still goes
        // ahead.
        if (UUID == null || product_id == null && num < EmbeddedResourceLoader.bxn(154152))
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(111944),
                new string[EmbeddedResourceLoader.bxn(154156)], null);
            return;
        }

        // The loading overlay goes up before the request; PurchaseResponseHandler and the handlers
        // it starts hide it on their paths.
        DFOverlay.GetInstance().ShowLoading();
        ProgressTracker.jpv().__n01ba4719c80b6fe911b091a7(UUID, product_id,
            new ErrorCallback(new PurchaseResponseHandler(purchase, this).OnPurchaseResponse));
    }

    /// <summary>
    /// Wraps RetryGenerator, which may wait for the VIP panel to close before showing the panel
    /// again.
    /// </summary>
    private IEnumerator wait_and_refresh(int attempt, int max_attempts, Dictionary<string, object> response)
    {
        return new RetryGenerator(attempt, max_attempts, response, this).GetEnumerator();
    }

    /// <summary>
    /// Passes attempt first and max_attempts second. ClaimEnumerator stores them in that order as
    /// maxAttemptsArg and attemptsArg.
    /// </summary>
    private IEnumerator wait_and_show_tier(
        int attempt,
        int max_attempts,
        Dictionary<string, object> purchase_data,
        int level,
        float left_time,
        string desc,
        Dictionary<string, object> response)
    {
        return new ClaimGenerator(attempt, max_attempts, purchase_data, level, left_time, desc, response, this)
            .GetEnumerator();
    }

    /// <summary>
    /// Reads a rectangle from layout keys, with stored defaults; a fifth key, when present,
    /// overrides z. The result is moved into banner space: y is lowered by the sprite height, and x
    /// is shifted by the same centring offset the banner uses.
    /// </summary>
    private Vector4 get_package_res_property(
        Dictionary<string, object> package_res,
        Sprite sprite)
    {
        var vector4 = new Vector4(EmbeddedResourceLoader.bxn(154160), EmbeddedResourceLoader.bxn(154164),
            EmbeddedResourceLoader.bxn(154168), EmbeddedResourceLoader.bxn(154172));
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(95472)))
            vector4.x = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(95472)]);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(95475)))
            vector4.y = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(95475)]);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(3374)))
            vector4.z = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(3374)]);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(95478)))
            vector4.w = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(95478)]);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(95481)))
            vector4.z = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(95481)]);

        // For example, a layout y of 40 with a 300-pixel-high sprite gives -260.
        vector4.y = vector4.y - sprite.rect.height;
        vector4.x = vector4.x +
                    (this.__n7eddc22b5fb2e3edcb7fbd4f().x - sprite.rect.width) /
                    EmbeddedResourceLoader.ste(154176);
        return vector4;
    }

    /// <summary>
    /// The color channels are stored values divided by a stored constant, so a stored 128 becomes
    /// 128 over that constant. Alpha is taken as stored.
    /// </summary>
    private Color get_package_res_color(Dictionary<string, object> package_res)
    {
        var color = new Color(
            EmbeddedResourceLoader.bxn(154180),
            EmbeddedResourceLoader.bxn(154184), EmbeddedResourceLoader.bxn(154188));
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(3392)))
            color.r = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(3392)]) /
                      EmbeddedResourceLoader.ste(154192);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(3389)))
            color.g = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(3389)]) /
                      EmbeddedResourceLoader.ste(154196);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(193178)))
            color.b = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(193178)]) /
                      EmbeddedResourceLoader.ste(154200);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(3380)))
            color.a = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(3380)]);
        return color;
    }

    /// <summary>
    /// Returns null when the entry is null, has no nested rewards dictionary, or that value is not
    /// a dictionary; otherwise the result of StringTable2.rkj.
    /// </summary>
    private Dictionary<string, object>[] get_package_res_reward_list(
        Dictionary<string, object> package_res)
    {
        if (!RuntimeServices.EqualityOperator((object) package_res, (object) null) &&
            package_res.ContainsKey(SecondaryResourceLoader.bxs(17266)))
        {
            var instance = package_res[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>;
            return !RuntimeServices.EqualityOperator((object) instance, (object) null)
                ? StringTable2.rkj(instance)
                : null;
        }

        return null;
    }

    /// <summary>
    /// Picks the resource name for the current language, then a fallback key. It returns null when
    /// the map or both keys are missing, and callers skip or bail out on null.
    /// </summary>
    private string get_right_language_text(Dictionary<string, object> package_res)
    {
        string res = null;
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(99771)))
        {
            var dictionary = to_dictionary(package_res[SecondaryResourceLoader.bxs(99771)]);
            if (dictionary != null)
            {
                var getCurrentLang = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
                if (dictionary.ContainsKey(getCurrentLang))
                    res = dictionary[getCurrentLang] as string;
                else if (dictionary.ContainsKey(SecondaryResourceLoader.bxs(1291)))
                    res = dictionary[SecondaryResourceLoader.bxs(1291)] as string;
            }
        }

        return res;
    }

    /// <summary>
    /// Same language lookup under a different key. If nothing is found, it falls back to a
    /// localized default string, so it never returns null from the lookup path.
    /// </summary>
    private string get_sale_text(Dictionary<string, object> package_res)
    {
        string language_string = null;
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(193181)))
        {
            var dictionary = package_res[SecondaryResourceLoader.bxs(193181)] as Dictionary<string, object>;
            var getCurrentLang = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
            if (dictionary != null)
            {
                if (dictionary.ContainsKey(getCurrentLang))
                    language_string = dictionary[getCurrentLang] as string;
                else if (dictionary.ContainsKey(SecondaryResourceLoader.bxs(1291)))
                    language_string = dictionary[SecondaryResourceLoader.bxs(1291)] as string;
            }
        }

        if (language_string == null)
            language_string = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(193192));
        return language_string;
    }

    /// <summary>
    /// A product id is turned into text by ProgressTracker. Without one, a count above a stored
    /// limit is formatted into a localized template, and otherwise the result is an empty string. A
    /// null result becomes the placeholder.
    /// </summary>
    private string get_package_price(Dictionary<string, object> package_res)
    {
        string result = null;
        string str = null;
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(96990)))
            str = package_res[SecondaryResourceLoader.bxs(96990)] as string;
        if (!string.IsNullOrEmpty(str))
        {
            result = ProgressTracker.jpv().__n9652595f37edd08c51dfa265(str);
        }
        else if (package_res.ContainsKey(SecondaryResourceLoader.bxs(193159)))
        {
            var num = DefaultOptions.clf(
                package_res[SecondaryResourceLoader.bxs(193159)], EmbeddedResourceLoader.bxn(154204));
            if (num > EmbeddedResourceLoader.bxn(154208))
                result = string.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(
                    SecondaryResourceLoader.bxs(193247)), num);
            else
                result = string.Empty;
        }

        return result != null ? result : SecondaryResourceLoader.bxs(95490);
    }

    /// <summary>
    /// Builds the buy label. A small stored value combined with a positive count gives the count
    /// template; otherwise the number inside the price text is divided by a ratio and substituted
    /// back.
    /// </summary>
    private string get_package_buy_text(Dictionary<string, object> package_res)
    {
        float outValue = EmbeddedResourceLoader.bxn(154212);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(99810)))
            outValue = DefaultOptions.cle(package_res[SecondaryResourceLoader.bxs(99810)], (float) EmbeddedResourceLoader.bxn(154216));
        // The count template is used only when the value is below the stored limit, the count key
        // exists and the count is above a stored limit; otherwise the method falls through.
        if (!(outValue >= EmbeddedResourceLoader.bxn(154220)) &&
            package_res.ContainsKey(SecondaryResourceLoader.bxs(193282)))
        {
            var num2 = DefaultOptions.clf(package_res[SecondaryResourceLoader.bxs(193282)],
                EmbeddedResourceLoader.bxn(154224));
            if (num2 > EmbeddedResourceLoader.bxn(154228))
                return string.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(
                    SecondaryResourceLoader.bxs(193247)), num2);
        }

        var outValue1 = EmbeddedResourceLoader.bxn(154232);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(193317)))
            outValue1 = DefaultOptions.cle(package_res[SecondaryResourceLoader.bxs(193317)]);

        float money = ProgressTracker.jpv().__n4bf5122f344554c53bde2ebb(outValue1);
        // The ratio is the ProgressTracker amount for the id divided by the stored value read
        // above.
        var num3 = money / outValue;

        var package_price = this.get_package_price(package_res);

        // If the price text contains any of five marker strings, one string is removed and another
        // is replaced by it before the number is matched.
        if (package_price.IndexOf(SecondaryResourceLoader.bxs(95497)) >= EmbeddedResourceLoader.bxn(154236) ||
            package_price.IndexOf(SecondaryResourceLoader.bxs(95500)) >= EmbeddedResourceLoader.bxn(154240) ||
            package_price.IndexOf(SecondaryResourceLoader.bxs(95507)) >= EmbeddedResourceLoader.bxn(154244) ||
            package_price.IndexOf(SecondaryResourceLoader.bxs(95510)) >= EmbeddedResourceLoader.bxn(154248) ||
            package_price.IndexOf(SecondaryResourceLoader.bxs(95513)) >= EmbeddedResourceLoader.bxn(154252))
            package_price = package_price.Replace(SecondaryResourceLoader.bxs(95520), string.Empty).Replace(
                SecondaryResourceLoader.bxs(95523), SecondaryResourceLoader.bxs(95520));

        float num4 = EmbeddedResourceLoader.bxn(154256);
        var pattern = SecondaryResourceLoader.bxs(95526);
        // The first group of the first match is parsed with the invariant culture, so the device's
        // culture does not change how the digits are read.
        var matchCollection = Regex.Matches(package_price, pattern);
        if (matchCollection != null)
            if (matchCollection.Count > EmbeddedResourceLoader.bxn(154260))
                num4 = float.Parse(matchCollection[EmbeddedResourceLoader.bxn(154264)].Groups[
                    EmbeddedResourceLoader.bxn(154268)].Value, System.Globalization.CultureInfo.InvariantCulture);

        var num5 = num4;
        // The number is divided only when the ratio is above a stored limit; otherwise the parsed
        // number is kept.
        if (!(num3 <= EmbeddedResourceLoader.bxn(154272)))
            num5 /= num3;
        // For example, a matched number of 30 with a ratio of 3 becomes 10, formatted with a
        // stored format. string.Replace swaps every occurrence of the matched text, not only the
        // first.
        if (matchCollection != null)
            if (matchCollection.Count > EmbeddedResourceLoader.bxn(154276))
                return package_price.Replace(
                    matchCollection[EmbeddedResourceLoader.bxn(154280)]
                        .Groups[EmbeddedResourceLoader.bxn(154284)].Value,
                    Mathf.Round(num5).ToString(SecondaryResourceLoader.bxs(95559)));
        return package_price;
    }

    /// <summary>
    /// Turns the ratio of the ProgressTracker amount to the stored value into an integer, subtracts
    /// it from a stored base and clamps the result at both ends. The int cast truncates, so a
    /// scaled 25.7 becomes 25.
    /// </summary>
    private int get_package_progress(Dictionary<string, object> package_res)
    {
        float outValue = EmbeddedResourceLoader.bxn(154288);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(99810)))
            outValue = DefaultOptions.stj(package_res[SecondaryResourceLoader.bxs(99810)]);
        var num1 = EmbeddedResourceLoader.bxn(154292);
        if (package_res.ContainsKey(SecondaryResourceLoader.bxs(193317)))
            num1 = DefaultOptions.cle(package_res[SecondaryResourceLoader.bxs(193317)]);
        float outValue1 = ProgressTracker.jpv().__n4bf5122f344554c53bde2ebb(num1);
        var num2 = outValue1 / outValue;
        var num3 = (int) (num2 * EmbeddedResourceLoader.bxn(154296));
        var num4 = EmbeddedResourceLoader.bxn(154300) - num3;
        if (num4 < EmbeddedResourceLoader.bxn(154304))
            num4 = EmbeddedResourceLoader.bxn(154308);
        if (num4 >= EmbeddedResourceLoader.bxn(154312))
            num4 = EmbeddedResourceLoader.bxn(154316);
        return num4;
    }

    /// <summary>
    /// Starts an image load for every resource entry that has a localized name. When force_load is
    /// false and a cached file exists, the disk copy is loaded first; a download is started in
    /// every case.
    /// </summary>
    public virtual IEnumerator PreloadAll(
        Dictionary<string, object> convert,
        bool force_load)
    {
        if (convert.ContainsKey(SecondaryResourceLoader.bxs(175036)))
        {
            var dictionary = convert[SecondaryResourceLoader.bxs(175036)] as Dictionary<string, object>;
            if (dictionary != null)
            {
                var stringList = new List<string>((IEnumerable<string>) dictionary.Keys);
                for (var index = EmbeddedResourceLoader.bxn(154320);
                     index < stringList.Count;
                     index += EmbeddedResourceLoader.bxn(154332))
                {
                    // Each entry goes through to_dictionary, which throws if it cannot be made a
                    // dictionary, and this aborts the remaining entries.
                    var resource = to_dictionary(dictionary[stringList[index]]);
                    var text = this.get_right_language_text(resource);

                    if (string.IsNullOrEmpty(text))
                        continue;

                    if (!force_load)
                    {
                        var disk_path = CacheCleaner.cka(text, EmbeddedResourceLoader.bxn(154324) != 0);
                        if (File.Exists(disk_path))
                            this.StartRoutine(this.LoadPackageResources(text, disk_path,
                                EmbeddedResourceLoader.bxn(154328) != 0));
                    }

                    // IconLoadEnumerator stops at once if this name is already downloading, so
                    // repeated PreloadAll calls do not start duplicate downloads.
                    this.StartRoutine(this.LoadPackageResource(text, force_load));
                }
            }
        }

        // Everything was started synchronously above, so the enumerator handed back is empty.
        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }

    /// <summary>
    /// Reads an image from disk_path into a sprite through DownloadGenerator.
    /// </summary>
    private IEnumerator LoadPackageResources(
        string package_key,
        string disk_path,
        bool force_load)
    {
        return new DownloadGenerator(package_key, disk_path, force_load, this).GetEnumerator();
    }

    /// <summary>
    /// Downloads an image through CacheCleaner via IconLoadGenerator; force_load marks the download
    /// so its completion does not load the file itself.
    /// </summary>
    private IEnumerator LoadPackageResource(
        string resource_path,
        bool force_load)
    {
        return new IconLoadGenerator(resource_path, force_load, this).GetEnumerator();
    }

    /// <summary>
    /// Clears every pooled view's banner before destroying, so no renderer keeps a destroyed
    /// sprite. Textures are destroyed separately, because destroying a Sprite does not destroy the
    /// texture it was created from.
    /// </summary>
    public virtual void ClearIconCache()
    {
        this.m_object_pool.ForEachItem(new ItemBinder(this.ClearItemSprite));
        var stringList = new List<string>((IEnumerable<string>) this.package_res_sprite_dict.Keys);
        for (var index = EmbeddedResourceLoader.bxn(154336);
             index < stringList.Count;
             index += EmbeddedResourceLoader.bxn(154340))
        {
            Object.Destroy(this.package_res_sprite_dict[stringList[index]].texture);
            Object.Destroy(this.package_res_sprite_dict[stringList[index]]);
        }

        this.package_res_sprite_dict.Clear();
    }

    /// <summary>
    /// Sets the panel's visibility from a stored flag.
    /// </summary>
    public virtual void SetPanelActive()
    {
        this.SetVisible(EmbeddedResourceLoader.bxn(154344) != 0);
    }

    /// <summary>
    /// Opens a fixed store URL in the device's browser or store app.
    /// </summary>
    internal void OpenStoreUrl()
    {
        Application.OpenURL(SecondaryResourceLoader.bxs(193348));
    }

    /// <summary>
    /// Hands control back through the lobby's pending callbacks.
    /// </summary>
    internal void ReturnToLobby()
    {
        this.m_lobby_menu.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Tap handler installed by ShowForPackage on the touch area; it sets panel visibility from a
    /// stored flag.
    /// </summary>
    internal void ToggleFooter()
    {
        this.SetVisible(EmbeddedResourceLoader.bxn(154348) != 0);
    }

    /// <summary>
    /// Used with ForEachItem when the rebuilt list is empty.
    /// </summary>
    internal void HideItem(JObject item_view)
    {
        item_view.SetVisible(EmbeddedResourceLoader.bxn(154352) != 0);
    }

    /// <summary>
    /// Tap handler for the whole row in the ShowForPackage layout.
    /// </summary>
    internal void OpenLobbyTab()
    {
        this.m_lobby_menu.__nbea0b72e71bfe7f15a88c253();
    }

    /// <summary>
    /// Callback for the user-data request after a purchase without a popup. A truthy sender or an
    /// unexpected success code goes back to the lobby; otherwise the response is applied and the
    /// panel is shown again.
    /// </summary>
    internal void OnPurchaseResult(object sender, int success, Dictionary<string, object> response)
    {
        if (RuntimeServices.ToBool(sender) || success != EmbeddedResourceLoader.bxn(154356))
        {
            this.m_lobby_menu.ProcessPendingCallbacks();
        }
        else
        {
            PlayerProgress.mbt().__n7bbf3d30ce40a6175e078d7e(response);
            DFOverlay.GetInstance().HideLoading();
            this.ShowPanel(response, EmbeddedResourceLoader.bxn(154360) != 0);
        }
    }

    /// <summary>
    /// Clears the banner of one pooled view; ClearIconCache runs it on every view.
    /// </summary>
    internal void ClearItemSprite(JObject item_view)
    {
        var sprite = (JSimpleSprite) item_view.FindByPath(SecondaryResourceLoader.bxs(193443));
        sprite.GetSpriteRenderer().sprite = null;
    }

    /// <summary>
    /// Per-row state shared by every handler bind_item_view creates for one view. A claim response
    /// edits these fields and then the same widgets.
    /// </summary>
    [Serializable]
    internal sealed class ItemState
    {
        internal Dictionary<string, object> pageData;
        internal int pageIndex;
        internal float remainingTime;
        internal string itemName;
        internal int maxIndex;
        internal Dictionary<string, object> groupData;
        internal Dictionary<string, object> rewardData;
        internal JDynamicText indexText;
        internal DFRewardItem rewardItem;
        internal JDynamicText levelText;
        internal DFButton2 actionButton;
        internal JObject lockedRoot;
        internal JTimer countdownTimer;
        /// <summary>
        /// Index into m_item_info_list, used to write back page index and remaining time after a
        /// claim.
        /// </summary>
        internal int itemIndex;
    }

    /// <summary>
    /// Shared by the handlers one show_reward_tier call creates, so they see the same rewardClaimed
    /// flag.
    /// </summary>
    [Serializable]
    internal sealed class TierState
    {
        internal bool rewardClaimed;
        internal DFRewardTierPanel tierPanel;
        internal Dictionary<string, object> tierData;
    }

    /// <summary>
    /// Keeps the bought package's resource entry for the whole response and retry chain.
    /// </summary>
    [Serializable]
    internal sealed class PurchaseState
    {
        internal Dictionary<string, object> purchaseData;
    }

    /// <summary>
    /// Holds the tier panel opened by ClaimEnumerator for its reset and collection handlers.
    /// </summary>
    [Serializable]
    internal sealed class TierHolder
    {
        internal DFRewardTierPanel tierPanel;
    }

    /// <summary>
    /// Holds the sprite being replaced, so ClearSpriteHandler can compare each view's sprite with
    /// it.
    /// </summary>
    [Serializable]
    internal sealed class IconHolder
    {
        internal Sprite icon;
    }

    /// <summary>
    /// isRetry is true when the download was started with forceRefresh. DownloadCompleteHandler
    /// then skips loading the file, and the caller loads it instead.
    /// </summary>
    [Serializable]
    internal sealed class DownloadState
    {
        internal string packageKey;
        internal bool isRetry;
    }

    /// <summary>
    /// attempt and maxAttempts are the same PlayerProgress value read before and after the purchase
    /// response is applied; the wait coroutines open the VIP panel when it rose.
    /// </summary>
    [Serializable]
    internal sealed class RetryState
    {
        internal int attempt;
        internal int maxAttempts;
        internal Dictionary<string, object> responseData;
    }

    /// <summary>
    /// Runs when the player confirms: the confirm popup is closed first, then the purchase starts
    /// for this row's entry.
    /// </summary>
    [Serializable]
    internal sealed class CloseOverlayHandler
    {
        internal ItemState state;
        internal DFPackagesPanel panel;

        public CloseOverlayHandler(ItemState state, DFPackagesPanel panel)
        {
            this.state = state;
            this.panel = panel;
        }

        public void OnOverlayClosed()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            this.panel.buy_package(this.state.pageData);
        }
    }

    /// <summary>
    /// Asks the player to confirm the purchase, passing the package price as the popup argument.
    /// </summary>
    [Serializable]
    internal sealed class ConfirmOverlayHandler
    {
        internal ItemState state;
        internal DFPackagesPanel panel;

        public ConfirmOverlayHandler(ItemState state, DFPackagesPanel panel)
        {
            this.state = state;
            this.panel = panel;
        }

        public void ShowConfirmOverlay()
        {
            var overlay = DFOverlay.GetInstance();
            var args = new string[EmbeddedResourceLoader.bxn(154364)];
            args[EmbeddedResourceLoader.bxn(154368)] = this.panel.get_package_price(this.state.pageData);
            overlay.ShowConfirmPopup(SecondaryResourceLoader.bxs(193484), args,
                new VoidCallback(new CloseOverlayHandler(this.state, this.panel).OnOverlayClosed), (ICallable) null);
        }
    }

    /// <summary>
    /// Reopens the tier with stored page and time values and no reward, so the tier handlers never
    /// call ShowPanel for it.
    /// </summary>
    [Serializable]
    internal sealed class ReopenTierHandler
    {
        internal ItemState state;
        internal DFPackagesPanel panel;

        public ReopenTierHandler(ItemState state, DFPackagesPanel panel)
        {
            this.state = state;
            this.panel = panel;
        }

        public void ReopenTier()
        {
            this.panel.show_reward_tier(this.state.pageData, EmbeddedResourceLoader.bxn(154372),
                EmbeddedResourceLoader.bxn(154376), this.panel.get_sale_text(this.state.pageData), null);
        }
    }

    /// <summary>
    /// Opens the tier for a gacha row with its current page, remaining time and name.
    /// </summary>
    [Serializable]
    internal sealed class ItemActionHandler
    {
        internal ItemState state;
        internal DFPackagesPanel panel;

        public ItemActionHandler(ItemState state, DFPackagesPanel panel)
        {
            this.state = state;
            this.panel = panel;
        }

        public void RunItemAction()
        {
            this.panel.show_reward_tier(this.state.pageData, this.state.pageIndex, this.state.remainingTime,
                this.state.itemName, null);
        }
    }

    /// <summary>
    /// Unlocks the row and detaches itself when the countdown reports finished; calls reporting
    /// unfinished are ignored.
    /// </summary>
    [Serializable]
    internal sealed class CountdownHandler
    {
        internal ItemState state;

        public CountdownHandler(ItemState state)
        {
            this.state = state;
        }

        public void OnCountdownEnded(object sender, bool finished)
        {
            if (finished)
            {
                this.state.lockedRoot.SetVisible(EmbeddedResourceLoader.bxn(154380) != 0);
                this.state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154384) != 0);
                this.state.countdownTimer.__n1d88e9361d2516fcec3294ae((ICallable) null);
            }
        }
    }

    /// <summary>
    /// Same unlock as CountdownHandler, attached after a claim instead of at bind time.
    /// </summary>
    [Serializable]
    internal sealed class CooldownHandler
    {
        internal ItemState state;

        public CooldownHandler(ItemState state)
        {
            this.state = state;
        }

        public void OnCooldownEnded(object sender, bool finished)
        {
            if (finished)
            {
                this.state.lockedRoot.SetVisible(EmbeddedResourceLoader.bxn(154388) != 0);
                this.state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154392) != 0);
                this.state.countdownTimer.__n1d88e9361d2516fcec3294ae((ICallable) null);
            }
        }
    }

    /// <summary>
    /// Handles the claim result for one gacha row. It shows any reward, moves the row to its new
    /// page, restarts the lock countdown, schedules a local notification, and writes the new values
    /// back to the row and to the stored package data.
    /// </summary>
    [Serializable]
    internal sealed class ClaimResponseHandler
    {
        internal ItemState state;
        internal DFPackagesPanel panel;

        public ClaimResponseHandler(ItemState state, DFPackagesPanel panel)
        {
            this.state = state;
            this.panel = panel;
        }

        public void OnClaimResponse(object sender, int success, Dictionary<string, object> response)
        {
            DFOverlay.GetInstance().HideLoading();
            // A truthy sender or an unexpected success code shows the resolved error text, and the
            // row is left unchanged.
            if (RuntimeServices.ToBool(sender) || success != EmbeddedResourceLoader.bxn(154396))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response),
                    new string[EmbeddedResourceLoader.bxn(154400)], null);
                return;
            }

            // A reward dictionary in the response is shown as a popup before the row is updated.
            if (response.ContainsKey(SecondaryResourceLoader.bxs(193537)))
            {
                var reward = response[SecondaryResourceLoader.bxs(193537)] as Dictionary<string, object>;
                if (reward != null)
                    DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(StringTable2.rki(reward, response),
                        SecondaryResourceLoader.bxs(109138), (ICallable) null);
            }

            // The new page index comes from the response; if the key is missing, the old index is
            // kept.
            if (response.ContainsKey(SecondaryResourceLoader.bxs(193568)))
                this.state.pageIndex = DefaultOptions.cle(response[SecondaryResourceLoader.bxs(193568)]);
            var level_args = new string[EmbeddedResourceLoader.bxn(154404)];
            level_args[EmbeddedResourceLoader.bxn(154408)] = (this.state.pageIndex + EmbeddedResourceLoader.bxn(154412)).ToString();
            this.state.levelText.SetStringCode(SecondaryResourceLoader.bxs(192990), level_args);
            // The reward is recomputed with the same rules as bind_item_view, including the
            // fallback for an index at or past the end.
            this.state.rewardData = null;
            if (this.state.groupData != null)
            {
                if (this.state.groupData.ContainsKey(SecondaryResourceLoader.bxs(192899)))
                    this.state.maxIndex = DefaultOptions.cle(this.state.groupData[SecondaryResourceLoader.bxs(192899)]);
                if (this.state.groupData.ContainsKey(SecondaryResourceLoader.bxs(17266)))
                {
                    var rewards = this.state.groupData[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>[];
                    if (rewards != null)
                    {
                        if (this.state.pageIndex < rewards.Length)
                            this.state.rewardData = rewards[this.state.pageIndex];
                        else
                            this.state.rewardData = rewards[rewards.Length - EmbeddedResourceLoader.bxn(154416)];
                    }
                }
            }

            var index_args = new string[EmbeddedResourceLoader.bxn(154420)];
            index_args[EmbeddedResourceLoader.bxn(154424)] = this.state.itemName;
            index_args[EmbeddedResourceLoader.bxn(154428)] = this.state.pageIndex.ToString();
            index_args[EmbeddedResourceLoader.bxn(154432)] = this.state.maxIndex <= EmbeddedResourceLoader.bxn(154436)
                ? SecondaryResourceLoader.bxs(95490)
                : this.state.maxIndex.ToString();
            this.state.indexText.SetStringCode(SecondaryResourceLoader.bxs(192908), index_args);
            if (this.state.rewardData != null)
            {
                this.state.rewardItem.SetVisible(EmbeddedResourceLoader.bxn(154440) != 0);
                this.state.rewardItem.size_scale_ = EmbeddedResourceLoader.ste(154444);
                this.state.rewardItem.SetReward(this.state.rewardData);
            }
            else
                this.state.rewardItem.SetVisible(EmbeddedResourceLoader.bxn(154448) != 0);

            // The new remaining time schedules a local notification that many seconds ahead.
            if (response.ContainsKey(SecondaryResourceLoader.bxs(175099)))
            {
                this.state.remainingTime = DefaultOptions.stj(response[SecondaryResourceLoader.bxs(175099)]);
                var title = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(172931));
                var body = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(193591));
                HiveBinder.send_local_push(title, body, EmbeddedResourceLoader.bxn(154452), (long) this.state.remainingTime);
                // The row keeps a reference to the original gacha entry, which lives inside
                // package_str2info_dict. Setting the time here changes the package data that is
                // then handed back to PlayerProgress.
                if (this.panel.m_item_info_list[this.state.itemIndex].ContainsKey(SecondaryResourceLoader.bxs(192663)))
                {
                    var gacha = this.panel.m_item_info_list[this.state.itemIndex][SecondaryResourceLoader.bxs(192663)] as Dictionary<string, object>;
                    if (gacha != null)
                    {
                        gacha[SecondaryResourceLoader.bxs(175099)] = this.state.remainingTime;
                        PlayerProgress.mbt().__n7bbf3d30ce40a6175e078d7e(this.panel.package_str2info_dict);
                    }
                }
            }

            // Same lock logic as bind_item_view, with CooldownHandler as the finish callback.
            if (!(this.state.remainingTime <= EmbeddedResourceLoader.bxn(154456)))
            {
                this.state.lockedRoot.SetVisible(EmbeddedResourceLoader.bxn(154460) != 0);
                this.state.countdownTimer.SetEndTime(DateTime.Now.AddSeconds(this.state.remainingTime + EmbeddedResourceLoader.bxn(154464)));
                this.state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154468) != 0);
                this.state.countdownTimer.__n1d88e9361d2516fcec3294ae(new TimerCallback2(new CooldownHandler(this.state).OnCooldownEnded));
            }
            else
            {
                this.state.lockedRoot.SetVisible(EmbeddedResourceLoader.bxn(154472) != 0);
                this.state.countdownTimer.__n1d88e9361d2516fcec3294ae((ICallable) null);
                if (this.state.pageIndex == this.state.maxIndex)
                {
                    this.state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154476) != 0);
                    this.state.levelText.SetStringCode(SecondaryResourceLoader.bxs(193112));
                }
                else
                    this.state.actionButton.SetVisible(EmbeddedResourceLoader.bxn(154480) != 0);
            }

            // Writes the new values into the row so a later rebind of this view shows them.
            this.panel.m_item_info_list[this.state.itemIndex][SecondaryResourceLoader.bxs(192620)] = this.state.pageIndex;
            this.panel.m_item_info_list[this.state.itemIndex][SecondaryResourceLoader.bxs(192638)] = this.state.remainingTime;
            // PlayerProgress is updated from the response, then the lobby and the update texts are
            // refreshed.
            PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(SecondaryResourceLoader.bxs(193646));
            PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(response);
            this.panel.m_lobby_menu.RefreshLobby();
            this.panel.update_info();
        }
    }

    /// <summary>
    /// Despite its name, this sends the claim request for the row's two ids, with DFNetwork's
    /// yes/no reset exception mode; ClaimResponseHandler handles the result.
    /// </summary>
    [Serializable]
    internal sealed class ErrorRetryHandler
    {
        internal ItemState state;
        internal DFPackagesPanel panel;

        public ErrorRetryHandler(ItemState state, DFPackagesPanel panel)
        {
            this.state = state;
            this.panel = panel;
        }

        public void RetryAfterError()
        {
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestNamedPairCoroutine(
                this.panel.m_item_info_list[this.state.itemIndex][SecondaryResourceLoader.bxs(1837)] as string,
                this.panel.m_item_info_list[this.state.itemIndex][SecondaryResourceLoader.bxs(183139)] as string,
                DFNetwork.EXCEPTION_YESNO_RESET,
                new ErrorCallback(new ClaimResponseHandler(this.state, this.panel).OnClaimResponse));
        }
    }

    /// <summary>
    /// Runs when the shake ends. It shows the panel with tierData once, unless the shared flag is
    /// already set.
    /// </summary>
    [Serializable]
    internal sealed class TierOpenHandler
    {
        internal TierState tierState;
        internal DFPackagesPanel panel;

        public TierOpenHandler(TierState tierState, DFPackagesPanel panel)
        {
            this.tierState = tierState;
            this.panel = panel;
        }

        public void OpenTier()
        {
            if (this.tierState.tierData != null && !this.tierState.rewardClaimed)
            {
                this.tierState.rewardClaimed = EmbeddedResourceLoader.bxn(154484) != 0;
                this.panel.ShowPanel(this.tierState.tierData, EmbeddedResourceLoader.bxn(154488) != 0);
            }
        }
    }

    /// <summary>
    /// Same one-time ShowPanel as OpenTier; it then always messages the tier panel and shakes the
    /// pool again.
    /// </summary>
    [Serializable]
    internal sealed class TierRefreshHandler
    {
        internal TierState tierState;
        internal DFPackagesPanel panel;

        public TierRefreshHandler(TierState tierState, DFPackagesPanel panel)
        {
            this.tierState = tierState;
            this.panel = panel;
        }

        public void RefreshTier()
        {
            if (this.tierState.tierData != null && !this.tierState.rewardClaimed)
            {
                this.tierState.rewardClaimed = EmbeddedResourceLoader.bxn(154492) != 0;
                this.panel.ShowPanel(this.tierState.tierData, EmbeddedResourceLoader.bxn(154496) != 0);
            }

            this.tierState.tierPanel.HandleMessage(SecondaryResourceLoader.bxs(18119));
            this.panel.m_object_pool.ClearEffects();
            this.panel.m_object_pool.AddEffect(new ShakeTween(
                new Vector4(
                    EmbeddedResourceLoader.bxn(154500),
                    EmbeddedResourceLoader.bxn(154504),
                    EmbeddedResourceLoader.bxn(154508),
                    EmbeddedResourceLoader.bxn(154512)),
                EmbeddedResourceLoader.ste(154516)));
        }
    }

    /// <summary>
    /// Sends a null message to the tier panel when assets finish loading; the asset lists are
    /// ignored.
    /// </summary>
    [Serializable]
    internal sealed class TierCloseHandler
    {
        internal TierState tierState;

        public TierCloseHandler(TierState tierState)
        {
            this.tierState = tierState;
        }

        public void OnTierClosed(List<tk2dSpriteCollectionData> atlas, List<tk2dSpriteAnimation> anim_list)
        {
            this.tierState.tierPanel.HandleMessage(null);
        }
    }

    /// <summary>
    /// Handles the user-data reply after the first tier reward popup. Level and time are read from
    /// the original purchase response, and the reply itself is only applied to PlayerProgress and
    /// passed on.
    /// </summary>
    [Serializable]
    internal sealed class RetryResponseHandler
    {
        internal DFPackagesPanel panel;
        internal RetryState retryState;
        internal PurchaseState purchaseState;

        public RetryResponseHandler(DFPackagesPanel panel, RetryState retryState, PurchaseState purchaseState)
        {
            this.panel = panel;
            this.retryState = retryState;
            this.purchaseState = purchaseState;
        }

        public void OnRetryResponse(object sender, int success, Dictionary<string, object> response)
        {
            // A failed reply is replaced by null, and that null is still passed to PlayerProgress
            // below.
            if (RuntimeServices.ToBool(sender) || success != EmbeddedResourceLoader.bxn(154520))
                response = null;
            PlayerProgress.mbt().__n7bbf3d30ce40a6175e078d7e(response);
            var level = EmbeddedResourceLoader.bxn(154524);
            float left_time = EmbeddedResourceLoader.bxn(154528);
            // Level and time come from the purchase response held in RetryState, not from this
            // reply. When both are missing, the stored defaults decide the branch taken.
            if (this.retryState.responseData.ContainsKey(SecondaryResourceLoader.bxs(193568)))
                level = DefaultOptions.cle(this.retryState.responseData[SecondaryResourceLoader.bxs(193568)]);
            if (this.retryState.responseData.ContainsKey(SecondaryResourceLoader.bxs(175099)))
            {
                left_time = DefaultOptions.stj(this.retryState.responseData[SecondaryResourceLoader.bxs(175099)]);
                var title = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(172931));
                var body = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(193591));
                HiveBinder.send_local_push(title, body, EmbeddedResourceLoader.bxn(154532), (long) left_time);
            }

            // Only a successful reply with a level and time above the limits sets the flag that
            // ShowPanel reads for the scroll position.
            if (level > EmbeddedResourceLoader.bxn(154536) && !(left_time <= EmbeddedResourceLoader.bxn(154540)) &&
                !RuntimeServices.EqualityOperator((object) response, (object) null))
                this.panel.m_show_third_update = EmbeddedResourceLoader.bxn(154544) != 0;
            // When the before and after values differ, the wait coroutines take over so the VIP
            // panel can be shown first.
            if (this.retryState.attempt < this.retryState.maxAttempts)
            {
                DFOverlay.GetInstance().HideLoading();
                if (level > EmbeddedResourceLoader.bxn(154548) && !(left_time <= EmbeddedResourceLoader.bxn(154552)))
                    this.panel.StartCoroutine(this.panel.wait_and_show_tier(this.retryState.attempt, this.retryState.maxAttempts,
                        this.purchaseState.purchaseData, level, left_time,
                        this.panel.get_sale_text(this.purchaseState.purchaseData), response));
                else
                    this.panel.StartCoroutine(this.panel.wait_and_refresh(this.retryState.attempt, this.retryState.maxAttempts, response));
            }
            else
            {
                // Otherwise the tier is shown at once. With no reply, the lobby callback just
                // pushed is popped again, or the lobby's pending callbacks run when there is no
                // tier.
                DFOverlay.GetInstance().HideLoading();
                if (level > EmbeddedResourceLoader.bxn(154556) && !(left_time <= EmbeddedResourceLoader.bxn(154560)))
                {
                    this.panel.show_reward_tier(this.purchaseState.purchaseData, level, left_time,
                        this.panel.get_sale_text(this.purchaseState.purchaseData), response);
                    if (RuntimeServices.EqualityOperator((object) response, (object) null))
                        this.panel.m_lobby_menu.PopCallback();
                }
                else if (RuntimeServices.EqualityOperator((object) response, (object) null))
                    this.panel.m_lobby_menu.ProcessPendingCallbacks();
                else
                    this.panel.ShowPanel(response, EmbeddedResourceLoader.bxn(154564) != 0);
            }
        }
    }

    /// <summary>
    /// Runs after the first tier reward popup closes and requests fresh user data for
    /// RetryResponseHandler.
    /// </summary>
    [Serializable]
    internal sealed class RetryStartHandler
    {
        internal RetryState retryState;
        internal DFPackagesPanel panel;
        internal PurchaseState purchaseState;

        public RetryStartHandler(RetryState retryState, DFPackagesPanel panel, PurchaseState purchaseState)
        {
            this.retryState = retryState;
            this.panel = panel;
            this.purchaseState = purchaseState;
        }

        public void StartRetry()
        {
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestUserAllCoroutine(DFNetwork.EXCEPTION_CB,
                new ErrorCallback(new RetryResponseHandler(this.panel, this.retryState, this.purchaseState).OnRetryResponse));
        }
    }

    /// <summary>
    /// Like RetryResponseHandler without the tier: it waits for the VIP panel when the value rose,
    /// and otherwise returns to the lobby or shows the panel.
    /// </summary>
    [Serializable]
    internal sealed class RetryCallbackHandler
    {
        internal RetryState retryState;
        internal DFPackagesPanel panel;

        public RetryCallbackHandler(RetryState retryState, DFPackagesPanel panel)
        {
            this.retryState = retryState;
            this.panel = panel;
        }

        public void OnRetryCallback(object sender, int success, Dictionary<string, object> response)
        {
            if (RuntimeServices.ToBool(sender) || success != EmbeddedResourceLoader.bxn(154568))
                response = null;
            PlayerProgress.mbt().__n7bbf3d30ce40a6175e078d7e(response);
            if (this.retryState.attempt < this.retryState.maxAttempts)
            {
                DFOverlay.GetInstance().HideLoading();
                this.panel.StartCoroutine(this.panel.wait_and_refresh(this.retryState.attempt, this.retryState.maxAttempts, response));
            }
            else if (RuntimeServices.EqualityOperator((object) response, (object) null))
                this.panel.m_lobby_menu.ProcessPendingCallbacks();
            else
            {
                DFOverlay.GetInstance().HideLoading();
                this.panel.ShowPanel(response, EmbeddedResourceLoader.bxn(154572) != 0);
            }
        }
    }

    /// <summary>
    /// Runs after the group reward popup closes and requests fresh user data for
    /// RetryCallbackHandler.
    /// </summary>
    [Serializable]
    internal sealed class RetryFallbackHandler
    {
        internal RetryState retryState;
        internal DFPackagesPanel panel;

        public RetryFallbackHandler(RetryState retryState, DFPackagesPanel panel)
        {
            this.retryState = retryState;
            this.panel = panel;
        }

        public void FallbackRetry()
        {
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestUserAllCoroutine(DFNetwork.EXCEPTION_CB,
                new ErrorCallback(new RetryCallbackHandler(this.retryState, this.panel).OnRetryCallback));
        }
    }

    /// <summary>
    /// Handles the purchase reply. On success it applies it, refreshes the lobby, records the
    /// before and after values, and then shows the first tier reward, the group rewards, or nothing
    /// before fetching fresh user data.
    /// </summary>
    [Serializable]
    internal sealed class PurchaseResponseHandler
    {
        internal PurchaseState purchaseState;
        internal DFPackagesPanel panel;

        public PurchaseResponseHandler(PurchaseState purchaseState, DFPackagesPanel panel)
        {
            this.purchaseState = purchaseState;
            this.panel = panel;
        }

        public void OnPurchaseResponse(object sender, int success, Dictionary<string, object> response)
        {
            var retry = new RetryState();
            retry.responseData = response;
            // A truthy sender or an unexpected success code hides loading and shows the resolved
            // error message, ending the flow.
            if (RuntimeServices.ToBool(sender) || success != EmbeddedResourceLoader.bxn(154576))
            {
                DFOverlay.GetInstance().HideLoading();
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, retry.responseData),
                    new string[EmbeddedResourceLoader.bxn(154580)], null);
                return;
            }

            // The tracking event value is the ProgressTracker amount for the entry multiplied by a
            // stored factor and cast to long.
            if (this.purchaseState.purchaseData != null &&
                this.purchaseState.purchaseData.ContainsKey(SecondaryResourceLoader.bxs(193317)))
                ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(155399), SecondaryResourceLoader.bxs(193671),
                    string.Empty,
                    (long) (ProgressTracker.jpv().__n4bf5122f344554c53bde2ebb(
                                DefaultOptions.cle(this.purchaseState.purchaseData[SecondaryResourceLoader.bxs(193317)])) *
                            EmbeddedResourceLoader.bxn(154584)));
            // The value is read before and after the reply is applied; RetryState carries both to
            // the wait coroutines.
            retry.attempt = PlayerProgress.mbt().__n1b696403d8982756c236afbc();
            PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(SecondaryResourceLoader.bxs(193646));
            PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(retry.responseData);
            this.panel.m_lobby_menu.RefreshLobby();
            this.panel.update_info();
            retry.maxAttempts = PlayerProgress.mbt().__n1b696403d8982756c236afbc();
            bool has_tiers = EmbeddedResourceLoader.bxn(154588) != 0;
            Dictionary<string, object> group = null;
            Dictionary<string, object> first_reward = null;
            if (this.purchaseState.purchaseData.ContainsKey(SecondaryResourceLoader.bxs(17266)))
                group = this.purchaseState.purchaseData[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>;
            // has_tiers keeps a stored default when the entry has no group. With a group, it
            // requires the tier-count key and a count above a stored limit.
            if (group != null)
                has_tiers = group.ContainsKey(SecondaryResourceLoader.bxs(192899)) &&
                            DefaultOptions.cle(group[SecondaryResourceLoader.bxs(192899)]) > EmbeddedResourceLoader.bxn(154592);
            if (has_tiers)
            {
                Dictionary<string, object>[] rewards = null;
                if (group.ContainsKey(SecondaryResourceLoader.bxs(17266)))
                    rewards = group[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>[];
                if (rewards != null && rewards.Length > EmbeddedResourceLoader.bxn(154596))
                    first_reward = rewards[EmbeddedResourceLoader.bxn(154600)];
            }

            // With tiers, the first reward is shown and closing it starts RetryStartHandler.
            // Without tiers, the group's rewards are shown and closing them starts
            // RetryFallbackHandler.
            if (has_tiers && first_reward != null)
            {
                DFOverlay.GetInstance().HideLoading();
                DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(StringTable2.rki(first_reward, retry.responseData),
                    SecondaryResourceLoader.bxs(109138),
                    new VoidCallback(new RetryStartHandler(retry, this.panel, this.purchaseState).StartRetry));
            }
            else if (!has_tiers && group != null)
            {
                DFOverlay.GetInstance().HideLoading();
                DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(StringTable2.rki(group, retry.responseData),
                    SecondaryResourceLoader.bxs(109138),
                    new VoidCallback(new RetryFallbackHandler(retry, this.panel).FallbackRetry));
            }
            else
            {
                // With no popup to show, user data is fetched directly and OnPurchaseResult shows
                // the panel again.
                if (has_tiers)
                    this.panel.m_show_third_update = EmbeddedResourceLoader.bxn(154604) != 0;
                DFNetwork.GetInstance().RequestUserAllCoroutine(DFNetwork.EXCEPTION_CB,
                    new ErrorCallback(this.panel.OnPurchaseResult));
            }
        }
    }

    /// <summary>
    /// Same reset as the end of TierRefreshHandler, for the tier panel ClaimEnumerator opened.
    /// </summary>
    [Serializable]
    internal sealed class TierResetHandler
    {
        internal DFPackagesPanel panel;
        internal TierHolder tierHolder;

        public TierResetHandler(DFPackagesPanel panel, TierHolder tierHolder)
        {
            this.panel = panel;
            this.tierHolder = tierHolder;
        }

        public void ResetTier()
        {
            this.tierHolder.tierPanel.HandleMessage(SecondaryResourceLoader.bxs(18119));
            this.panel.m_object_pool.ClearEffects();
            this.panel.m_object_pool.AddEffect(new ShakeTween(
                new Vector4(
                    EmbeddedResourceLoader.bxn(154608),
                    EmbeddedResourceLoader.bxn(154612),
                    EmbeddedResourceLoader.bxn(154616),
                    EmbeddedResourceLoader.bxn(154620)),
                EmbeddedResourceLoader.ste(154624)));
        }
    }

    /// <summary>
    /// Same as TierCloseHandler, for the tier panel ClaimEnumerator opened.
    /// </summary>
    [Serializable]
    internal sealed class TierCollectionHandler
    {
        internal TierHolder tierHolder;

        public TierCollectionHandler(TierHolder tierHolder)
        {
            this.tierHolder = tierHolder;
        }

        public void OnTierCollected(List<tk2dSpriteCollectionData> atlas, List<tk2dSpriteAnimation> anim_list)
        {
            this.tierHolder.tierPanel.HandleMessage(null);
        }
    }

    /// <summary>
    /// Clears a view's banner only when it still shows the sprite being replaced, so views showing
    /// other packages keep their images.
    /// </summary>
    [Serializable]
    internal sealed class ClearSpriteHandler
    {
        internal IconHolder iconHolder;

        public ClearSpriteHandler(IconHolder iconHolder)
        {
            this.iconHolder = iconHolder;
        }

        public void ClearIconIfSame(JObject item_view)
        {
            var sprite = (JSimpleSprite) item_view.FindByPath(SecondaryResourceLoader.bxs(193443));
            if (sprite.GetSpriteRenderer().sprite == this.iconHolder.icon)
                sprite.GetSpriteRenderer().sprite = null;
        }
    }

    /// <summary>
    /// Removes the name from the loading list first, so even a failed download lets a later attempt
    /// start. On success, and only when the download was not forced, it reads the saved file into a
    /// sprite.
    /// </summary>
    [Serializable]
    internal sealed class DownloadCompleteHandler
    {
        internal DownloadState downloadState;
        internal DFPackagesPanel panel;

        public DownloadCompleteHandler(DownloadState downloadState, DFPackagesPanel panel)
        {
            this.downloadState = downloadState;
            this.panel = panel;
        }

        public void OnDownloadComplete(object sender, int success, string disk_path)
        {
            this.panel.resource_loading_list.Remove(this.downloadState.packageKey);
            if (success == EmbeddedResourceLoader.bxn(154628) && !this.downloadState.isRetry)
                this.panel.StartRoutine(this.panel.LoadPackageResources(this.downloadState.packageKey, disk_path,
                    EmbeddedResourceLoader.bxn(154632) != 0));
        }
    }

    /// <summary>
    /// Wraps LoadPackageEnumerator, which ShowForPackage runs to make sure one package's image is
    /// loaded before the filtered rebuild.
    /// </summary>
    [Serializable]
    internal sealed class LoadPackageGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal string packageKey;
        internal DFPackagesPanel panel;

        public LoadPackageGenerator(string packageKey, DFPackagesPanel panel)
        {
            this.packageKey = packageKey;
            this.panel = panel;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new LoadPackageEnumerator(this.packageKey, this.panel);
        }

        [Serializable]
        internal sealed partial class LoadPackageEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal string packageKey;
            internal string packageName;
            internal bool hasLocalFile;
            internal Dictionary<string, object> entryData;
            internal string key;
            internal DFPackagesPanel panel;

            public LoadPackageEnumerator(string key, DFPackagesPanel panel)
            {
                this.key = key;
                this.panel = panel;
            }

            /// <summary>
            /// Boo generator state machine: the switch jumps back to the label that matches the
            /// state passed to the last Yield, and state 1 means finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 1: return false;
                }
                // Resolves the package's localized resource name. A missing entry or name skips
                // straight to the rebuild.
                this.packageKey = this.key;
                this.packageName = null;
                this.entryData = null;
                if (this.panel.package_res_dict != null && this.panel.package_res_dict.ContainsKey(this.packageKey))
                    this.entryData = to_dictionary(this.panel.package_res_dict[this.packageKey]);
                if (this.entryData != null)
                    this.packageName = this.panel.get_right_language_text(this.entryData);
                if (string.IsNullOrEmpty(this.packageName) || this.panel.package_res_sprite_dict.ContainsKey(this.packageName))
                    goto loaded;
                // A cached file is tried first; yielding the returned Coroutine makes Unity resume
                // here only after that load finishes.
                this.hasLocalFile = File.Exists(CacheCleaner.cka(this.packageName, EmbeddedResourceLoader.bxn(154324) != 0));
                if (!this.hasLocalFile)
                    goto download;
                return Yield(2, this.panel.StartRoutine(this.panel.LoadPackageResources(this.packageName,
                    CacheCleaner.cka(this.packageName, EmbeddedResourceLoader.bxn(154324) != 0), false)));
            // If the disk copy produced a sprite, no download is needed.
            resume2:
                if (this.panel.package_res_sprite_dict.ContainsKey(this.packageName))
                    goto loaded;
            // The download is forced, so its completion does not load the file; this enumerator
            // loads it itself after waiting.
            download:
                return Yield(3, this.panel.StartRoutine(this.panel.LoadPackageResource(this.packageName, true)));
            // If another routine was already downloading this name, the forced load stopped at
            // once, so this waits frame by frame until the name leaves the loading list.
            resume3:
                if (this.panel.resource_loading_list.Contains(this.packageName))
                    return YieldDefault(3);
                // No file after the wait means the download failed, and the list is rebuilt
                // without the image.
                if (!File.Exists(CacheCleaner.cka(this.packageName, EmbeddedResourceLoader.bxn(154324) != 0)))
                    goto loaded;
                return Yield(4, this.panel.StartRoutine(this.panel.LoadPackageResources(this.packageName,
                    CacheCleaner.cka(this.packageName, EmbeddedResourceLoader.bxn(154324) != 0), false)));
            // The rebuild is filtered to this package id.
            resume4:
            loaded:
                this.panel.update_item_list(this.packageKey);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Wraps RetryEnumerator, started by the retry handlers when the before and after values
    /// differ.
    /// </summary>
    [Serializable]
    internal sealed class RetryGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal int attempt;
        internal int maxAttempts;
        internal Dictionary<string, object> responseData;
        internal DFPackagesPanel panel;

        public RetryGenerator(int attempt, int maxAttempts, Dictionary<string, object> responseData, DFPackagesPanel panel)
        {
            this.attempt = attempt;
            this.maxAttempts = maxAttempts;
            this.responseData = responseData;
            this.panel = panel;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new RetryEnumerator(this.attempt, this.maxAttempts, this.responseData, this.panel);
        }

        [Serializable]
        internal sealed partial class RetryEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int vipPanelRef;
            internal DFVipPanel vipPanel;
            internal int attempt;
            internal int maxAttempts;
            internal Dictionary<string, object> responseData;
            internal DFPackagesPanel panel;

            public RetryEnumerator(int attempt, int maxAttempts, Dictionary<string, object> responseData, DFPackagesPanel panel)
            {
                this.attempt = attempt;
                this.maxAttempts = maxAttempts;
                this.responseData = responseData;
                this.panel = panel;
            }

            /// <summary>
            /// Opens the VIP panel when the after value exceeds the before value and the panel
            /// exists, then waits each frame while it stays visible.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                this.vipPanel = this.panel.m_lobby_menu.GetVipPanel();
                this.vipPanelRef = this.attempt;
                if (this.maxAttempts > this.attempt && this.vipPanel != null)
                {
                    this.vipPanelRef = this.maxAttempts;
                    this.panel.m_lobby_menu.OpenVipPanel();
                }
            resume2:
                if (this.vipPanelRef > this.attempt && this.vipPanel != null && this.vipPanel.visible_)
                    return YieldDefault(2);
                // After the wait, a null response returns to the lobby, and otherwise the panel is
                // shown with the pending scroll flag.
                if (RuntimeServices.EqualityOperator((object) this.responseData, (object) null))
                    this.panel.m_lobby_menu.ProcessPendingCallbacks();
                else
                    this.panel.ShowPanel(this.responseData, this.panel.m_show_third_update);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Wraps ClaimEnumerator, which may wait for the VIP panel and then opens the reward tier for a
    /// purchase.
    /// </summary>
    [Serializable]
    internal sealed class ClaimGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal int attempt;
        internal int maxAttempts;
        internal Dictionary<string, object> purchaseData;
        internal int level;
        internal float amount;
        internal string name;
        internal Dictionary<string, object> responseData;
        internal DFPackagesPanel panel;

        public ClaimGenerator(
            int attempt,
            int maxAttempts,
            Dictionary<string, object> purchaseData,
            int level,
            float amount,
            string name,
            Dictionary<string, object> responseData,
            DFPackagesPanel panel)
        {
            this.attempt = attempt;
            this.maxAttempts = maxAttempts;
            this.purchaseData = purchaseData;
            this.level = level;
            this.amount = amount;
            this.name = name;
            this.responseData = responseData;
            this.panel = panel;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ClaimEnumerator(this.attempt, this.maxAttempts, this.purchaseData, this.level, this.amount,
                this.name, this.responseData, this.panel);
        }

        [Serializable]
        internal sealed partial class ClaimEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int attempt;
            internal DFVipPanel vipPanel;
            internal TierHolder tierState;
            internal int maxAttemptsArg;
            internal int attemptsArg;
            internal Dictionary<string, object> purchaseData;
            internal int level;
            internal float amount;
            internal string name;
            internal Dictionary<string, object> responseData;
            internal DFPackagesPanel panel;

            /// <summary>
            /// The first argument, the attempt value from wait_and_show_tier, goes to
            /// maxAttemptsArg and the second to attemptsArg; MoveNext uses them in that order.
            /// </summary>
            public ClaimEnumerator(
                int firstArg,
                int secondArg,
                Dictionary<string, object> purchaseData,
                int level,
                float amount,
                string name,
                Dictionary<string, object> responseData,
                DFPackagesPanel panel)
            {
                this.maxAttemptsArg = firstArg;
                this.attemptsArg = secondArg;
                this.purchaseData = purchaseData;
                this.level = level;
                this.amount = amount;
                this.name = name;
                this.responseData = responseData;
                this.panel = panel;
            }

            /// <summary>
            /// Opens the VIP panel when the second value exceeds the first and the panel exists,
            /// waiting each frame while it stays visible.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                this.vipPanel = this.panel.m_lobby_menu.GetVipPanel();
                this.attempt = this.maxAttemptsArg;
                if (this.attemptsArg > this.maxAttemptsArg && this.vipPanel != null)
                {
                    this.attempt = this.attemptsArg;
                    this.panel.m_lobby_menu.OpenVipPanel();
                }
            resume2:
                if (this.attempt > this.maxAttemptsArg && this.vipPanel != null && this.vipPanel.visible_)
                    return YieldDefault(2);
                // The panel is shown again only for a non-null response; the tier detail is shown
                // in either case.
                if (!RuntimeServices.EqualityOperator((object) this.responseData, (object) null))
                    this.panel.ShowPanel(this.responseData, this.panel.m_show_third_update);
                this.tierState = new TierHolder();
                this.tierState.tierPanel = this.panel.m_lobby_menu.GetRewardTierPanel();
                this.tierState.tierPanel.ShowDetail(this.purchaseData, this.level, this.amount, this.name);
                this.panel.m_lobby_menu.PushCallback(
                    new VoidCallback(new TierResetHandler(this.panel, this.tierState).ResetTier),
                    new AssetsLoadedCallable(new TierCollectionHandler(this.tierState).OnTierCollected));
                // With no response, the callback pair just pushed is popped again.
                if (RuntimeServices.EqualityOperator((object) this.responseData, (object) null))
                    this.panel.m_lobby_menu.PopCallback();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Wraps DownloadEnumerator, which reads a local image file into a sprite; the url field holds
    /// a disk path.
    /// </summary>
    [Serializable]
    internal sealed class DownloadGenerator : Boo.Lang.GenericGenerator<WWW>
    {
        internal string packageKey;
        internal string url;
        internal bool forceRefresh;
        internal DFPackagesPanel panel;

        public DownloadGenerator(string packageKey, string url, bool forceRefresh, DFPackagesPanel panel)
        {
            this.packageKey = packageKey;
            this.url = url;
            this.forceRefresh = forceRefresh;
            this.panel = panel;
        }

        public override IEnumerator<WWW> GetEnumerator()
        {
            return new DownloadEnumerator(this.packageKey, this.url, this.forceRefresh, this.panel);
        }

        [Serializable]
        internal sealed partial class DownloadEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, IEnumerator
        {
            internal WWW request;
            internal Texture2D texture;
            internal IconHolder iconHolder;
            internal string packageKey;
            internal string url;
            internal bool forceRefresh;
            internal DFPackagesPanel panel;

            public DownloadEnumerator(string packageKey, string url, bool forceRefresh, DFPackagesPanel panel)
            {
                this.packageKey = packageKey;
                this.url = url;
                this.forceRefresh = forceRefresh;
                this.panel = panel;
            }

            /// <summary>
            /// Loads a file through WWW and replaces the cached sprite for packageKey, cleaning up
            /// the old sprite and texture.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // Unless forced, an already cached sprite ends the routine without reading the
                // file.
                if (!this.forceRefresh && this.panel.package_res_sprite_dict.ContainsKey(this.packageKey))
                    return false;
                this.request = new WWW(new Uri(Path.GetFullPath(this.url)).AbsoluteUri);
                return Yield(2, this.request);
            resume2:
                if (string.IsNullOrEmpty(this.request.error))
                {
                    this.texture = this.request.texture;
                    this.iconHolder = new IconHolder();
                    // An existing sprite is first cleared from every view showing it, then its
                    // texture and sprite are destroyed, so no renderer keeps a destroyed object.
                    if (this.panel.package_res_sprite_dict.ContainsKey(this.packageKey))
                    {
                        this.iconHolder.icon = this.panel.package_res_sprite_dict[this.packageKey];
                        this.panel.m_object_pool.ForEachItem(new ItemBinder(new ClearSpriteHandler(this.iconHolder).ClearIconIfSame));
                        Object.Destroy(this.iconHolder.icon.texture);
                        Object.Destroy(this.iconHolder.icon);
                    }
                    // The sprite covers the whole texture with a centred pivot; for example, a 256
                    // by 128 texture gives a 256 by 128 sprite.
                    this.panel.package_res_sprite_dict[this.packageKey] = Sprite.Create(this.texture,
                        new Rect(0f, 0f, this.texture.width, this.texture.height), new Vector2(0.5f, 0.5f));
                    // The list is rebuilt only while the panel is visible and not in the
                    // ShowForPackage layout; LoadPackageEnumerator rebuilds that layout itself.
                    if (this.panel.visible_ && !this.panel.m_is_showing)
                        this.panel.update_item_list(null);
                }
                else
                    Debug.LogWarning((object) RuntimeServices.op_Addition(this.url, this.request.error));
                // The WWW request is disposed on both the success and the error path.
                this.request.Dispose();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Wraps IconLoadEnumerator, which downloads one image through CacheCleaner and tracks it in
    /// the loading list.
    /// </summary>
    [Serializable]
    internal sealed class IconLoadGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal string packageKey;
        internal bool forceRefresh;
        internal DFPackagesPanel panel;

        public IconLoadGenerator(string packageKey, bool forceRefresh, DFPackagesPanel panel)
        {
            this.packageKey = packageKey;
            this.forceRefresh = forceRefresh;
            this.panel = panel;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new IconLoadEnumerator(this.packageKey, this.forceRefresh, this.panel);
        }

        [Serializable]
        internal sealed partial class IconLoadEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal DownloadState downloadState;
            internal string packageKey;
            internal bool forceRefresh;
            internal DFPackagesPanel panel;

            public IconLoadEnumerator(string packageKey, bool forceRefresh, DFPackagesPanel panel)
            {
                this.packageKey = packageKey;
                this.forceRefresh = forceRefresh;
                this.panel = panel;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // An empty name or a download already in flight ends the routine at once; callers
                // that need the result poll resource_loading_list.
                if (string.IsNullOrEmpty(this.packageKey) || this.panel.resource_loading_list.Contains(this.packageKey))
                    return false;
                this.downloadState = new DownloadState();
                this.downloadState.packageKey = this.packageKey;
                this.downloadState.isRetry = this.forceRefresh;
                // The name is added before the download starts, and DownloadCompleteHandler
                // removes it when the result arrives.
                this.panel.resource_loading_list.Add(this.packageKey);
                // Yields the download Coroutine, so this routine finishes only after
                // CacheCleaner's routine does; the completion callback holds this download's own
                // DownloadState.
                return Yield(2, this.panel.StartCoroutine(CacheCleaner.DownloadTexture(this.packageKey,
                    EmbeddedResourceLoader.bxn(154324) != 0, 60f,
                    new ResultThunk(new DownloadCompleteHandler(this.downloadState, this.panel).OnDownloadComplete))));
            resume2:
                return YieldDefault(1);
            }
        }
    }
}
