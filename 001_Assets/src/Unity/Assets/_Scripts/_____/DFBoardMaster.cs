public partial class DFBoardMaster : JObject {
}
