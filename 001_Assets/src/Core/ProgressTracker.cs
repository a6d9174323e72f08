/*
 * Shop pricing and purchases, run through one shared instance created on first use. Prices come
 * from HiveBinder, either by product id or by a tier index into HiveBinder.android_products. A
 * purchase first finds the mission among DataManager's shop items. Store items go through
 * BuyProduct, which subscribes to HiveBinder's static purchase events and waits for a result.
 * Other items go straight to a DFNetwork item request. Every failure is reported to the caller's
 * callback as one array of error, status and data.
 */
using System;

namespace Core
{
    [Serializable]
    public sealed class ProgressTracker
    {
        /// <summary>
        /// Created by the first jpv call and returned by every later one.
        /// </summary>
        [NonSerialized]
        private static ProgressTracker _mInstance;

        /// <summary>
        /// The last mission found by PurchaseMission; _mIndex keeps its id.
        /// </summary>
        private MissionData _mMission;

        /// <summary>
        /// _mName, _mLabel and _mCallback describe the one pending store purchase. OnPaid checks
        /// the product id against _mName, claims _mLabel from DFNetwork and answers _mCallback. A
        /// new BuyProduct overwrites all three, so an earlier pending caller is never answered.
        /// </summary>
        private string _mName;

        private int _mIndex;

        private string _mLabel;

        private Boo.Lang.ICallable _mCallback;

        private string _mTitle;

        private string _mDescription;

        private string _mIcon;

        private float[] _mWeights;

        /// <summary>
        /// The length of the weights array comes from one EmbeddedResourceLoader.bxn call and its
        /// values from another.
        /// </summary>
        public ProgressTracker()
        {
            float[] weights = new float[EmbeddedResourceLoader.bxn(122062)];
            EmbeddedResourceLoader.bxn(weights, 122066);
            _mWeights = weights;
        }

        public static ProgressTracker jpv()
        {
            if (_mInstance == null)
            {
                _mInstance = new ProgressTracker();
            }
            return _mInstance;
        }

        public static ProgressTracker GetInstance() { return jpv(); }

        public string __n9652595f37edd08c51dfa265(string productId)
        {
            return HiveBinder.instance().get_product_price(productId);
        }

        /// <summary>
        /// When the costume's first check passes, the price comes from the store for the product id
        /// it returns. Otherwise GetPrice is formatted into a localized template string.
        /// </summary>
        public string __n9652595f37edd08c51dfa265(PlayerProfile costume)
        {
            if (costume.__nb78167cb0250ed250cfae441())
            {
                return __n9652595f37edd08c51dfa265(costume.__n356b8eaab7a7e25e347266a8());
            }
            return string.Format(LocaleSettings.ens().GetString(SecondaryResourceLoader.bxs(122063)), costume.GetPrice());
        }

        /// <summary>
        /// A null or empty id gives 0 without asking HiveBinder; otherwise the store's USD price is
        /// cast to float.
        /// </summary>
        public float __n8f11b05da785e43e713d0377(string productId)
        {
            return string.IsNullOrEmpty(productId) ? 0f : (float)HiveBinder.instance().get_usd_price(productId);
        }

        /// <summary>
        /// A tier that is negative or past the end gives 0. With three products, tier 3 gives 0 and
        /// tier 2 prices the last one.
        /// </summary>
        public float __n4bf5122f344554c53bde2ebb(int tier)
        {
            if (tier < 0 || tier >= HiveBinder.android_products.Count)
            {
                return 0f;
            }
            return __n8f11b05da785e43e713d0377(HiveBinder.android_products[tier]);
        }

