/*
 * Runs a camera search dialog on top of a SearchCameraCls instance that reports back from its own
 * threads. Loading the form starts a search. Each discovered camera arrives through
 * DiscoveryCamera as a checked row, and SearchCompletion then re-enables the buttons. An IP change
 * runs OneEditSend on a thread-pool thread and returns through EditResult. Each cross-thread call
 * is marshalled to the UI thread with BeginInvoke via PostToForm. Add collects the addresses of
 * the checked rows, and callers read them from SelectedAddresses after the dialog closes with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// カメラ検索ダイアログ。SearchCameraCls で LAN 上のカメラを探して一覧表示し、
	/// 選択したカメラの IP アドレス変更と、カメラ設定画面への追加（OK）を行う。
	/// </summary>
	public class SearchCameraForm : Form
	{
		private ListView listView1;
		private ColumnHeader columnMAC;
		private ColumnHeader columnIP;
		private Label lbl_Status;
		private Label lbl_IP;
		private TextBox txt_IP;
		private Button btn_Search;
		private Button btn_Edit;
		private Button btn_OK;
		private Button btn_Cancel;

		/// <summary>
		/// The form passes itself to this object, which calls DiscoveryCamera and SearchCompletion
		/// on it. StartSearch replaces the object when its Status is Error.
		/// </summary>
		private SearchCameraCls m_pSearch;
		/// <summary>
		/// Filled only by the Add button, so it holds nothing after Cancel.
		/// </summary>
		private ArrayList m_SelectedAddresses = new ArrayList();

		public SearchCameraForm()
		{
			InitializeComponent();
			m_pSearch = new SearchCameraCls(this);
		}

		private void InitializeComponent()
		{
			this.listView1 = new ListView();
			this.columnMAC = new ColumnHeader();
			this.columnIP = new ColumnHeader();
			this.lbl_Status = new Label();
			this.lbl_IP = new Label();
			this.txt_IP = new TextBox();
			this.btn_Search = new Button();
			this.btn_Edit = new Button();
			this.btn_OK = new Button();
			this.btn_Cancel = new Button();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnMAC, this.columnIP });
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new Point(12, 12);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(376, 220);
			this.listView1.TabIndex = 0;
			this.listView1.View = View.Details;
			this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
			this.columnMAC.Text = "MAC Address";
			this.columnMAC.Width = 180;
			this.columnIP.Text = "IP Address";
			this.columnIP.Width = 170;
			// 
			// lbl_Status
			// 
			this.lbl_Status.Location = new Point(12, 240);
			this.lbl_Status.Name = "lbl_Status";
			this.lbl_Status.Size = new Size(376, 18);
			this.lbl_Status.TabIndex = 1;
			// 
			// lbl_IP
			// 
			this.lbl_IP.Location = new Point(12, 266);
			this.lbl_IP.Name = "lbl_IP";
			this.lbl_IP.Size = new Size(80, 20);
			this.lbl_IP.TabIndex = 2;
			this.lbl_IP.Text = "IP Address";
			// 
			// txt_IP
			// 
			this.txt_IP.Location = new Point(96, 264);
			this.txt_IP.MaxLength = 15;
			this.txt_IP.Name = "txt_IP";
			this.txt_IP.Size = new Size(176, 20);
			this.txt_IP.TabIndex = 3;
			// 
			// btn_Edit
			// 
			this.btn_Edit.Enabled = false;
			this.btn_Edit.Location = new Point(284, 262);
			this.btn_Edit.Name = "btn_Edit";
			this.btn_Edit.Size = new Size(104, 24);
			this.btn_Edit.TabIndex = 4;
			this.btn_Edit.Text = "Change IP";
			this.btn_Edit.Click += new EventHandler(this.btn_Edit_Click);
			// 
			// btn_Search
			// 
			this.btn_Search.Location = new Point(12, 300);
			this.btn_Search.Name = "btn_Search";
			this.btn_Search.Size = new Size(88, 24);
			this.btn_Search.TabIndex = 5;
			this.btn_Search.Text = "Search";
			this.btn_Search.Click += new EventHandler(this.btn_Search_Click);
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new Point(204, 300);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(88, 24);
			this.btn_OK.TabIndex = 6;
			this.btn_OK.Text = "Add";
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Location = new Point(300, 300);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(88, 24);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
			// 
			// SearchCameraForm
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(400, 336);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Search);
			this.Controls.Add(this.btn_Edit);
			this.Controls.Add(this.txt_IP);
			this.Controls.Add(this.lbl_IP);
			this.Controls.Add(this.lbl_Status);
			this.Controls.Add(this.listView1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchCameraForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Camera search";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// チェックされたカメラの IP アドレス（OK で閉じたとき）。
		/// </summary>
		public IPAddress[] SelectedAddresses
		{
			// Copies the list into a new typed array on each read.
			get { return (IPAddress[])m_SelectedAddresses.ToArray(typeof(IPAddress)); }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			StartSearch();
		}

		private void StartSearch()
		{
			// IP アドレス変更に失敗（Error）した SearchCameraCls は検索も変更も受け付けないので作り直す
			if (m_pSearch.Status == SearchCameraCls.SearchStatus.Error)
			{
				m_pSearch = new SearchCameraCls(this);
			}
			// The search object and the list are both cleared before a new search, so rows from an
			// earlier search do not remain. If Search returns false, the buttons and status text
			// are left as they were.
			m_pSearch.Clear();
			listView1.Items.Clear();
			if (m_pSearch.Search())
			{
				lbl_Status.Text = "Searching...";
				btn_Search.Enabled = false;
				btn_Edit.Enabled = false;
			}
		}

		/// <summary>
		/// SearchCameraCls の受信スレッドから呼ばれる：見つかったカメラを一覧に加える。
		/// </summary>
		public void DiscoveryCamera(string mac, IPAddress ip)
		{
			// On the search thread this re-posts the same call to the UI thread and returns; the
			// row is added in that second call.
			if (this.InvokeRequired)
			{
				PostToForm(new DiscoveryCamera(DiscoveryCamera), new object[] { mac, ip });
				return;
			}
			ListViewItem item = new ListViewItem(new string[] { mac, ip.ToString() });
			// New rows start checked, so Add includes every found camera unless the user unchecks
			// it.
			item.Checked = true;
			listView1.Items.Add(item);
		}

		/// <summary>
		/// SearchCameraCls の送信スレッドから呼ばれる：検索終了。
		/// </summary>
		public void SearchCompletion()
		{
			if (this.InvokeRequired)
			{
				PostToForm(new SearchCompletion(SearchCompletion), new object[0]);
				return;
			}
			lbl_Status.Text = string.Format("{0} camera(s) found.", listView1.Items.Count);
			btn_Search.Enabled = true;
			// Change IP comes back only if a row is still selected.
			btn_Edit.Enabled = listView1.SelectedItems.Count > 0;
		}

		/// <summary>
		/// 検索スレッドからの通知を画面のスレッドへ渡す（閉じた後の通知は捨てる）。
		/// </summary>
		private void PostToForm(Delegate method, object[] args)
		{
			try
			{
				// Notices that arrive after the form is disposed, or before its handle exists, are
				// dropped. The catch covers the handle being destroyed between this check and
				// BeginInvoke.
				if (!this.IsDisposed && this.IsHandleCreated)
				{
					this.BeginInvoke(method, args);
				}
			}
			catch (InvalidOperationException)
			{
			}
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				// Copies the selected camera's current IP into the text box as the starting value
				// for Change IP.
				txt_IP.Text = listView1.SelectedItems[0].SubItems[1].Text;
			}
			// Editing is allowed only while the search object's Status is Nothing, so it stays
			// disabled during a search.
			btn_Edit.Enabled = listView1.SelectedItems.Count > 0 && m_pSearch.Status == SearchCameraCls.SearchStatus.Nothing;
		}

		private void btn_Search_Click(object sender, EventArgs e)
		{
			StartSearch();
		}

		/// <summary>
		/// 選択したカメラの IP アドレスを変更する（送信は別スレッド、結果は EditResult で反映）。
		/// </summary>
		private void btn_Edit_Click(object sender, EventArgs e)
		{
			IPAddress ip;
			if (listView1.SelectedItems.Count == 0)
			{
				return;
			}
			// TryParse also accepts short forms such as "10.1", so the text must also split into
			// exactly four dotted parts.
			if (!IPAddress.TryParse(txt_IP.Text.Trim(), out ip) || txt_IP.Text.Trim().Split('.').Length != 4)
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string mac = listView1.SelectedItems[0].Text;
			btn_Edit.Enabled = false;
			btn_Search.Enabled = false;
			lbl_Status.Text = "Sending...";
			// The send blocks, so it runs off the UI thread. The mac and ip locals are captured
			// for the callback.
			ThreadPool.QueueUserWorkItem(delegate(object state)
			{
				bool bRet = m_pSearch.OneEditSend(mac, ip);
				// Passing null as the address tells EditResult that the change failed.
				PostToForm(new EditResultDelegate(EditResult), new object[] { mac, bRet ? ip.ToString() : null });
			});
		}

		/// <summary>
		/// IP アドレス変更の結果。strIpAddress が null なら失敗。
		/// </summary>
		private void EditResult(string strMacAddress, string strIpAddress)
		{
			foreach (ListViewItem item in listView1.Items)
			{
				// Only rows with the same MAC text are updated, and only when the change
				// succeeded.
				if (item.Text == strMacAddress && strIpAddress != null)
				{
					item.SubItems[1].Text = strIpAddress;
				}
			}
			lbl_Status.Text = (strIpAddress != null) ? "The IP address was changed." : ApplicationData.ApplicationData.LocRM.GetString("ConnectError");
			btn_Search.Enabled = true;
			btn_Edit.Enabled = listView1.SelectedItems.Count > 0;
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			m_SelectedAddresses.Clear();
			foreach (ListViewItem item in listView1.Items)
			{
				if (item.Checked)
				{
					// Each row's IP text was written by IPAddress.ToString, in DiscoveryCamera or
					// EditResult, so Parse reads it back.
					m_SelectedAddresses.Add(IPAddress.Parse(item.SubItems[1].Text));
				}
			}
			m_pSearch.Cancel();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			m_pSearch.Cancel();
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			// Closing by any route cancels the search, including routes that do not pass through
			// the buttons.
			m_pSearch.Cancel();
			base.OnClosed(e);
		}
	}
}
