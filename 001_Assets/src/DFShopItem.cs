/*
 * Fills one shop entry widget from a MissionData record. OnInitialize looks up the child widgets
 * by path once, stores them in fields and pins each to a fixed z depth. RefreshItem then reads the
 * record on every update and drives those widgets: the quantity shield, the shadow, the main icon
 * or reward item chosen by the record's type, the quantity label, the price text and currency
 * icon, the price colour and one of two countdown timers. RefreshItem depends on OnInitialize
 * having run, because the fields it writes to are assigned only there. The shadow, qty, item and
 * buy timer widgets are null-checked before use; the others are used directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

[System.Serializable]
public class DFShopItem : DFButton2 {
  /// <summary>
  /// Format codes loaded once in the constructor. name_format labels the shadow, qty_format labels
  /// the quantity shield and buy_price_format labels the price text in RefreshItem.
  /// </summary>
  private string name_format;
  private string qty_format;
  private string buy_price_format;
  /// <summary>
  /// Widgets resolved in OnInitialize. shadow, qty, item and buy_timer_object may stay null when
  /// their path lookup finds nothing, and RefreshItem checks them before use.
  /// </summary>
  private JObject shadow;
  private JDynamicText shadow_text;
  private JObject qty_shield;
  private JDynamicText qty_shield_text;
  private JSprite icon;
  private JDynamicText qty;
  private JObject buy_price;
  private JSprite buy_price_icon;
  private JDynamicText buy_price_text;
  /// <summary>
  /// Reward widget shown instead of the sprite icon for two record types: a reward dictionary, or a
  /// player looked up by the icon name.
  /// </summary>
  private DFRewardItem item;
  /// <summary>
  /// Container of the buy countdown. Its timer child is looked up only when the container exists,
  /// so buy_timer stays null whenever buy_timer_object is null.
  /// </summary>
  private JObject buy_timer_object;
  private JTimer buy_timer;

  /// <summary>
  /// Resolves the three format codes once per instance so that every RefreshItem call can reuse
  /// them.
  /// </summary>
  public DFShopItem() {
    name_format = SecondaryResourceLoader.bxs(221317);
    qty_format = SecondaryResourceLoader.bxs(221346);
    buy_price_format = SecondaryResourceLoader.bxs(221385);
  }

  /// <summary>
  /// Runs the base initialisation first, then caches every child widget that RefreshItem writes to.
  /// </summary>
  public override void OnInitialize() {
    base.OnInitialize();
    shadow = FindByPath(SecondaryResourceLoader.bxs(124183));
    if (shadow)
    {
        shadow_text = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(220435));
        // Only the z component of each widget's local position is replaced; x and y from the
        // layout are kept. This stacks the widgets at fixed loaded depths.
        Vector3 shadow_pos = shadow.cachedTransform.localPosition;
        shadow_pos.z = EmbeddedResourceLoader.ste(189405);
        shadow.cachedTransform.localPosition = shadow_pos;
    }
    qty_shield = FindByPath(SecondaryResourceLoader.bxs(220460));
    qty_shield_text = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(220489));
    // Unlike shadow, qty_shield is dereferenced without a check, so this path has to exist in the
    // widget tree.
    Vector3 qty_shield_pos = qty_shield.cachedTransform.localPosition;
    qty_shield_pos.z = EmbeddedResourceLoader.ste(189409);
    qty_shield.cachedTransform.localPosition = qty_shield_pos;
    icon = (JSprite)FindByPath(SecondaryResourceLoader.bxs(220524));
    Vector3 icon_pos = icon.cachedTransform.localPosition;
    icon_pos.z = EmbeddedResourceLoader.ste(189413);
    icon.cachedTransform.localPosition = icon_pos;
    qty = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(220543));
    if (qty)
    {
        Vector3 qty_pos = qty.cachedTransform.localPosition;
        qty_pos.z = EmbeddedResourceLoader.ste(189417);
        qty.cachedTransform.localPosition = qty_pos;
    }
    buy_price = FindByPath(SecondaryResourceLoader.bxs(220560));
    buy_price_text = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(220589));
    buy_price_icon = (JSprite)FindByPath(SecondaryResourceLoader.bxs(220624));
    Vector3 buy_price_pos = buy_price.cachedTransform.localPosition;
    buy_price_pos.z = EmbeddedResourceLoader.ste(189421);
    buy_price.cachedTransform.localPosition = buy_price_pos;
    // The buy timer container gets a loaded starting visibility here. RefreshItem later shows or
    // hides it for each record.
    buy_timer_object = FindByPath(SecondaryResourceLoader.bxs(220661));
    if (buy_timer_object)
    {
        buy_timer = (JTimer)buy_timer_object.FindChild(SecondaryResourceLoader.bxs(9791));
        buy_timer_object.SetVisible(EmbeddedResourceLoader.bxn(189425) != 0);
    }
    item = (DFRewardItem)FindByPath(SecondaryResourceLoader.bxs(220696));
  }

  /// <summary>
  /// Forwards the callable to the inherited __n1e41fa5a397c649fafed65ef, the same method
  /// DFSkillTreePanel uses to attach its button handlers.
  /// </summary>
  public override void SetCallback(Boo.Lang.ICallable call_directly) {
    __n1e41fa5a397c649fafed65ef(call_directly);
  }

  /// <summary>
  /// Rewrites every widget from sid on each call, so sprites, offsets, scales and visibility left
  /// by a previous record are overwritten, not accumulated. The record's type string from
  /// sid.__n4bf5122f344554c53bde2ebb is compared in three places: to pick the icon, to pick the
  /// quantity text and to pick the timer.
  /// </summary>
  public virtual void RefreshItem(MissionData sid) {
    // Stays at its default of zero unless the timer label is found and measured. The timer
    // background offset is computed from it either way.
    Vector2 timer_size = default(Vector2);
    // This one flag controls the quantity shield and its text, and it is also combined with the
    // shadow flag below.
    bool is_m = sid.__n01ba4719c80b6fe911b091a7();
    qty_shield.SetVisible(is_m);
    string[] qty_shield_args = new string[EmbeddedResourceLoader.bxn(189429)];
    qty_shield_args[EmbeddedResourceLoader.bxn(189433)] = sid.__n2b4c342f5433ebe591a1da77().ToString();
    qty_shield_text.SetStringCode(qty_format, qty_shield_args);
    qty_shield_text.SetVisible(is_m);
    if (shadow)
    {
        // The shadow shows only when the record's own flag is set and is_m matches a loaded value.
        // This ties the shadow's visibility to the shield's flag.
        bool show_shadow = sid.__nffe679bb831c95b67dc17819();
        if (show_shadow) show_shadow = (is_m ? 1 : 0) == EmbeddedResourceLoader.bxn(189437);
        shadow.SetVisible(show_shadow);
        shadow_text.SetStringCode(name_format);
    }
    // A non-null icon name from the record overrides the type-based icon choice. Only the null
    // case looks at the record's type.
    string cur_icon_name = sid.__ne52d9c508c502347344d8c07();
    // The reward item and the icon both start from loaded visibility values. Each branch below
    // then sets the widget it uses.
    if (item) item.SetVisible(EmbeddedResourceLoader.bxn(189441) != 0);
    icon.SetVisible(EmbeddedResourceLoader.bxn(189445) != 0);
    // Set only by the prefixed-key branch below. Later, the quantity label shows an item-specific
    // text only when this value is non-empty.
    string cur_item_id = null;
    if (cur_icon_name == null)
    {
        if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(9248))
        {
            // Icon tier: the amount is divided by a loaded step and clamped between loaded bounds.
            // The result is appended to a sprite name prefix, so each range of amounts maps to one
            // numbered sprite.
            int amount = sid.__n68aa2e2ee5dff96e3355e6c7() / EmbeddedResourceLoader.bxn(189449);
            if (amount < EmbeddedResourceLoader.bxn(189453)) amount = EmbeddedResourceLoader.bxn(189457);
            if (amount > EmbeddedResourceLoader.bxn(189461)) amount = EmbeddedResourceLoader.bxn(189465);
            icon.SetSprite5(SecondaryResourceLoader.bxs(220717) + amount);
            icon.SetVisible(EmbeddedResourceLoader.bxn(189469) != 0);
        }
        else if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(9257))
        {
            // Two-stage tiering. The amount is first divided by a coarse divisor. If the result is
            // under a threshold, it is recomputed with a finer divisor and clamped; otherwise it
            // falls into one of two fixed tiers chosen by a second threshold. The chosen number is
            // appended to the sprite prefix.
            int amount = sid.__n68aa2e2ee5dff96e3355e6c7() / EmbeddedResourceLoader.bxn(189473);
            if (amount < EmbeddedResourceLoader.bxn(189477)) {
                amount = sid.__n68aa2e2ee5dff96e3355e6c7() / EmbeddedResourceLoader.bxn(189481);
                if (amount < EmbeddedResourceLoader.bxn(189485)) amount = EmbeddedResourceLoader.bxn(189489);
                if (amount >= EmbeddedResourceLoader.bxn(189493)) amount = EmbeddedResourceLoader.bxn(189497);
            }
            else if (amount < EmbeddedResourceLoader.bxn(189501)) amount = EmbeddedResourceLoader.bxn(189505);
            else amount = EmbeddedResourceLoader.bxn(189509);
            icon.SetSprite5(SecondaryResourceLoader.bxs(220746) + amount);
            icon.SetVisible(EmbeddedResourceLoader.bxn(189513) != 0);
        }
        else if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(94377))
        {
            icon.SetSprite5(SecondaryResourceLoader.bxs(220773));
            icon.SetVisible(EmbeddedResourceLoader.bxn(189517) != 0);
        }
        else if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(99734))
        {
            // This type shows the reward item, filled from the record's dictionary, instead of the
            // sprite icon. When there is no item widget, neither is shown.
            if (item)
            {
                item.SetSizeScale(EmbeddedResourceLoader.ste(189521));
                item.SetReward(sid.__ne77b9a9ae9e30b0dbdb6f510());
                item.SetPosition(new Vector4(EmbeddedResourceLoader.ste(189525), EmbeddedResourceLoader.ste(189529), EmbeddedResourceLoader.bxn(189533), EmbeddedResourceLoader.bxn(189537)));
                item.SetVisible(EmbeddedResourceLoader.bxn(189541) != 0);
            }
        }
        else if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(220802))
        {
            // Only the first key of the record's dictionary is inspected, in the dictionary's
            // enumeration order. When that key starts with the expected prefix, the rest of the
            // key becomes cur_item_id and a generic sprite is shown.
            Dictionary<string, object> dictionary = sid.__ne77b9a9ae9e30b0dbdb6f510();
            if (dictionary != null)
            {
                List<string> keys = new List<string>(dictionary.Keys);
                if (keys.Count > EmbeddedResourceLoader.bxn(189545))
                {
                    string first_key = keys[EmbeddedResourceLoader.bxn(189549)];
                    if (first_key.Substring(EmbeddedResourceLoader.bxn(189553), EmbeddedResourceLoader.bxn(189557)) == SecondaryResourceLoader.bxs(174309))
                    {
                        cur_item_id = first_key.Substring(EmbeddedResourceLoader.bxn(189561));
                        icon.SetSprite5(SecondaryResourceLoader.bxs(220823));
                        icon.SetVisible(EmbeddedResourceLoader.bxn(189565) != 0);
                    }
                }
            }
        }
        else icon.SetVisible(EmbeddedResourceLoader.bxn(189569) != 0);
    }
    else
    {
        // A record of this type whose icon name starts with the expected prefix shows a player
        // through the reward item. The part of the name after the prefix is looked up as a player
        // profile.
        if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(99747)
            && cur_icon_name.Substring(EmbeddedResourceLoader.bxn(189573), EmbeddedResourceLoader.bxn(189577)) == SecondaryResourceLoader.bxs(4786)
            && item != null)
        {
            item.SetVisible(EmbeddedResourceLoader.bxn(189581) != 0);
            // Rarity falls back to a loaded default when no profile is found, so ShowPlayer always
            // receives a value.
            int rarity = EmbeddedResourceLoader.bxn(189585);
            PlayerProfile profile = DataManager.fej().__nab897fbdedfa502b2d839b6a(cur_icon_name.Substring(EmbeddedResourceLoader.bxn(189589)));
            if (profile != null) rarity = profile.__nffe679bb831c95b67dc17819();
            item.SetSizeScale(EmbeddedResourceLoader.ste(189593));
            item.ShowPlayer(rarity);
            icon.SetVisible(EmbeddedResourceLoader.bxn(189597) != 0);
        }
        else
        {
            // Any other icon name is used directly as the sprite name.
            icon.SetSprite5(cur_icon_name);
            icon.SetVisible(EmbeddedResourceLoader.bxn(189601) != 0);
        }
    }
    // A non-null label from the record is shown as it is. Only a null label lets the record's type
    // decide the quantity text.
    string qty_label = sid.__nbeead77994cf573341ec17b5();
    if (qty_label == null)
    {
        if (qty != null)
        {
            // The position is reset on every refresh because the item-id branch below moves the
            // label. Without the reset, that position would carry over to the next record.
            qty.SetPosition(new Vector4(EmbeddedResourceLoader.ste(189605), EmbeddedResourceLoader.bxn(189609), EmbeddedResourceLoader.bxn(189613), EmbeddedResourceLoader.bxn(189617)));
            if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(9248))
            {
                qty.SetVisible(EmbeddedResourceLoader.bxn(189621) != 0);
                string[] gold_args = new string[EmbeddedResourceLoader.bxn(189625)];
                gold_args[EmbeddedResourceLoader.bxn(189629)] = sid.__n68aa2e2ee5dff96e3355e6c7().ToString();
                qty.SetStringCode(SecondaryResourceLoader.bxs(220862), gold_args);
            }
            else if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(9257))
            {
                qty.SetVisible(EmbeddedResourceLoader.bxn(189633) != 0);
                string[] coin_args = new string[EmbeddedResourceLoader.bxn(189637)];
                coin_args[EmbeddedResourceLoader.bxn(189641)] = sid.__n68aa2e2ee5dff96e3355e6c7().ToString();
                qty.SetStringCode(SecondaryResourceLoader.bxs(220909), coin_args);
            }
            else if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(94377))
            {
                qty.SetVisible(EmbeddedResourceLoader.bxn(189645) != 0);
                string[] other_args = new string[EmbeddedResourceLoader.bxn(189649)];
                other_args[EmbeddedResourceLoader.bxn(189653)] = sid.__n68aa2e2ee5dff96e3355e6c7().ToString();
                qty.SetStringCode(SecondaryResourceLoader.bxs(220954), other_args);
            }
            else if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(220802) && !string.IsNullOrEmpty(cur_item_id))
            {
                // Requires cur_item_id from the icon step. An item-id record whose first key
                // lacked the prefix falls through to the final else and hides the label.
                qty.SetVisible(EmbeddedResourceLoader.bxn(189657) != 0);
                qty.SetPosition(new Vector4(EmbeddedResourceLoader.ste(189661), EmbeddedResourceLoader.bxn(189665), EmbeddedResourceLoader.bxn(189669), EmbeddedResourceLoader.bxn(189673)));
                qty.SetStringCode(SecondaryResourceLoader.bxs(216075) + cur_item_id);
            }
            else qty.SetVisible(EmbeddedResourceLoader.bxn(189677) != 0);
        }
    }
    else if (qty != null)
    {
        qty.SetVisible(EmbeddedResourceLoader.bxn(189681) != 0);
        qty.SetStringCode(qty_label);
    }
    // This label value also overrides the price text and clears the quantity text. It takes
    // precedence over both store pricing and numeric pricing.
    if (qty_label == SecondaryResourceLoader.bxs(99764))
    {
        buy_price_text.SetStringCode(SecondaryResourceLoader.bxs(221003));
        qty.SetStringCode(string.Empty);
    }
    else if (sid.__n36a9e7f1c95b82ffb99743e0())
    {
        // Store-priced records ask HiveBinder for a product price by product id. If the answer is
        // empty, the record's numeric price is used instead, with a suffix string as the second
        // format argument.
        if (!string.IsNullOrEmpty(HiveBinder.instance().get_product_price(sid.__n67586e98fad27da0b9968bc0())))
        {
            string[] store_args = new string[EmbeddedResourceLoader.bxn(189685)];
            store_args[EmbeddedResourceLoader.bxn(189689)] = HiveBinder.instance().get_product_price(sid.__n67586e98fad27da0b9968bc0());
            store_args[EmbeddedResourceLoader.bxn(189693)] = string.Empty;
            buy_price_text.SetStringCode(buy_price_format, store_args);
        }
        else
        {
            string[] fallback_args = new string[EmbeddedResourceLoader.bxn(189697)];
            fallback_args[EmbeddedResourceLoader.bxn(189701)] = sid.__nca358758f6d27e6cf4527293().ToString();
            fallback_args[EmbeddedResourceLoader.bxn(189705)] = SecondaryResourceLoader.bxs(221048);
            buy_price_text.SetStringCode(buy_price_format, fallback_args);
        }
    }
    else
    {
        string[] price_args = new string[EmbeddedResourceLoader.bxn(189709)];
        price_args[EmbeddedResourceLoader.bxn(189713)] = sid.__nca358758f6d27e6cf4527293().ToString();
        price_args[EmbeddedResourceLoader.bxn(189717)] = string.Empty;
        buy_price_text.SetStringCode(buy_price_format, price_args);
    }
    // Offset, scale and base sprite are reset before the currency branches because some branches
    // change the offset or scale. Without this reset, those values would persist into later
    // records.
    buy_price_icon.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(189721), EmbeddedResourceLoader.bxn(189725)));
    buy_price_icon.SetScale(new Vector3(EmbeddedResourceLoader.bxn(189729), EmbeddedResourceLoader.bxn(189733), EmbeddedResourceLoader.bxn(189737)));
    buy_price_icon.SetSprite4(SpriteCache.pub().__n8f11b05da785e43e713d0377(), SecondaryResourceLoader.bxs(8313));
    // The currency type read from the record selects the price icon sprite. Two of the branches
    // also change the offset or scale.
    if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(9257))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221051));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189741) != 0);
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(212562))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221066));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189745) != 0);
        buy_price_icon.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(189749), EmbeddedResourceLoader.bxn(189753)));
        buy_price_icon.SetScale(new Vector3(EmbeddedResourceLoader.bxn(189757), EmbeddedResourceLoader.bxn(189761), EmbeddedResourceLoader.bxn(189765)));
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(213445))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221087));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189769) != 0);
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(213519))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221114));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189773) != 0);
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(213597))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221143));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189777) != 0);
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(213673))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221172));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189781) != 0);
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(213749))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221203));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189785) != 0);
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(109208))
    {
        buy_price_icon.SetSprite5(SecondaryResourceLoader.bxs(221236));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189789) != 0);
        buy_price_icon.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(189793), EmbeddedResourceLoader.bxn(189797)));
    }
    else if (sid.__nbd4fc42a21f1f860a1030e6e() != null
        && sid.__nbd4fc42a21f1f860a1030e6e().Length > EmbeddedResourceLoader.bxn(189801)
        && sid.__nbd4fc42a21f1f860a1030e6e().Substring(EmbeddedResourceLoader.bxn(189805), EmbeddedResourceLoader.bxn(189809)) == SecondaryResourceLoader.bxs(113544))
    {
        buy_price_icon.SetSprite4(SpriteCache.pub().__n4bf5122f344554c53bde2ebb(), SecondaryResourceLoader.bxs(96446) + sid.__nbd4fc42a21f1f860a1030e6e());
        buy_price_icon.SetScale(new Vector3(EmbeddedResourceLoader.bxn(189813), EmbeddedResourceLoader.bxn(189817), EmbeddedResourceLoader.bxn(189821)));
        buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189825) != 0);
    }
    else buy_price_icon.SetVisible(EmbeddedResourceLoader.bxn(189829) != 0);
    // The price text colour follows a separate record flag and does not depend on the currency.
    if (sid.__n084fed08b978af4d7d196a74())
    {
        buy_price_text.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(189833), EmbeddedResourceLoader.bxn(189837), EmbeddedResourceLoader.bxn(189841)));
    }
    else
    {
        buy_price_text.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(189845), EmbeddedResourceLoader.bxn(189849), EmbeddedResourceLoader.bxn(189853)));
    }
    // This record type finds its timer by path on every refresh instead of using the cached
    // buy_timer. It also hides the quantity label.
    if (sid.__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(99747))
    {
        JTimer timer = (JTimer)FindByPath(SecondaryResourceLoader.bxs(221257));
        if (timer) timer.SetEndTime(sid.__n452ba1ddef80246c48be7690());
        JDynamicText timer_length_label = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(145255));
        // The length label concatenates two string-table lookups of values from the record.
        if (timer_length_label) timer_length_label.SetText(StringTable2.rki(sid.__nef6cbd2161eaea7943ce8693()) + StringTable2.rki(sid.__n9d1e0e2d9459d06523ad13e2()));
        JObject timer_bg = FindByPath(SecondaryResourceLoader.bxs(221280));
        if (timer_bg)
        {
            JDynamicText timer_bg_label = (JDynamicText)timer_bg.FindChild(SecondaryResourceLoader.bxs(9791));
            if (timer_bg_label)
            {
                timer_bg_label.SetText(sid.__nab897fbdedfa502b2d839b6a());
                // The background width is the measured text width plus a loaded padding, so the
                // background grows with the label.
                timer_size = timer_bg_label.MeasureText();
                timer_bg.SetSize(new Vector4(EmbeddedResourceLoader.bxn(189857), EmbeddedResourceLoader.bxn(189861), timer_size.x + EmbeddedResourceLoader.bxn(189865), EmbeddedResourceLoader.bxn(189869)));
            }
            // This offset uses timer_size even when the label was not found. In that case the
            // width term is zero and only the loaded constants remain.
            timer_bg.SetOffset(new Vector2(timer_size.x / EmbeddedResourceLoader.ste(189873) + EmbeddedResourceLoader.bxn(189877) - EmbeddedResourceLoader.bxn(189881), EmbeddedResourceLoader.bxn(189885)));
        }
        if (qty) qty.SetVisible(EmbeddedResourceLoader.bxn(189889) != 0);
    }
    else if (sid.__n9652595f37edd08c51dfa265() && buy_timer)
    {
        // Reached only when the record's timer flag is set and buy_timer was found in
        // OnInitialize. Every other record hides the container, if one exists.
        buy_timer_object.SetVisible(EmbeddedResourceLoader.bxn(189893) != 0);
        buy_timer.SetEndTime(sid.__n452ba1ddef80246c48be7690());
    }
    else if (buy_timer_object) buy_timer_object.SetVisible(EmbeddedResourceLoader.bxn(189897) != 0);
  }
}
