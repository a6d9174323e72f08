using System;

namespace Core
{
    [Serializable]
    public sealed class ProgressTracker
    {
        [NonSerialized]
        private static ProgressTracker _mInstance;

        private MissionData _mMission;

        private string _mName;

        private int _mIndex;

        private string _mLabel;

        private Boo.Lang.ICallable _mCallback;

        private string _mTitle;

        private string _mDescription;

        private string _mIcon;

        private float[] _mWeights;

        public ProgressTracker()
        {
            float[] weights = new float[EmbeddedResourceLoader.bxn(122062)];
            EmbeddedResourceLoader.bxn(weights, 122066);
            _mWeights = weights;
        }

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