        /// <summary>
        /// Scans the shop items in order, skipping null slots, and returns the first item whose
        /// GetId matches; returns null if none does.
        /// </summary>
        public MissionData GetMission(int id)
        {
            MissionData[] items = DataManager.fej().GetShopItems();
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != null && items[i].GetId() == id)
                {
                    return items[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Gives an empty string when no mission has the id; otherwise gives the localized text for
        /// the mission's name key.
        /// </summary>
        public string GetMissionName(int id)
        {
            MissionData mission = GetMission(id);
            return mission == null ? string.Empty : LocaleSettings.ens().GetString(mission.GetName());
        }

        /// <summary>
        /// An unknown id is answered at once with an error and status 0. Otherwise the mission is
        /// remembered. If its check passes, it is bought through the store with the id text as the
        /// item key. If not, it is requested directly from DFNetwork with the id text and 1.
        /// </summary>
        public void PurchaseMission(int id, Boo.Lang.ICallable callback)
        {
            MissionData mission = GetMission(id);
            if (mission == null)
            {
                Answer(callback, SecondaryResourceLoader.bxs(122048), 0, null);
                return;
            }
            _mMission = mission;
            _mIndex = id;
            if (mission.__n36a9e7f1c95b82ffb99743e0())
            {
                BuyProduct(mission.__n67586e98fad27da0b9968bc0(), id.ToString(), callback);
                return;
            }
            DFNetwork.GetInstance().RequestItemAltCoroutine(id.ToString(), 1, DFNetwork.EXCEPTION_CB, callback);
        }

        /// <summary>
        /// Accepts any id object and converts it with DefaultOptions.cle before the typed purchase.
        /// </summary>
        public void RequestPurchase(object id, Boo.Lang.ICallable callback)
        {
            PurchaseMission(DefaultOptions.cle(id), callback);
        }

        /// <summary>
        /// An empty product id skips the store, and the package is requested from DFNetwork at
        /// once. Otherwise the package id becomes the item key that is claimed after payment.
        /// </summary>
        public void __n01ba4719c80b6fe911b091a7(string packageId, string productId, Boo.Lang.ICallable callback)
        {
            if (string.IsNullOrEmpty(productId))
            {
                DFNetwork.GetInstance().RequestItemCoroutine(packageId, 1, DFNetwork.EXCEPTION_CB, callback);
                return;
            }
            BuyProduct(productId, packageId, callback);
        }

        /// <summary>
        /// The costume id becomes its decimal text, so 42 is sent as the package id "42".
        /// </summary>
        public void __ndbc1b4c900ffe48d575b5da5(int costumeId, string productId, Boo.Lang.ICallable callback)
        {
            __n01ba4719c80b6fe911b091a7(costumeId.ToString(), productId, callback);
        }

        /// <summary>
        /// The delegates currently subscribed to HiveBinder's static events, kept so
        /// ClearStoreHandlers removes exactly these.
        /// </summary>
        private HiveBinder.HivePurchaseCallBack _mPaid;

        private HiveBinder.HiveLogoutCallBack _mUnpaid;

        /// <summary>
        /// An empty product id is answered with an error, and nothing is subscribed. Old handlers
        /// are cleared before new ones are added, so at most one pair is ever subscribed, and a
        /// store result reaches only the latest purchase.
        /// </summary>
        private void BuyProduct(string productId, string itemKey, Boo.Lang.ICallable callback)
        {
            if (string.IsNullOrEmpty(productId))
            {
                Answer(callback, SecondaryResourceLoader.bxs(122052), 0, null);
                return;
            }
            ClearStoreHandlers();
            _mName = productId;
            _mLabel = itemKey;
            _mCallback = callback;
            _mPaid = new HiveBinder.HivePurchaseCallBack(OnPaid);
            _mUnpaid = new HiveBinder.HiveLogoutCallBack(OnUnpaid);
            HiveBinder.purchase_cb += _mPaid;
            HiveBinder.purchase_fail_cb += _mUnpaid;
            // Handlers are attached before purchase is called, so a result raised during the call
            // still reaches them.
            HiveBinder.purchase(productId);
        }

        /// <summary>
        /// Handlers are removed first so each store result is handled once. A result for another
        /// product, or with an empty receipt, is answered as a failure. Otherwise the item is
        /// requested from DFNetwork under _mLabel, and only then is the store transaction finished.
        /// </summary>
        private void OnPaid(string pid, string receipt, string signature)
        {
            ClearStoreHandlers();
            if (pid != _mName || string.IsNullOrEmpty(receipt))
            {
                Answer(_mCallback, SecondaryResourceLoader.bxs(122056), 0, null);
                return;
            }
            DFNetwork.GetInstance().RequestItemCoroutine(_mLabel, 1, DFNetwork.EXCEPTION_CB, _mCallback);
            HiveBinder.inapp_finish();
        }

        /// <summary>
        /// On a store failure, unsubscribes and answers the pending callback with an error and
        /// status 0.
        /// </summary>
        private void OnUnpaid()
        {
            ClearStoreHandlers();
            Answer(_mCallback, SecondaryResourceLoader.bxs(122056), 0, null);
        }

        /// <summary>
        /// Can run with nothing subscribed, because null fields skip removal; both fields are
        /// always null afterwards.
        /// </summary>
        private void ClearStoreHandlers()
        {
            if (_mPaid != null)
            {
                HiveBinder.purchase_cb -= _mPaid;
            }
            if (_mUnpaid != null)
            {
                HiveBinder.purchase_fail_cb -= _mUnpaid;
            }
            _mPaid = null;
            _mUnpaid = null;
        }

        /// <summary>
        /// The callback gets one object array of error, status and data in that order; a null
        /// callback is skipped.
        /// </summary>
        private static void Answer(Boo.Lang.ICallable callback, object error, int status, System.Collections.Generic.Dictionary<string, object> data)
        {
            if (callback != null)
            {
                callback.Call(new object[] { error, status, data });
            }
        }

        /// <summary>
        /// Holds a name and a callback. ScriptEntry has the same shape, and TrackerLink, ScriptLink
        /// and PairLink pair a tracker with an entry or a NamePair.
        /// </summary>
        [Serializable]
        internal sealed class ActionEntry
        {
            internal string name;

            internal Boo.Lang.ICallable callback;

            public ActionEntry()
            {
            }
        }

        [Serializable]
        internal sealed class ScriptEntry
        {
            internal string name;

            internal Boo.Lang.ICallable callback;

            public ScriptEntry()
            {
            }
        }

        [Serializable]
        internal sealed class NamePair
        {
            internal string first;

            internal string second;

            public NamePair()
            {
            }
        }

        [Serializable]
        internal sealed class TrackerLink
        {
            internal ProgressTracker tracker;

            internal ActionEntry entry;

            public TrackerLink(ProgressTracker tracker, ActionEntry entry)
            {
                this.tracker = tracker;
                this.entry = entry;
            }
        }

        [Serializable]
        internal sealed class ScriptLink
        {
            internal ScriptEntry entry;

            internal ProgressTracker tracker;

            public ScriptLink(ScriptEntry entry, ProgressTracker tracker)
            {
                this.entry = entry;
                this.tracker = tracker;
            }
        }

        [Serializable]
        internal sealed class PairLink
        {
            internal ProgressTracker tracker;

            internal NamePair pair;

            public PairLink(ProgressTracker tracker, NamePair pair)
            {
                this.tracker = tracker;
                this.pair = pair;
            }
        }
    }
}
