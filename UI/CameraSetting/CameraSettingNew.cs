/*
 * Edits every camera slot in a grid with one row per CameraManager entry and writes changed rows
 * back to the stored Camera objects. ReloadCameraSetting fills the grid from CameraManager, and
 * cell edits enable Set All only while some row differs from its stored camera. SetAll validates
 * the changed rows, copies them into their Camera objects and saves. It then loads settings on a
 * thread-pool worker from changed rows that are now enabled while a modal Reading dialog waits,
 * saves again and reloads the grid. Closing goes through CheckValueChange, which asks whether to
 * apply, discard or keep editing and reports the result through CloseCancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// カメラ登録画面。128 台分の行（有効、IP アドレス/URL、ポート、プロキシ、SSL、パスワード；タイトルは
	/// カメラから読んだもの）を編集し、「Set All」で CameraManager に反映・保存する。有効にしたカメラは
	/// 接続を始め、その設定（機種、コーデック、音声対応など）を読み込んで保存する。
	/// 列の位置は FrameNew に従う。
	/// </summary>
	public class CameraSettingNew : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// These indexes into dataGridView1.Columns match the order of the Columns.Add calls in
		/// InitializeComponent, so adding or reordering a column means changing them too.
		/// </summary>
		private const int ColNo = 0;
		private const int ColEnabled = 1;
		private const int ColTitle = 2;
		private const int ColHost = 3;
		private const int ColPort = 4;
		private const int ColProxy = 5;
		private const int ColSSL = 6;
		private const int ColPassword = 7;

		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button SearchButton;
		private System.Windows.Forms.Button ViewCameraButton;
		private System.Windows.Forms.Button SetAllButton;
		private System.Windows.Forms.Button button5;

		/// <summary>
		/// Result of the last CheckValueChange; true tells the caller to keep the screen open.
		/// </summary>
		private bool m_CloseCancel;
		private bool SetFlg;
		/// <summary>
		/// True while ReloadCameraSetting writes cells, so CellValueChanged does not rescan every
		/// row for each programmatic write.
		/// </summary>
		private bool m_bLoading;
		/// <summary>
		/// Counts entries into CheckValueChange; a call that arrives while an earlier one is still
		/// running only sets CloseCancel and shows no second prompt.
		/// </summary>
		private int m_nEntryCount = 0;

		public CameraSettingNew()
		{
			InitializeComponent();
			m_CloseCancel = false;
		}

		#region Component Designer generated code
		/// <summary>
		/// The No., Enable and Title widths together span FrameNew.LineMin to Line02, because Title
		/// gives up the 50 pixels used by Enable. The port limit of 5 characters fits 65535.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel3 = new System.Windows.Forms.Panel();
			this.label12 = new System.Windows.Forms.Label();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.panel4 = new System.Windows.Forms.Panel();
			this.SearchButton = new System.Windows.Forms.Button();
			this.ViewCameraButton = new System.Windows.Forms.Button();
			this.SetAllButton = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Controls.Add(this.label12);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1008, 40);
			this.panel3.TabIndex = 2;
			this.panel3.Click += new System.EventHandler(this.panel_Click);
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.White;
			this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 11);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(400, 22);
			this.label12.TabIndex = 0;
			this.label12.Text = "Camera Setting";
			this.label12.UseMnemonic = false;
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView1.Location = new System.Drawing.Point(0, 40);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridView1.Size = new System.Drawing.Size(1008, 592);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.Columns.Add(NewTextColumn("No.", (int)FrameNew.Line01 - (int)FrameNew.LineMin, true));
			this.dataGridView1.Columns.Add(NewCheckColumn("Enable", 50));
			this.dataGridView1.Columns.Add(NewTextColumn("Camera Title", (int)FrameNew.Line02 - (int)FrameNew.Line01 - 50, true));
			this.dataGridView1.Columns.Add(NewTextColumn("IP Address / URL", (int)FrameNew.Line03 - (int)FrameNew.Line02, false));
			this.dataGridView1.Columns.Add(NewTextColumn("Port", (int)FrameNew.Line04 - (int)FrameNew.Line03, false));
			this.dataGridView1.Columns.Add(NewCheckColumn("Proxy", (int)FrameNew.Line05 - (int)FrameNew.Line04));
			this.dataGridView1.Columns.Add(NewCheckColumn("SSL", (int)FrameNew.Line06 - (int)FrameNew.Line05));
			this.dataGridView1.Columns.Add(NewTextColumn("Password", (int)FrameNew.Line07 - (int)FrameNew.Line06, false));
			((DataGridViewTextBoxColumn)this.dataGridView1.Columns[ColPort]).MaxInputLength = 5;
			((DataGridViewTextBoxColumn)this.dataGridView1.Columns[ColPassword]).MaxInputLength = 16;
			this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
			this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
			this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
			this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.White;
			this.panel4.Controls.Add(this.SearchButton);
			this.panel4.Controls.Add(this.ViewCameraButton);
			this.panel4.Controls.Add(this.SetAllButton);
			this.panel4.Controls.Add(this.button5);
			this.panel4.Location = new System.Drawing.Point(0, 632);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(1008, 36);
			this.panel4.TabIndex = 5;
			this.panel4.Click += new System.EventHandler(this.panel_Click);
			// 
			// SearchButton
			// 
			this.SearchButton.BackColor = System.Drawing.Color.White;
			this.SearchButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SearchButton.Location = new System.Drawing.Point(8, 5);
			this.SearchButton.Name = "SearchButton";
			this.SearchButton.Size = new System.Drawing.Size(120, 24);
			this.SearchButton.TabIndex = 1;
			this.SearchButton.Text = "Search";
			this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
			// 
			// ViewCameraButton
			// 
			this.ViewCameraButton.BackColor = System.Drawing.Color.White;
			this.ViewCameraButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ViewCameraButton.Location = new System.Drawing.Point(136, 5);
			this.ViewCameraButton.Name = "ViewCameraButton";
			this.ViewCameraButton.Size = new System.Drawing.Size(120, 24);
			this.ViewCameraButton.TabIndex = 2;
			this.ViewCameraButton.Text = "View Camera";
			this.ViewCameraButton.Click += new System.EventHandler(this.ViewCameraButton_Click);
			// 
			// SetAllButton
			// 
			this.SetAllButton.BackColor = System.Drawing.Color.White;
			this.SetAllButton.Enabled = false;
			this.SetAllButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SetAllButton.Location = new System.Drawing.Point(784, 5);
			this.SetAllButton.Name = "SetAllButton";
			this.SetAllButton.Size = new System.Drawing.Size(96, 24);
			this.SetAllButton.TabIndex = 3;
			this.SetAllButton.Text = "Set All";
			this.SetAllButton.Click += new System.EventHandler(this.SetAllButton_Click);
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.White;
			this.button5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button5.Location = new System.Drawing.Point(888, 5);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(96, 24);
			this.button5.TabIndex = 4;
			this.button5.Text = "Close";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// CameraSettingNew
			// 
			this.BackColor = System.Drawing.SystemColors.ControlText;
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.panel3);
			this.Name = "CameraSettingNew";
			this.Size = new System.Drawing.Size(1024, 684);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region USER METHOD
		/// <summary>
		/// Columns are not sortable, so grid row i always stays camera i, which every method here
		/// relies on.
		/// </summary>
		private static DataGridViewTextBoxColumn NewTextColumn(string header, int width, bool readOnly)
		{
			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
			column.HeaderText = header;
			column.Width = width;
			column.ReadOnly = readOnly;
			column.SortMode = DataGridViewColumnSortMode.NotSortable;
			return column;
		}

		private static DataGridViewCheckBoxColumn NewCheckColumn(string header, int width)
		{
			DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn();
			column.HeaderText = header;
			column.Width = width;
			column.SortMode = DataGridViewColumnSortMode.NotSortable;
			return column;
		}

		/// <summary>
		/// 行の内容を CameraManager の値で作り直す（カメラとの通信はしない）。
		/// </summary>
		public void ReloadCameraSetting()
		{
			m_bLoading = true;
			try
			{
				// Rows are rebuilt only when the count differs; otherwise existing rows are reused
				// and their values overwritten.
				if (dataGridView1.Rows.Count != CameraManager.MaxCameraCount)
				{
					dataGridView1.Rows.Clear();
					dataGridView1.Rows.Add(CameraManager.MaxCameraCount);
				}
				for (int i = 0; i < CameraManager.MaxCameraCount; i++)
				{
					Camera camera = ApplicationData.ApplicationData.CameraManager[i];
					DataGridViewRow row = dataGridView1.Rows[i];
					// Index 0 shows "001" and index 127 shows "128".
					row.Cells[ColNo].Value = string.Format("{0:000}", i + 1);
					row.Cells[ColEnabled].Value = camera.Enabled;
					row.Cells[ColTitle].Value = camera.Title;
					row.Cells[ColHost].Value = camera.Host;
					row.Cells[ColPort].Value = camera.Port.ToString();
					row.Cells[ColProxy].Value = camera.ProxyEnabled;
					row.Cells[ColSSL].Value = camera.UseSSL;
					row.Cells[ColPassword].Value = camera.Password;
				}
			}
			finally
			{
				m_bLoading = false;
			}
			// The grid now matches the stored values, so there is nothing to apply.
			SetAllButton.Enabled = false;
		}

		private string CellText(int row, int col)
		{
			object value = dataGridView1.Rows[row].Cells[col].Value;
			// An empty cell holds null and becomes "", so callers can compare and trim without
			// null checks.
			return (value == null) ? "" : value.ToString();
		}

		private bool CellChecked(int row, int col)
		{
			object value = dataGridView1.Rows[row].Cells[col].Value;
			// A checkbox cell that was never set holds null and counts as unchecked.
			return (value is bool) && (bool)value;
		}

		/// <summary>
		/// 行の内容が CameraManager の値と違うか。
		/// </summary>
		private bool RowChanged(int i)
		{
			Camera camera = ApplicationData.ApplicationData.CameraManager[i];
			// Title is not compared because it is read-only. Host and port are trimmed but the
			// password is not. Port is compared as text, so "080" against a stored 80 counts as a
			// change.
			return CellChecked(i, ColEnabled) != camera.Enabled
				|| CellText(i, ColHost).Trim() != (camera.Host ?? "")
				|| CellText(i, ColPort).Trim() != camera.Port.ToString()
				|| CellChecked(i, ColProxy) != camera.ProxyEnabled
				|| CellChecked(i, ColSSL) != camera.UseSSL
				|| CellText(i, ColPassword) != (camera.Password ?? "");
		}

		private bool AnyRowChanged()
		{
			for (int i = 0; i < dataGridView1.Rows.Count; i++)
			{
				if (RowChanged(i))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 入力チェック（IP アドレス/URL、ポート）。エラーはメッセージを出して行を選択する。
		/// </summary>
		private bool CheckRow(int i)
		{
			string host = CellText(i, ColHost).Trim();
			bool bEnabled = CellChecked(i, ColEnabled);
			// ----- IPアドレスチェック -----
			Regex reg = new Regex(@"^[^\x3A]+$");
			try
			{
				// An enabled row needs a host, and a disabled row may leave it empty. The
				// UriBuilder object is discarded; it is only built to see whether it throws
				// UriFormatException.
				if ((bEnabled && host == "") || (host != "" && reg.IsMatch(host) != true))
				{
					return RowError(i, ColHost, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError"));
				}
				else if (host != "")
				{
					//URLでの形式チェック
					UriBuilder ur = new UriBuilder(host);
				}
			}
			catch (UriFormatException)
			{
				return RowError(i, ColHost, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError"));
			}
			int port;
			// The port is checked even for a disabled row with no host, so an empty port fails
			// there too.
			if (!int.TryParse(CellText(i, ColPort).Trim(), out port) || port < 1 || port > 65535)
			{
				return RowError(i, ColPort, ApplicationData.ApplicationData.LocRM.GetString("Proxy.PortSetError"));
			}
			return true;
		}

		private bool RowError(int row, int col, string message)
		{
			// Selects the offending cell before the warning so the user can see which value to
			// fix.
			dataGridView1.CurrentCell = dataGridView1.Rows[row].Cells[col];
			MessageBox.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		/// <summary>
		/// 変更された行を CameraManager に反映して保存する。入力エラーがあれば何もせず false。
		/// </summary>
		private bool SetAll()
		{
			// Commits the cell being edited so RowChanged reads its new text.
			dataGridView1.EndEdit();
			// Every changed row is validated before anything is written, so one bad row leaves all
			// cameras untouched.
			for (int i = 0; i < dataGridView1.Rows.Count; i++)
			{
				if (RowChanged(i) && !CheckRow(i))
				{
					return false;
				}
			}
			Cursor current = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				ArrayList connect = new ArrayList();
				for (int i = 0; i < dataGridView1.Rows.Count; i++)
				{
					if (!RowChanged(i))
					{
						continue;
					}
					// Only rows that changed and are enabled are queued for loading.
					if (CellChecked(i, ColEnabled))
					{
						connect.Add(i);
					}
					Camera camera = ApplicationData.ApplicationData.CameraManager[i];
					camera.Host = CellText(i, ColHost).Trim();
					camera.Port = int.Parse(CellText(i, ColPort).Trim());
					camera.ProxyEnabled = CellChecked(i, ColProxy);
					camera.UseSSL = CellChecked(i, ColSSL);
					camera.Password = CellText(i, ColPassword);
					// 有効にすると接続を始める
					camera.Enabled = CellChecked(i, ColEnabled);
				}
				// Saves the edited fields before any loading, so they are kept even if every
				// camera fails to answer.
				ApplicationData.ApplicationData.CameraManager.Save();
				if (connect.Count > 0)
				{
					// 接続したカメラから機種・コーデック・音声対応などを読み込んで保存する
					Reading reading = new Reading();
					// ShowDialog blocks the UI thread until the worker calls ok_close on the same
					// Reading object.
					ThreadPool.QueueUserWorkItem(new WaitCallback(LoadFromCameras), new object[] { connect, reading });
					reading.ShowDialog(this);
					reading.Dispose();
					// The second save stores what was read from the cameras.
					ApplicationData.ApplicationData.CameraManager.Save();
				}
				ApplicationData.ApplicationData.Copy_ServerSetting();
				SetFlg = true;
				// Shows one error dialog at most, for the first queued camera that is not
				// CONNECTION_OK.
				foreach (int i in connect)
				{
					if (ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus != ConnectionStatus.CONNECTION_OK)
					{
						ErrorResult errResult = new ErrorResult();
						errResult.ShowDialog(this);
						break;
					}
				}
			}
			finally
			{
				this.Cursor = current;
			}
			// Reloading shows titles read from the cameras and disables Set All again.
			ReloadCameraSetting();
			return true;
		}

		/// <summary>
		/// スレッドプールで実行：カメラの設定を読み込み、読込中ダイアログを閉じる。
		/// </summary>
		private void LoadFromCameras(object obj)
		{
			object[] args = (object[])obj;
			foreach (int i in (ArrayList)args[0])
			{
				try
				{
					// Each failure is swallowed so one unreachable camera neither stops the others
					// nor skips ok_close. Without ok_close the modal dialog would never close.
					ApplicationData.ApplicationData.CameraManager[i].LoadSettingsFromCamera();
				}
				catch (Exception)
				{
				}
			}
			((Reading)args[1]).ok_close();
		}

		public void ReloadText()
		{
			string fontName = ApplicationData.ApplicationData.LocRM.GetString("Font");
			// If the resource has no font name, Arial is used; the button font sizes are kept.
			if (fontName == null || fontName == "")
			{
				fontName = "Arial";
			}
			SuspendLayout();
			this.dataGridView1.Columns[ColNo].HeaderText = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CAMNo");
			this.dataGridView1.Columns[ColTitle].HeaderText = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle");
			this.ViewCameraButton.Font = new System.Drawing.Font(fontName, this.ViewCameraButton.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
			this.ViewCameraButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.ViewCamera");
			this.SetAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SetAll");
			this.button5.Font = new System.Drawing.Font(fontName, this.button5.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
			this.button5.Text = ApplicationData.ApplicationData.LocRM.GetString("Close");
			ResumeLayout(true);
		}

		/// <summary>
		/// 閉じる前の確認。変更があれば適用するか尋ね、Cancel なら CloseCancel を立てる。
		/// </summary>
		public void CheckValueChange()
		{
			try
			{
				// The finally block always decrements, so after any exit the counter returns to
				// its earlier value.
				if (Interlocked.Increment(ref m_nEntryCount) > 1)
				{
					m_CloseCancel = true;
				}
				else
				{
					m_CloseCancel = false;
					dataGridView1.EndEdit();
					if (AnyRowChanged())
					{
						DialogResult result = MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.OKtoApply"), "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						// Yes keeps the screen open when validation fails. No discards the edits
						// by reloading. If nothing changed, CloseCancel stays false.
						switch (result)
						{
							case DialogResult.Yes:
								if (!SetAll())
								{
									m_CloseCancel = true;
								}
								break;
							case DialogResult.No:
								ReloadCameraSetting();
								break;
							case DialogResult.Cancel:
								m_CloseCancel = true;
								break;
						}
					}
				}
			}
			finally
			{
				Interlocked.Decrement(ref m_nEntryCount);
			}
		}
		#endregion

		#region イベント
		private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// チェックボックスは即時に値を確定させる
			if (dataGridView1.CurrentCell is DataGridViewCheckBoxCell && dataGridView1.IsCurrentCellDirty)
			{
				// A checkbox cell stays dirty until focus leaves it; committing at once raises
				// CellValueChanged, so Set All updates on the click itself.
				dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (!m_bLoading)
			{
				// Rescans all rows, so undoing an edit by hand disables Set All again.
				SetAllButton.Enabled = AnyRowChanged();
			}
		}

		private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// パスワードは伏字で表示する
			if (e.ColumnIndex == ColPassword && e.Value != null)
			{
				// Changes only the display; the cell keeps the real password, and "abc" is shown
				// as "***".
				e.Value = new string('*', e.Value.ToString().Length);
				e.FormattingApplied = true;
			}
		}

		private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			TextBox textBox = e.Control as TextBox;
			if (textBox != null)
			{
				// The grid reuses its editing TextBox across columns, so masking is turned on for
				// the password column and off again for the others.
				textBox.UseSystemPasswordChar = (dataGridView1.CurrentCell.ColumnIndex == ColPassword);
			}
		}

		private void SetAllButton_Click(object sender, System.EventArgs e)
		{
			SetAll();
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			CheckValueChange();
		}

		/// <summary>
		/// LAN 上のカメラを検索し、選んだカメラを空いている（無効で IP 未入力の）行に入れる。
		/// </summary>
		private void SearchButton_Click(object sender, System.EventArgs e)
		{
			SearchCameraForm searchForm = new SearchCameraForm();
			try
			{
				if (searchForm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				foreach (IPAddress ip in searchForm.SelectedAddresses)
				{
					bool bFound = false;
					int free = -1;
					// Skips the address if any row already holds it; otherwise uses the first row
					// that is disabled and has no host. If there is no free row, the address is
					// dropped. This only edits the grid, so nothing is applied until Set All.
					for (int i = 0; i < dataGridView1.Rows.Count; i++)
					{
						if (CellText(i, ColHost).Trim() == ip.ToString())
						{
							bFound = true;
							break;
						}
						if (free < 0 && !CellChecked(i, ColEnabled) && CellText(i, ColHost).Trim() == "")
						{
							free = i;
						}
					}
					if (!bFound && free >= 0)
					{
						dataGridView1.Rows[free].Cells[ColHost].Value = ip.ToString();
						dataGridView1.Rows[free].Cells[ColEnabled].Value = true;
					}
				}
			}
			finally
			{
				searchForm.Dispose();
			}
		}

		private void ViewCameraButton_Click(object sender, System.EventArgs e)
		{
			if (dataGridView1.CurrentCell == null)
			{
				return;
			}
			int i = dataGridView1.CurrentCell.RowIndex;
			dataGridView1.EndEdit();
			int port;
			// CheckRow accepts a disabled row with no host, so the empty-host test stops it here
			// without a message.
			if (!CheckRow(i) || !int.TryParse(CellText(i, ColPort).Trim(), out port) || CellText(i, ColHost).Trim() == "")
			{
				return;
			}
			// The shared proxy from OtherSettings is used only when the row's Proxy box is ticked.
			IWebProxy proxy = CellChecked(i, ColProxy) ? ApplicationData.ApplicationData.OtherSettings.Proxy : null;
			ViewCameraForm viewCameraForm = new ViewCameraForm(i, CellText(i, ColHost).Trim(), port, CellText(i, ColPassword).Trim(), CellChecked(i, ColSSL), proxy);
			viewCameraForm.ShowDialog(this);
			viewCameraForm.Dispose();
		}

		private void panel_Click(object sender, System.EventArgs e)
		{
			//Buzzer を OFF
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}
		#endregion

		#region property
		public Button ButtonClose
		{
			get { return button5; }
		}

		public bool CloseCancel
		{
			get { return m_CloseCancel; }
		}

		//カメラ設定の反映
		public bool SetState
		{
			get { return SetFlg; }
			set { SetFlg = value; }
		}
		#endregion
	}
}
