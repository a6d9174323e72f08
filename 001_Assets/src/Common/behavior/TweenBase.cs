namespace Core {
    [System.Serializable]
    public partial class TweenBase {
		protected JObject target;
		float fElapsed_;
		bool activate_;
		Boo.Lang.ICallable done_func_;
		float previous_time_;
        bool is_done_;
    }
}
