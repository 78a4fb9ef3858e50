namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// 権限設定の一覧に使うデータグリッド。DataGrid の機能をそのまま使う。
	/// </summary>
	public class DataGridEx : System.Windows.Forms.DataGrid
	{
	}
}
