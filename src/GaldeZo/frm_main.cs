/*
 * Main window that reads pigeon race history from a USB clock and shows, prints, exports and saves
 * it. Two device paths, USBCommander for the M1 and M3Device for the M3, both feed text into the
 * one data set held by _history, whose tables drive the combo boxes, text boxes and arrival grid
 * through three binding sources. Load must run first: it creates the commander, hooks its events,
 * picks the language, reads any device already plugged in, binds the controls and only then
 * creates the M3 device. _selectedLanguage is shared state that chooses both the UI texts and how
 * files on the M1 are decoded (Shift-JIS bytes for JP, the commander's string read otherwise). A
 * one-second timer, running only while an M1 is attached, copies the device's print.txt into the
 * printout tab.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using BRADEDEX.WinUSB;

namespace GaldeZo
{
	/// <summary>
	/// Summary description for frm_main.
	/// </summary>
			

	public class frm_main : System.Windows.Forms.Form
	{
		// The USBCommander object that enables the communications with the BRADEDEX M1.
		// It is a member variable of this class to enable multiple event handlers
		// to use it.
		private BRADEDEX.WinUSB.USBCommander _commander;
		/// <summary>
		/// Holds HistoryDataSet, the single data set that every device read, XML open and binding
		/// in this form works on; it is cleared and refilled in place.
		/// </summary>
		private History _history = new History();
		/// <summary>
		/// Created at the end of Load; it raises DeviceConnected and DeviceRemoved and exposes the
		/// M3's history files through histories.
		/// </summary>
		private GaldeZo.M3History.M3Device m3;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.BindingSource bindingSource1;
		private System.Windows.Forms.DataGridView dataGridView3;
		private System.Windows.Forms.BindingSource bindingSource2;
		private System.Windows.Forms.BindingSource bindingSource3;
		private System.Windows.Forms.ComboBox cb_fancier;
		private System.Windows.Forms.ComboBox cb_race;
		private System.Windows.Forms.TextBox tb_racename;
		private System.Windows.Forms.TextBox tb_release_latitude;
		private System.Windows.Forms.TextBox tb_release_longitude;
		private System.Windows.Forms.TextBox tb_ReleaseDate;
		private System.Windows.Forms.TextBox tb_ReleaseTime;
		private System.Windows.Forms.TextBox tb_ReleasePoint;
		private System.Windows.Forms.TextBox tb_Recenumber;
		private System.Windows.Forms.TextBox tb_Distance;
		private System.Windows.Forms.Label lbl_ReleaseDAte;
		private System.Windows.Forms.Label lbl_ReleaseTime;
		private System.Windows.Forms.Label lbl_ReleasePoint;
		private System.Windows.Forms.Label lbl_RaceName;
		private System.Windows.Forms.Label lbl_releaseLatitude;
		private System.Windows.Forms.Label lbl_ReleaseLongitude;
		private System.Windows.Forms.Label lbl_RaceNumber;
		private System.Windows.Forms.Label lbl_Ditance;
		private System.Windows.Forms.Button btn_export_to_excel;
		private System.Windows.Forms.Button btn_crystal_report;
		private System.Windows.Forms.TextBox tb_RaceID;
		private System.Windows.Forms.TextBox tb_FancierName;
		private System.Windows.Forms.TextBox tb_FancierNumber;
		/// <summary>
		/// Neither historyData nor the designer-made historyData1 is bound here; all bindings use
		/// _history's data set.
		/// </summary>
		private HistoryData historyData;
		private System.Windows.Forms.Button btn_refresh;
		private System.Drawing.Printing.PrintDocument MyPrintDocument;
		private System.Windows.Forms.StatusStrip statusStrip_main;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_m1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tP_history;
		private System.Windows.Forms.TabPage tP_print;
		private System.Windows.Forms.Label lbl_race;
		private System.Windows.Forms.Label lbl_fancier;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.GroupBox gb_history_race;
		private System.Windows.Forms.GroupBox gb_select_fancier_race;
		private System.Windows.Forms.Button btn_get_printout;
		private System.Windows.Forms.RichTextBox rtb_printout;
		private System.Windows.Forms.Button btn_print_printout;
		private System.Windows.Forms.Timer tmr_get_printout;
		/// <summary>
		/// Replaced during Load by "JP" or "EN" from the installed UI culture; only select_language
		/// changes it later.
		/// </summary>
		private string _selectedLanguage = "DE";
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
		private System.Windows.Forms.Button btn_save_file;
		private System.Windows.Forms.Button btn_open_file;
		private System.Windows.Forms.ToolStripMenuItem deviceManagerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
		private HistoryData historyData1;
		private System.Windows.Forms.TextBox tb_FancierShort;
		private System.Windows.Forms.DataGridViewTextBoxColumn Clocking;
		private System.Windows.Forms.DataGridViewTextBoxColumn PigeonRingNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn PigeonArrivalDatetime;
		private System.Windows.Forms.DataGridViewTextBoxColumn PigeonColor;
		private System.Windows.Forms.DataGridViewTextBoxColumn PigeonSex;
		private System.Windows.Forms.DataGridViewTextBoxColumn Recenumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn RaceID;
		private System.Windows.Forms.DataGridViewTextBoxColumn FancierShort;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem eNToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem jPToolStripMenuItem;

		/// <summary>
		/// Only builds the controls; the USB objects are created in Load, once the form exists.
		/// </summary>
		public frm_main()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// The order matters: handlers are hooked before the manual attach call, and creat_bindings
		/// needs _history's tables, which the attach path may already have filled.
		/// </summary>
		private void frm_main_Load(object sender, System.EventArgs e)
		{
			// The title built here is kept until select_language sets a new one.
			Text = Application.ProductName + " " + Application.ProductVersion;

			toolStripStatusLabel_m1.Image = GaldeZo.Properties.Resources.USB_DISCONNECTED;
			if (_selectedLanguage == "JP")
				toolStripStatusLabel_m1.Text = "No Clock connected";
			else
				toolStripStatusLabel_m1.Text = "No Clock connected";

			// Initiate the USBCommander.
			// This has to be done after the windows form main has been initialized.
			_commander = new USBCommander();

			// Create a handler for the BradedexDevice.DeviceAttached event.
			// This handler is called when the BRADEDEX M1 device is attached.
			_commander.DeviceAttached	+= new EventHandler<CommanderEventArgs>(_commander_DeviceAttached);

			// Create a handler for the BradedexDevice.DeviceDetached event.
			// This handler is called when the BRADEDEX M1 device is detached.
			_commander.DeviceDetached += new EventHandler<CommanderEventArgs>(_commander_DeviceDetached);

			// Select the language according to the local computers language
			if(System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "ja")
				_selectedLanguage = "JP";
			else
				_selectedLanguage = "EN";

			// Call the _commander_DeviceAttached method manually if a device
			// is connected. The _commander_DeviceAttached method is called
			// automatically only when hot plugging takes place.
			if(_commander.DeviceConnected)
				_commander_DeviceAttached(sender, null);

			// Connect to the data source
			creat_bindings();

            // The M3 device is created last, after the bindings exist, so its connect handler
            // fills a data set that is already bound.
            m3 = new M3History.M3Device();

            // These handlers take no part in the commander's events; both device types can drive
            // the same status label and data set.
            m3.DeviceConnected += M3_DeviceConnected;
            m3.DeviceRemoved += M3_DeviceRemoved;
		}

        /// <summary>
        /// Clears the data and disables export and print like the M1 detach handler, but leaves the
        /// printout timer as it is.
        /// </summary>
        private void M3_DeviceRemoved(object sender, M3History.EventMessage e)
        {
            toolStripStatusLabel_m1.Text = "No Clock connected";
            toolStripStatusLabel_m1.Image = GaldeZo.Properties.Resources.USB_DISCONNECTED;

            // Disable the buttons
            disable_buttons();

            // Clear the dataset
            _history.HistoryDataSet.Clear();
        }

        /// <summary>
        /// Refresh also calls this with a null sender and args, so it must not depend on e.
        /// </summary>
        private void M3_DeviceConnected(object sender, M3History.EventMessage e)
        {
            // Status text is built from M3Device properties and is not localised.
            toolStripStatusLabel_m1.Text = "BRADEDEX M3 connected: " + m3.SerialNumber + " - " + m3.Country + " " + m3.FirmwareVersion;
            toolStripStatusLabel_m1.Image = GaldeZo.Properties.Resources.USB;
            // Read the History File
            // Put all history.txt file contents into a String

            string h = string.Empty;

            // All history file contents are joined into one string, in list order, so
            // LoadFromString sees them as a single text; with no files it gets an empty string.
            for(int i=0; i<m3.histories.Count; i++)
            {
                h += m3.histories[i].FileContent;
            }

            // Clearing first drops rows from any earlier device or file before the new text is
            // parsed.
            _history.HistoryDataSet.Clear();

            _history.LoadFromString(h);

            // Export and print are enabled even if the parsed text held no rows.
            enable_buttons();
        }

        // Handler for the BradedexDevice.DeviceDetached event.
        // First change the data in the toolstrip and disable the print- and save-buttons
        // because new data cannot be read. After the device was detached the DeviceAvailable
        // will be set to false automatically.
        // Second close any file or printer port that might be open.
        private void _commander_DeviceDetached(object sender, CommanderEventArgs e)
        {
            // The JP and EN branches set the same text.
            toolStripStatusLabel_m1.Image = GaldeZo.Properties.Resources.USB_DISCONNECTED;
            if (_selectedLanguage == "JP")
                toolStripStatusLabel_m1.Text = "No Clock connected";
            else
                toolStripStatusLabel_m1.Text = "No Clock connected";
            // Buttons go off and the data set is emptied so stale data from the removed clock
            // can't be exported or printed.
            disable_buttons();
            _history.HistoryDataSet.Clear();
            // Disable the Printout update timer
            tmr_get_printout.Enabled = false;
        }

        /// <summary>
        /// Only export and print depend on device data; open and save stay available.
        /// </summary>
        private void disable_buttons()
        {
            btn_export_to_excel.Enabled = false;
            btn_crystal_report.Enabled = false;
        }

        private void enable_buttons()
        {
            btn_export_to_excel.Enabled = true;
            btn_crystal_report.Enabled = true;
        }


        ////////////////////////////////////
        // Event handler for _commander_DeviceAttached
        private void _commander_DeviceAttached(object sender, CommanderEventArgs e)
		{
            // Check for Systemfile
            // Write Systemfile to systemdata
            //
            SystemData systemdata = new SystemData();
            // Any exception while reading or parsing is shown in a message box; the timer below is
            // enabled either way.
            try
			{
                // Returns null when no usable System.txt arrived after the retries; then nothing
                // below changes and the buttons keep their state.
                string s = ReadSystemData();

                // The status line is rebuilt from the parsed system data, with a Japanese variant
                // when JP is selected.
                if (s != null)
                {
                    systemdata.LoadFromString(s);

                    if (_selectedLanguage == "JP")
                        toolStripStatusLabel_m1.Text = systemdata.Type + " シリアルナンバー " + systemdata.Serialnumber + ", バージョン " + systemdata.Country + " - " + systemdata.Softwareversion + systemdata.Testversion + " 接続済み";
                    else
                        toolStripStatusLabel_m1.Text = systemdata.Type + " Serialnumber " + systemdata.Serialnumber + ", Version " + systemdata.Country + " - " + systemdata.Softwareversion + systemdata.Testversion + " connected";
                    // The image and buttons switch to connected before the history is read, so
                    // they show connected even if history parsing fails.
                    toolStripStatusLabel_m1.Image = GaldeZo.Properties.Resources.USB;
                    enable_buttons();
                    // Cleared before loading so rows from an earlier read or opened file don't
                    // remain.
                    _history.HistoryDataSet.Clear();

                    // The race and arrival counts are appended only when LoadFromString reports
                    // success.
                    if (_history.LoadFromString(ReadHistory()))
                    {
                        if (_selectedLanguage == "JP")
                            toolStripStatusLabel_m1.Text += " - レース: " + _history.HistoryDataSet.Tables["race"].Rows.Count.ToString() + "  帰還鳩: " + _history.HistoryDataSet.Tables["arrival"].Rows.Count.ToString();
                        else
                            toolStripStatusLabel_m1.Text += " - Races: " + _history.HistoryDataSet.Tables["race"].Rows.Count.ToString() + "  Arrivals: " + _history.HistoryDataSet.Tables["arrival"].Rows.Count.ToString();
                    }
                }
            }
			catch (Exception ex)
			{
				// Shown with this form as owner and the product name as caption.
				MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// Enable the Printout update timer
			tmr_get_printout.Enabled = true;
		}

		/// <summary>
		/// Reads History.txt from the M1; any read or decode failure yields an empty string, never
		/// an exception.
		/// </summary>
		string ReadHistory()
		{
			string s = string.Empty;

			// In JP mode the raw bytes are decoded as Shift-JIS so Japanese names survive; other
			// languages use the commander's own string read.
			if (_selectedLanguage == "JP")
			{
				try
				{
					Encoding encoding = Encoding.GetEncoding("shift_jis");
					// Read_File_Binary returns the file bytes, and GetChars turns them into the
					// string built on the next line.
					byte[] shift_jis_bytes = _commander.Read_File_Binary("History.txt");
					s = new String(encoding.GetChars(shift_jis_bytes));
				}
				catch
				{
					s = "";
				}
			}
			else
			{
				try
				{
					s = _commander.Read_File_String("History.txt");
				}
				catch
				{
					s = "";
				}
			}
			return s;
		}

		/// <summary>
		/// Polls System.txt up to three times, sleeping 250 ms after each try, and accepts a text
		/// only when it is longer than 10 characters.
		/// </summary>
		string ReadSystemData()
		{
			string s = string.Empty;
			// Counts attempts; the loop stops at 3 even if every read failed.
			int trials = 0;

            do
            {
                // Same Shift-JIS versus string read choice as ReadHistory, with failures turned
                // into an empty string so the length test below still works.
                if (_selectedLanguage == "JP")
                {
                    try
                    {
                        Encoding encoding = Encoding.GetEncoding("shift_jis");
                        byte[] shift_jis_bytes = _commander.Read_File_Binary("System.txt");
                        s = new String(encoding.GetChars(shift_jis_bytes));
                    }
                    catch
                    {
                        s = "";
                    }
                }
                else
                {
                    try
                    {
                        s = _commander.Read_File_String("System.txt");
                    }
                    catch
                    {
                        s = "";
                    }
                }


                // The sleep runs after every attempt, including the last: three failed reads take
                // about 750 ms on the UI thread. Example: reads returning "", "" and a
                // 200-character text end on the third try.
                System.Threading.Thread.Sleep(250);
                trials++;
            } while ((s.Length <= 10) && (trials < 3));

            // Checked again because the loop also ends when trials reaches 3 with a short text.
            if (s.Length > 10)
                return s;

            // Null tells _commander_DeviceAttached that no system data was found.
            return null;
		}

        /// <summary>
        /// Drives Excel through late-bound COM calls by reflection, so no Excel interop reference
        /// is needed; writes column names in row 1 when captions is true and one grid row per sheet
        /// row from row 2 on.
        /// </summary>
        private void Export2Excel(System.Windows.Forms.DataGridView datagridview, bool captions)
        {
            // Every Excel object is held as object and reached with InvokeMember.
            object oSheet,oXL, oWB, oSheets;
            object[] args;
            // Listes, um die sichtbaren Headertexte sowie interne Spaltennamen als Strings
            // sowie eine Liste mit den Spaltenbezeichnungen (A, B,...) zu erzeugen

            string[] names = new string[datagridview.ColumnCount - 1];
            // Both arrays have ColumnCount - 1 slots, so the last column in the grid's column list
            // is never exported.
            string[] cols = new string[datagridview.ColumnCount - 1];

            // row is reused as a character code while building the column letters.
            int row = 0;
            // col doubles as the index into names and cols.
            int col = 0;

            // Prfen ob es Daten zum Exportieren gibt
            if (datagridview.Rows.Count == 0)
            {
                // wenns keine gibt, zurck zum Aufrufer
                return;
            }

            // Die Werte fr cols und names aufbauen

            for (col = 0; col < datagridview.ColumnCount - 1; col++)
            {
                // The internal column Name is used, not the HeaderText, so captions stay the same
                // whatever language is selected.
                names[col] = datagridview.Rows[0].Cells[col].OwningColumn.Name;
                // Column index plus 65 gives the letter code: index 0 gives 65, "A"; index 2 gives
                // 67, "C". Only single letters are built.
                row = (col + 65);
                cols[col] = Convert.ToString((char)row);
            } 

            // Any COM or reflection failure, including Excel not being installed, ends in the
            // message box below.
            try
            {
                // Excel Instanzieren

                oXL = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));

                // Workbook erzeugen
                oWB = oXL.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, oXL, null);
                // Workbooks.Add creates the new workbook that the worksheets are taken from.
                oSheets= oWB.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oWB, null);
                // Worksheet erzeugen
                oSheet = oSheets.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, oSheets, null);

                // Worksheets.Item is 1-based in Excel, so 1 selects the first sheet.
                args = new object[1];
                args[0] = 1;

                // erste Tabelle auswhlen
                oSheet = oSheet.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oSheet, args);

                // Ueberschriften

                if (captions == true)
                {
                    // Caption cells are A1, B1, and so on.
                    for (col = 0; col < datagridview.ColumnCount - 1; col++)
                    {
                        // Range takes two arguments; the second is filled with Missing.Value to
                        // leave it unset.
                        args = new object[2];
                        args[0] = cols[col] + "1";
                        // Missing.Value stands for an omitted optional argument in late-bound COM
                        // calls.
                        args[1] = System.Reflection.Missing.Value;
                        object oRange = oSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oSheet, args);
                        args = new object[1];
                        args[0] = names[col];
                        oRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, oRange, args);
                    }
                }

                // nun die Daten
                for (row = 0; row < datagridview.RowCount; row++)
                {
                    for (col = 0; col < datagridview.ColumnCount - 1; col++)
                    {
                        args = new object[2];
                        // Grid row 0 goes to sheet row 2 because row 1 holds the captions: column
                        // 1 of row 0 becomes "B2".
                        args[0] = cols[col] + Convert.ToString(row + 2);
                        args[1] = System.Reflection.Missing.Value;
                        object oRange = oSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oSheet, args);
                        args = new object[1];

                        // Cells are looked up by column name, so the export follows the names
                        // recorded above rather than the displayed column order.
                        if (datagridview.Rows[row].Cells[names[col]].Value.GetType() == typeof(DateTime))
                        {
							// DateTime values are written as text with tenths of a second, e.g.
							// "03.05.2020 14:07:09,4", so Excel doesn't reformat them; other
							// values go in as ToString().
							args[0] = ((DateTime)(datagridview.Rows[row].Cells[names[col]].Value)).ToString("dd.MM.yyyy HH:mm:ss,f");
                        }
                        else
                        {
                            args[0] = datagridview.Rows[row].Cells[names[col]].Value.ToString();
                        }

                        // Each cell takes its own Range lookup and Value set, one COM round trip
                        // per cell.
                        oRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, oRange, args);
                    }
                }           

                // Dem Benutzer das Resultat zeigen
                // UserControl=true ermglicht es dem Benutzer, Excel zu schliessen, ohne dass ein Exception ausgelst wird
                args = new object[1];
                // The same args array holding true is used for both Visible and UserControl.
                args[0] = true;
                // Excel is made visible only after all cells are written.
                oXL.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, oXL, args);
                // UserControl = true hands the Excel instance to the user so it stays open when
                // the references here go out of scope.
                oXL.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, oXL, args); 
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message + " Line: " + ex.Source, "Error");
            }            
        }

        private void btn_export_to_excel_Click(object sender, System.EventArgs e)
        {
            // Exports the arrival grid with a caption row.
            Export2Excel(dataGridView3, true);
        }

        /// <summary>
        /// Builds a fixed-width text report of the current race and the arrival rows visible in the
        /// grid, puts it in rtb_printout only for printing, then clears that box.
        /// </summary>
        private void btn_crystal_report_Click(object sender, System.EventArgs e)
        {
            string s = "";

            // The report header carries product name, version and the current local time.
            s += this.ProductName + " " + this.ProductVersion + " @ " + DateTime.Now.ToString() + Environment.NewLine + Environment.NewLine + Environment.NewLine;
            // tb_FancierName is a zero-width, disabled box bound to the current fancier; it serves
            // only as a data carrier here.
            s += "Fancier:   " + tb_FancierName.Text + Environment.NewLine;
            s += "Race       " + tb_racename.Text + Environment.NewLine;
            s += "Time:      " + tb_ReleaseTime.Text + Environment.NewLine;
            s += "Latitude:  " + tb_release_latitude.Text + Environment.NewLine;
            s += "Longitude: " + tb_release_longitude.Text + Environment.NewLine;
            // "Number" prints the RaceID from the hidden tb_RaceID, not the race number box.
            s += "Number:    " + tb_RaceID.Text + Environment.NewLine;
            s += "Distance:  " + tb_Distance.Text + Environment.NewLine;
            s += Environment.NewLine;
            s += Environment.NewLine;

            // Fill the RTB with Text
            for (int i = 0; i < dataGridView3.Rows.Count; i++)
            {
                // A table header is written every 40 rows; from the second page on it is preceded
                // by a closing rule and a form feed. Example: 85 rows give headers before rows 0,
                // 40 and 80.
                if ((i % 40) == 0)
                {
                    if (i > 0)
                    {
                        s += "---------------------------------------------------------------------------" + Environment.NewLine;
                        // Form feed character, so the printed text breaks to a new page.
                        s += "\x000C";
                        s += Environment.NewLine;
                    }
                    s += "--------------------------------------------------------------------------" + Environment.NewLine;
                    s += "| Number   | Pigeon             | Arrival               | Color    | Sex  |" + Environment.NewLine;
                    s += "|----------+--------------------+-----------------------+----------+------|" + Environment.NewLine;
                }
                s += "|";
                // Each value is padded to its column width; longer values are not cut, which
                // widens that line.
                s += this.fillWithSpace(dataGridView3.Rows[i].Cells["Clocking"].Value.ToString(), 10) + "|";
                s += this.fillWithSpace(dataGridView3.Rows[i].Cells["PigeonRingNumber"].Value.ToString(), 20) + "|";
                s += this.fillWithSpace(dataGridView3.Rows[i].Cells["PigeonArrivalDatetime"].Value.ToString(), 23) + "|";
                s += this.fillWithSpace(dataGridView3.Rows[i].Cells["PigeonColor"].Value.ToString(), 10) + "|";
                s += this.fillWithSpace(dataGridView3.Rows[i].Cells["PigeonSex"].Value.ToString(), 6) + "|" + Environment.NewLine;
            }
            // Closing rule after the last row, written even when the grid is empty.
            s += "--------------------------------------------------------------------------" + Environment.NewLine;

            // Overwrites whatever printout was shown in the print tab.
            rtb_printout.Text = s;

            try
            {
                // The printer is handed the rich text box and prints its current contents with
                // this form as owner.
                RichTextBoxPrinter MyPrinter = new RichTextBoxPrinter(rtb_printout);

                // Start Printing...
                MyPrinter.Print(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Render the RTB ineffective
            rtb_printout.Clear();
        }


        /// <summary>
        /// Right-pads input with spaces up to length; input already at or above length comes back
        /// unchanged. Example: "12" with length 10 gives "12" followed by 8 spaces.
        /// </summary>
        private string fillWithSpace (string input, int length)
        {
            string s = input;

            for(int i=input.Length; i<length; i++)
            {
                s +=" ";
            }

            return s;
        }


        /// <summary>
        /// Re-reads from whichever device is present by calling both connect handlers with null
        /// args; each one's exceptions are swallowed so a missing device doesn't stop the other.
        /// </summary>
        private void btn_refresh_Click(object sender, System.EventArgs e)
		{
			// Cleared up front so the data set ends empty if neither device read succeeds.
			_history.HistoryDataSet.Clear();

			try
			{
				// This handler also re-enables the printout timer and may show its own message
				// box.
				_commander_DeviceAttached(sender, null);
			}
			catch{}
            try
            {
                // Called even when no M3 is attached; errors from that are caught below.
                M3_DeviceConnected(sender, null);
            }
            catch { }
        }

		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Ends the message loop for the whole application, not just this form.
			Application.Exit();
		}

		/// <summary>
		/// Copies print.txt from the M1 into the printout box, but only while the print tab is
		/// selected, so timer ticks do nothing on the history tab.
		/// </summary>
		private void btn_get_printout_Click(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedTab == tP_print)
			{
				string s;
				// Same Shift-JIS versus string read choice as the history and system reads.
				if (_selectedLanguage == "JP")
				{
					try
					{
						Encoding encoding = Encoding.GetEncoding("shift_jis");
						byte[] shift_jis_bytes = _commander.Read_File_Binary("print.txt");
						s = new String(encoding.GetChars(shift_jis_bytes));
					}
					catch
					{
						s = "";
					}
				}
				else
				{
					try
					{
						s = _commander.Read_File_String("print.txt");
					}
					catch
					{
						s = "";
					}
				}
				// An empty or failed read leaves the previous printout in place instead of
				// blanking it.
				if (s != "")
				{
					rtb_printout.Text = s;
				}
			}
		}

		/// <summary>
		/// Prints whatever the printout box currently shows.
		/// </summary>
		private void btn_print_printout_Click(object sender, System.EventArgs e)
		{
			// Send the Content of RTB printout to the printer
			try
			{
				RichTextBoxPrinter MyPrinter = new RichTextBoxPrinter(rtb_printout);

				// Start Printing...
				MyPrinter.Print(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		// Eventhandler for tmr_get_printout
		private void tmr_get_printout_Tick(object sender, System.EventArgs e)
		{
			// Called once per second (Interval 1000) while the timer is enabled, which happens on
			// M1 attach and stops on detach.
			btn_get_printout_Click(sender, e);
		}

		// Event handler for the save options
		private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Save the dataset using the save button
			this.btn_save_file_Click(sender, e);
		}

		// Event handler for the save options
		private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Open the dataset using the open button
			this.btn_open_file_Click(sender, e);
		}

		/// <summary>
		/// Wires the data set to the UI: fancier rows drive cb_fancier and the fancier boxes, the
		/// FancierArrival relation under them feeds the grid, race rows drive cb_race and the race
		/// boxes; any failure is swallowed and leaves the controls unbound.
		/// </summary>
		private void creat_bindings()
		{
			// Connect the data source to the bindingsource component
			try
			{

				// bindingSource1 tracks the current fancier row.
				bindingSource1.DataSource = this._history.HistoryDataSet;
				bindingSource1.DataMember = "fancier";

				// Connect the arrival data source to the bindingsource
                bindingSource2.DataSource = this.bindingSource1;
                // Chained to bindingSource1 through the FancierArrival relation, so the grid shows
                // only arrivals of the selected fancier.
                bindingSource2.DataMember = "FancierArrival";

				// Connect the cb_fancier´s Text property to the binding
				cb_fancier.DataSource = bindingSource1;
				// Picking a fancier in the combo moves bindingSource1, which re-filters the grid
				// through the relation.
				cb_fancier.DisplayMember = "FancierName";

				// The grid's columns map to arrival columns by DataPropertyName.
				dataGridView3.DataSource = bindingSource2;

				// The race source is independent of the fancier source; races are not filtered by
				// fancier.
				bindingSource3.DataSource = this._history.HistoryDataSet;
				bindingSource3.DataMember = "race";

				// Connect the cb_race´s Text property to the binding
 				cb_race.DataSource = bindingSource3;
				// Picking a race moves bindingSource3, which updates the race boxes below.
				cb_race.DisplayMember = "RaceName";

				// Connect the other TextBoxes to the bindingsource components
				tb_racename.DataBindings.Add("Text", bindingSource3, "Racename");
				tb_ReleaseDate.DataBindings.Add("Text", bindingSource3, "ReleaseDate");
				tb_ReleaseTime.DataBindings.Add("Text", bindingSource3, "ReleaseTime");
				tb_ReleasePoint.DataBindings.Add("Text", bindingSource3, "ReleasePoint");
				tb_release_latitude.DataBindings.Add("Text", bindingSource3, "ReleaseLatitude");
				tb_release_longitude.DataBindings.Add("Text", bindingSource3, "ReleaseLongitude");
				tb_Distance.DataBindings.Add("Text", bindingSource3, "Distance");
				tb_Recenumber.DataBindings.Add("Text", bindingSource3, "Racenumber");
				// Binding RaceID closes the loop: a new race changes this box's text, its
				// TextChanged handler sets the arrival filter, and the grid shows only that race's
				// arrivals.
				tb_RaceID.DataBindings.Add("Text", bindingSource3, "RaceID");
	
				// These three boxes are disabled and zero-width; they carry current fancier values
				// for the printed report.
				tb_FancierName.DataBindings.Add("Text", bindingSource1, "FancierName");
				tb_FancierNumber.DataBindings.Add("Text", bindingSource1, "FancierNumber");
				tb_FancierShort.DataBindings.Add("Text", bindingSource1, "FancierShort");
				// Mono's bindings keep what they found while the data set was empty: rebind the boxes
				// and the grid to each fancier and race that is read later.
				_history.HistoryDataSet.Tables["fancier"].RowChanged += delegate { bindingSource1.ResetBindings(false); dataGridView3.DataSource = null; dataGridView3.DataSource = bindingSource2; cb_fancier.SelectedIndex = bindingSource1.Position; };
				// Keeps the race combo on the binding source's current row after race rows change.
				_history.HistoryDataSet.Tables["race"].RowChanged += delegate { cb_race.SelectedIndex = bindingSource3.Position; };

			}
			catch {}

		}

		// Event handler for the open button
		private void btn_open_file_Click(object sender, System.EventArgs e)
		{
			// Loads a data set previously written with Save; the existing data set is cleared and
			// filled in place so the bindings keep pointing at it.
			OpenFileDialog MyOpenFileDialog = new OpenFileDialog();
			MyOpenFileDialog.Filter = "*.xml|*.xml";
			if (MyOpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					_history.HistoryDataSet.Clear();
					// ReadXml fills the existing tables; an unreadable or mismatched file ends in
					// the message box.
					_history.HistoryDataSet.ReadXml(MyOpenFileDialog.FileName);
					// Buttons are enabled only after the file was read without an exception.
					enable_buttons();
				}
				catch
				{
					MessageBox.Show(this, "Could not open file.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		// Event handler for the save button
		private void btn_save_file_Click(object sender, System.EventArgs e)
		{
			// Writes the whole data set, every fancier, race and arrival and not only the filtered
			// view, as XML.
			SaveFileDialog MySaveFileDialog = new SaveFileDialog();
			MySaveFileDialog.Filter = "*.xml|*.xml";
			if (MySaveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					// Save the dataset
					_history.HistoryDataSet.WriteXml(MySaveFileDialog.FileName);
				}
				catch
				{
					MessageBox.Show(this, "Could not save file.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		// Event handler for the about button
		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Shown modally with this form as owner.
			frm_aboutbox MyAboutBox = new frm_aboutbox();
			MyAboutBox.ShowDialog(this);
		}

		// Event handler for the device manager button
		private void deviceManagerToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Opens the Windows Device Manager console.
			Process.Start("devmgmt.msc");
		}

		// Event handler for the check for updates button
		private void checkForUpdatesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The result is not used.
			check_for_updates();
		}

		// Check whether updates are available.
		private bool check_for_updates()
		{
			// Reports no update in every case.
			return false;
		}

		// Event handler for the help button
		private void helpToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			// Show the help file
			try
			{
				// The help file is expected next to the executable; a missing file ends in the
				// message box.
				System.Diagnostics.Process.Start(Application.StartupPath+"\\help_usb_print_history.chm");

			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		// Event handler for the RaceID_Changed.
		private void tb_RaceID_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Filters arrivals to the selected race, e.g. text "3" gives "RaceID=3";
				// exceptions from setting the filter, such as with an empty box, are swallowed.
				bindingSource2.Filter = "RaceID=" + tb_RaceID.Text;
			}
			catch {}
		}

		// Event handler for the open button
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Handler for the hidden button1: loads a plain-text history file in the same format
			// as the device's History.txt.
			OpenFileDialog MyOpenFileDialog = new OpenFileDialog();
			MyOpenFileDialog.Filter = "*.txt|*.txt";
			MyOpenFileDialog.InitialDirectory = Application.StartupPath;
			if (MyOpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
					// Buttons are enabled before the file is parsed, so they stay on even if
					// parsing fails.
					enable_buttons();
				    _history.HistoryDataSet.Clear();
                    // The file is read whole with OpenText's default encoding; the reader is
                    // closed by the using block.
                    using (System.IO.StreamReader sr = System.IO.File.OpenText(MyOpenFileDialog.FileName))
                        _history.LoadFromString(sr.ReadToEnd());
                    // Counts go to the console only, not to the status bar.
                    Console.WriteLine("Races: " + _history.HistoryDataSet.Tables["race"].Rows.Count.ToString());
                    Console.WriteLine("Arrivals: " + _history.HistoryDataSet.Tables["arrival"].Rows.Count.ToString());

            }
		}

		/// <summary>
		/// Switches every visible menu, tab, label, column header and button text; anything other
		/// than "JP" selects English and is stored as given.
		/// </summary>
		private void select_language(string language)
		{
			if (language == "JP")
			{
				// Also makes later device reads decode files as Shift-JIS.
				_selectedLanguage = "JP";
				// The Japanese title drops the product name and adds no space before the version.
				Text = "アティストップⅡ　印刷と管理" + ProductVersion;
				fileToolStripMenuItem.Text = "ファイル";
				exitToolStripMenuItem.Text = "終了";
				helpToolStripMenuItem.Text = "ヘルプ";
				checkForUpdatesToolStripMenuItem.Text = "アップデイトのチェック";
				deviceManagerToolStripMenuItem.Text = "デバイスマネージャー";
				aboutToolStripMenuItem.Text = "情報";
				helpToolStripMenuItem1.Text = "ヘルプ";
				languageToolStripMenuItem.Text = "言語";
				tP_history.Text = "アティストップⅡ　データ管理";
				tP_print.Text = "アティストップⅡ　データ印刷";
			
				// Select and Race
				gb_select_fancier_race.Text = "鳩舎とレースの選択";
				gb_history_race.Text = "レース";
				lbl_fancier.Text = "鳩舎";
				lbl_race.Text = "レース";
				btn_refresh.Text = "更新";

				// Race Data
				lbl_RaceName.Text = "レース";
				lbl_ReleaseDAte.Text = "放鳩日";
				lbl_ReleaseTime.Text = "放鳩時刻";
				lbl_ReleasePoint.Text = "放鳩地";
				lbl_releaseLatitude.Text = "緯度";
				lbl_ReleaseLongitude.Text = "経度";
				lbl_RaceNumber.Text = "レース番号";
				lbl_Ditance.Text = "距離";

				// DataGrid
				dataGridView3.Columns["Clocking"].HeaderText = "帰還羽数";
				dataGridView3.Columns["PigeonRingNumber"].HeaderText = "鳩番号";
				dataGridView3.Columns["PigeonArrivalDatetime"].HeaderText = "帰還時刻";
				dataGridView3.Columns["PigeonColor"].HeaderText = "羽色";
				dataGridView3.Columns["PigeonSex"].HeaderText = "性別";

				btn_open_file.Text = "開く";
				btn_save_file.Text = "保存";
				btn_crystal_report.Text = "印刷";
				btn_export_to_excel.Text = "転送";
				btn_get_printout.Text = "読み込み";
				btn_print_printout.Text = "印刷";

				
			}
			else
			{
				// Stored as passed, so "EN" turns Shift-JIS decoding off for later reads.
				_selectedLanguage = language;
				// Restores the same title that Load sets.
				Text = ProductName + " " + ProductVersion;
				fileToolStripMenuItem.Text = "File";
				exitToolStripMenuItem.Text = "Exit";
				helpToolStripMenuItem.Text = "Help";
				checkForUpdatesToolStripMenuItem.Text = "Check for update";
				deviceManagerToolStripMenuItem.Text = "Device Manager";
				aboutToolStripMenuItem.Text = "About";
				helpToolStripMenuItem1.Text = "Help";
				languageToolStripMenuItem.Text = "Language";

				tP_history.Text = "History";
				tP_print.Text = "BRADEDEX M1 Print";

				// Select and Race
				gb_select_fancier_race.Text = "Select Fancier and Race";
				gb_history_race.Text = "Race";
				lbl_fancier.Text = "Fancier";
				lbl_race.Text = "Race";
				btn_refresh.Text = "Refresh";

				// Race Data
				lbl_RaceName.Text = "Race";
				lbl_ReleaseDAte.Text = "Release date";
				lbl_ReleaseTime.Text = "Release time";
				lbl_ReleasePoint.Text = "Release point";
				lbl_releaseLatitude.Text = "Latitude";
				lbl_ReleaseLongitude.Text = "Longitude";
				lbl_RaceNumber.Text = "Rce number";
				lbl_Ditance.Text = "Distance";

				// DataGrid
				dataGridView3.Columns["Clocking"].HeaderText = "Number";
				dataGridView3.Columns["PigeonRingNumber"].HeaderText = "Pigeon";
				dataGridView3.Columns["PigeonArrivalDatetime"].HeaderText = "Arrival";
				dataGridView3.Columns["PigeonColor"].HeaderText = "Color";
				dataGridView3.Columns["PigeonSex"].HeaderText = "Sex";

				btn_open_file.Text = "Open";
				btn_save_file.Text = "Save";
				btn_crystal_report.Text = "Print";
				btn_export_to_excel.Text = "Export";
				btn_get_printout.Text = "Read Printout";
				btn_print_printout.Text = "Print";

			}

		}

		/// <summary>
		/// EN menu item; all text changes happen in select_language.
		/// </summary>
		private void eNToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Choose English
			select_language("EN");
		}

		/// <summary>
		/// JP menu item; switches texts and file decoding to Japanese.
		/// </summary>
		private void jPToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Choose Japanese
			select_language("JP");
		}

		private void tP_history_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Disposes the designer container, which owns the timer, image list and binding sources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_main));
            this.dataGridView3 = new System.Windows.Forms.DataGridView();
            this.Clocking = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PigeonRingNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PigeonArrivalDatetime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PigeonColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PigeonSex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Recenumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RaceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FancierShort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cb_fancier = new System.Windows.Forms.ComboBox();
            this.cb_race = new System.Windows.Forms.ComboBox();
            this.MyPrintDocument = new System.Drawing.Printing.PrintDocument();
            this.tb_racename = new System.Windows.Forms.TextBox();
            this.tb_release_latitude = new System.Windows.Forms.TextBox();
            this.tb_release_longitude = new System.Windows.Forms.TextBox();
            this.tb_ReleaseDate = new System.Windows.Forms.TextBox();
            this.tb_ReleaseTime = new System.Windows.Forms.TextBox();
            this.tb_ReleasePoint = new System.Windows.Forms.TextBox();
            this.tb_Recenumber = new System.Windows.Forms.TextBox();
            this.tb_Distance = new System.Windows.Forms.TextBox();
            this.lbl_ReleaseDAte = new System.Windows.Forms.Label();
            this.lbl_ReleaseTime = new System.Windows.Forms.Label();
            this.lbl_ReleasePoint = new System.Windows.Forms.Label();
            this.lbl_RaceName = new System.Windows.Forms.Label();
            this.lbl_releaseLatitude = new System.Windows.Forms.Label();
            this.lbl_ReleaseLongitude = new System.Windows.Forms.Label();
            this.lbl_RaceNumber = new System.Windows.Forms.Label();
            this.lbl_Ditance = new System.Windows.Forms.Label();
            this.tb_RaceID = new System.Windows.Forms.TextBox();
            this.tb_FancierName = new System.Windows.Forms.TextBox();
            this.tb_FancierNumber = new System.Windows.Forms.TextBox();
            this.statusStrip_main = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_m1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tP_history = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.tb_FancierShort = new System.Windows.Forms.TextBox();
            this.btn_save_file = new System.Windows.Forms.Button();
            this.btn_open_file = new System.Windows.Forms.Button();
            this.gb_select_fancier_race = new System.Windows.Forms.GroupBox();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.lbl_race = new System.Windows.Forms.Label();
            this.lbl_fancier = new System.Windows.Forms.Label();
            this.gb_history_race = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_export_to_excel = new System.Windows.Forms.Button();
            this.btn_crystal_report = new System.Windows.Forms.Button();
            this.tP_print = new System.Windows.Forms.TabPage();
            this.btn_print_printout = new System.Windows.Forms.Button();
            this.rtb_printout = new System.Windows.Forms.RichTextBox();
            this.btn_get_printout = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tmr_get_printout = new System.Windows.Forms.Timer(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource3 = new System.Windows.Forms.BindingSource(this.components);
            this.historyData1 = new GaldeZo.HistoryData();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.statusStrip_main.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tP_history.SuspendLayout();
            this.gb_select_fancier_race.SuspendLayout();
            this.gb_history_race.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tP_print.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyData1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView3
            // 
            this.dataGridView3.AllowUserToAddRows = false;
            this.dataGridView3.AllowUserToDeleteRows = false;
            this.dataGridView3.AllowUserToOrderColumns = true;
            this.dataGridView3.AllowUserToResizeRows = false;
            this.dataGridView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView3.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView3.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView3.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView3.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Clocking,
            this.PigeonRingNumber,
            this.PigeonArrivalDatetime,
            this.PigeonColor,
            this.PigeonSex,
            this.Recenumber,
            this.RaceID,
            this.FancierShort});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView3.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView3.Location = new System.Drawing.Point(22, 283);
            this.dataGridView3.MultiSelect = false;
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView3.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView3.RowHeadersVisible = false;
            this.dataGridView3.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView3.ShowCellErrors = false;
            this.dataGridView3.ShowCellToolTips = false;
            this.dataGridView3.ShowEditingIcon = false;
            this.dataGridView3.ShowRowErrors = false;
            this.dataGridView3.Size = new System.Drawing.Size(930, 236);
            this.dataGridView3.TabIndex = 2;
            // 
            // Clocking
            // 
            this.Clocking.DataPropertyName = "Clocking";
            this.Clocking.HeaderText = "Number";
            this.Clocking.Name = "Clocking";
            this.Clocking.ReadOnly = true;
            // 
            // PigeonRingNumber
            // 
            this.PigeonRingNumber.DataPropertyName = "PigeonRingNumber";
            this.PigeonRingNumber.HeaderText = "Pigeon";
            this.PigeonRingNumber.Name = "PigeonRingNumber";
            this.PigeonRingNumber.ReadOnly = true;
            // 
            // PigeonArrivalDatetime
            // 
            this.PigeonArrivalDatetime.DataPropertyName = "PigeonArrivalDateTime";
            dataGridViewCellStyle4.Format = "dd.MM.yyy HH:mm:ss,f";
            this.PigeonArrivalDatetime.DefaultCellStyle = dataGridViewCellStyle4;
            this.PigeonArrivalDatetime.HeaderText = "Arrival";
            this.PigeonArrivalDatetime.Name = "PigeonArrivalDatetime";
            this.PigeonArrivalDatetime.ReadOnly = true;
            // 
            // PigeonColor
            // 
            this.PigeonColor.DataPropertyName = "PigeonColor";
            this.PigeonColor.HeaderText = "Color";
            this.PigeonColor.Name = "PigeonColor";
            this.PigeonColor.ReadOnly = true;
            // 
            // PigeonSex
            // 
            this.PigeonSex.DataPropertyName = "PigeonSex";
            this.PigeonSex.HeaderText = "Sex";
            this.PigeonSex.Name = "PigeonSex";
            this.PigeonSex.ReadOnly = true;
            // 
            // Recenumber
            // 
            this.Recenumber.DataPropertyName = "Racenumber";
            this.Recenumber.HeaderText = "Racenumber";
            this.Recenumber.Name = "Recenumber";
            this.Recenumber.ReadOnly = true;
            this.Recenumber.Visible = false;
            // 
            // RaceID
            // 
            this.RaceID.DataPropertyName = "RaceID";
            this.RaceID.HeaderText = "RaceID";
            this.RaceID.Name = "RaceID";
            this.RaceID.ReadOnly = true;
            this.RaceID.Visible = false;
            // 
            // FancierShort
            // 
            this.FancierShort.DataPropertyName = "FancierShort";
            this.FancierShort.HeaderText = "FancierShort";
            this.FancierShort.Name = "FancierShort";
            this.FancierShort.ReadOnly = true;
            this.FancierShort.Visible = false;
            // 
            // cb_fancier
            // 
            this.cb_fancier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_fancier.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_fancier.Location = new System.Drawing.Point(123, 30);
            this.cb_fancier.Name = "cb_fancier";
            this.cb_fancier.Size = new System.Drawing.Size(275, 24);
            this.cb_fancier.TabIndex = 3;
            // 
            // cb_race
            // 
            this.cb_race.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_race.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_race.Location = new System.Drawing.Point(123, 60);
            this.cb_race.Name = "cb_race";
            this.cb_race.Size = new System.Drawing.Size(275, 24);
            this.cb_race.TabIndex = 4;
            // 
            // tb_racename
            // 
            this.tb_racename.Location = new System.Drawing.Point(128, 19);
            this.tb_racename.Name = "tb_racename";
            this.tb_racename.ReadOnly = true;
            this.tb_racename.Size = new System.Drawing.Size(161, 23);
            this.tb_racename.TabIndex = 7;
            // 
            // tb_release_latitude
            // 
            this.tb_release_latitude.Location = new System.Drawing.Point(418, 19);
            this.tb_release_latitude.Name = "tb_release_latitude";
            this.tb_release_latitude.ReadOnly = true;
            this.tb_release_latitude.Size = new System.Drawing.Size(161, 23);
            this.tb_release_latitude.TabIndex = 8;
            // 
            // tb_release_longitude
            // 
            this.tb_release_longitude.Location = new System.Drawing.Point(418, 42);
            this.tb_release_longitude.Name = "tb_release_longitude";
            this.tb_release_longitude.ReadOnly = true;
            this.tb_release_longitude.Size = new System.Drawing.Size(161, 23);
            this.tb_release_longitude.TabIndex = 9;
            // 
            // tb_ReleaseDate
            // 
            this.tb_ReleaseDate.Location = new System.Drawing.Point(128, 42);
            this.tb_ReleaseDate.Name = "tb_ReleaseDate";
            this.tb_ReleaseDate.ReadOnly = true;
            this.tb_ReleaseDate.Size = new System.Drawing.Size(161, 23);
            this.tb_ReleaseDate.TabIndex = 10;
            // 
            // tb_ReleaseTime
            // 
            this.tb_ReleaseTime.Location = new System.Drawing.Point(128, 66);
            this.tb_ReleaseTime.Name = "tb_ReleaseTime";
            this.tb_ReleaseTime.ReadOnly = true;
            this.tb_ReleaseTime.Size = new System.Drawing.Size(161, 23);
            this.tb_ReleaseTime.TabIndex = 11;
            // 
            // tb_ReleasePoint
            // 
            this.tb_ReleasePoint.Location = new System.Drawing.Point(128, 90);
            this.tb_ReleasePoint.Name = "tb_ReleasePoint";
            this.tb_ReleasePoint.ReadOnly = true;
            this.tb_ReleasePoint.Size = new System.Drawing.Size(161, 23);
            this.tb_ReleasePoint.TabIndex = 12;
            // 
            // tb_Recenumber
            // 
            this.tb_Recenumber.Location = new System.Drawing.Point(418, 65);
            this.tb_Recenumber.Name = "tb_Recenumber";
            this.tb_Recenumber.ReadOnly = true;
            this.tb_Recenumber.Size = new System.Drawing.Size(161, 23);
            this.tb_Recenumber.TabIndex = 13;
            // 
            // tb_Distance
            // 
            this.tb_Distance.Location = new System.Drawing.Point(418, 88);
            this.tb_Distance.Name = "tb_Distance";
            this.tb_Distance.ReadOnly = true;
            this.tb_Distance.Size = new System.Drawing.Size(161, 23);
            this.tb_Distance.TabIndex = 14;
            // 
            // lbl_ReleaseDAte
            // 
            this.lbl_ReleaseDAte.Location = new System.Drawing.Point(16, 45);
            this.lbl_ReleaseDAte.Name = "lbl_ReleaseDAte";
            this.lbl_ReleaseDAte.Size = new System.Drawing.Size(100, 23);
            this.lbl_ReleaseDAte.TabIndex = 15;
            this.lbl_ReleaseDAte.Text = "Release date";
            // 
            // lbl_ReleaseTime
            // 
            this.lbl_ReleaseTime.Location = new System.Drawing.Point(16, 70);
            this.lbl_ReleaseTime.Name = "lbl_ReleaseTime";
            this.lbl_ReleaseTime.Size = new System.Drawing.Size(100, 23);
            this.lbl_ReleaseTime.TabIndex = 16;
            this.lbl_ReleaseTime.Text = "Release time";
            // 
            // lbl_ReleasePoint
            // 
            this.lbl_ReleasePoint.Location = new System.Drawing.Point(16, 93);
            this.lbl_ReleasePoint.Name = "lbl_ReleasePoint";
            this.lbl_ReleasePoint.Size = new System.Drawing.Size(100, 23);
            this.lbl_ReleasePoint.TabIndex = 17;
            this.lbl_ReleasePoint.Text = "Release point";
            // 
            // lbl_RaceName
            // 
            this.lbl_RaceName.Location = new System.Drawing.Point(16, 22);
            this.lbl_RaceName.Name = "lbl_RaceName";
            this.lbl_RaceName.Size = new System.Drawing.Size(100, 23);
            this.lbl_RaceName.TabIndex = 18;
            this.lbl_RaceName.Text = "Race name";
            // 
            // lbl_releaseLatitude
            // 
            this.lbl_releaseLatitude.Location = new System.Drawing.Point(303, 22);
            this.lbl_releaseLatitude.Name = "lbl_releaseLatitude";
            this.lbl_releaseLatitude.Size = new System.Drawing.Size(100, 23);
            this.lbl_releaseLatitude.TabIndex = 19;
            this.lbl_releaseLatitude.Text = "Latitude";
            // 
            // lbl_ReleaseLongitude
            // 
            this.lbl_ReleaseLongitude.Location = new System.Drawing.Point(303, 45);
            this.lbl_ReleaseLongitude.Name = "lbl_ReleaseLongitude";
            this.lbl_ReleaseLongitude.Size = new System.Drawing.Size(100, 23);
            this.lbl_ReleaseLongitude.TabIndex = 20;
            this.lbl_ReleaseLongitude.Text = "Longitude";
            // 
            // lbl_RaceNumber
            // 
            this.lbl_RaceNumber.Location = new System.Drawing.Point(303, 68);
            this.lbl_RaceNumber.Name = "lbl_RaceNumber";
            this.lbl_RaceNumber.Size = new System.Drawing.Size(100, 23);
            this.lbl_RaceNumber.TabIndex = 21;
            this.lbl_RaceNumber.Text = "Race number";
            // 
            // lbl_Ditance
            // 
            this.lbl_Ditance.Location = new System.Drawing.Point(303, 91);
            this.lbl_Ditance.Name = "lbl_Ditance";
            this.lbl_Ditance.Size = new System.Drawing.Size(100, 23);
            this.lbl_Ditance.TabIndex = 22;
            this.lbl_Ditance.Text = "Distance";
            // 
            // tb_RaceID
            // 
            this.tb_RaceID.Enabled = false;
            this.tb_RaceID.Location = new System.Drawing.Point(709, 151);
            this.tb_RaceID.Name = "tb_RaceID";
            this.tb_RaceID.Size = new System.Drawing.Size(0, 20);
            this.tb_RaceID.TabIndex = 25;
            this.tb_RaceID.TextChanged += new System.EventHandler(this.tb_RaceID_TextChanged);
            // 
            // tb_FancierName
            // 
            this.tb_FancierName.Enabled = false;
            this.tb_FancierName.Location = new System.Drawing.Point(600, 20);
            this.tb_FancierName.Name = "tb_FancierName";
            this.tb_FancierName.Size = new System.Drawing.Size(0, 23);
            this.tb_FancierName.TabIndex = 26;
            // 
            // tb_FancierNumber
            // 
            this.tb_FancierNumber.Enabled = false;
            this.tb_FancierNumber.Location = new System.Drawing.Point(709, 174);
            this.tb_FancierNumber.Name = "tb_FancierNumber";
            this.tb_FancierNumber.Size = new System.Drawing.Size(0, 20);
            this.tb_FancierNumber.TabIndex = 27;
            // 
            // statusStrip_main
            // 
            this.statusStrip_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_m1});
            this.statusStrip_main.Location = new System.Drawing.Point(0, 651);
            this.statusStrip_main.Name = "statusStrip_main";
            this.statusStrip_main.Size = new System.Drawing.Size(1003, 22);
            this.statusStrip_main.TabIndex = 29;
            this.statusStrip_main.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_m1
            // 
            this.toolStripStatusLabel_m1.Name = "toolStripStatusLabel_m1";
            this.toolStripStatusLabel_m1.Size = new System.Drawing.Size(154, 17);
            this.toolStripStatusLabel_m1.Text = "No BRADEDEX M1 connected";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1003, 24);
            this.menuStrip1.TabIndex = 30;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eNToolStripMenuItem,
            this.jPToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.languageToolStripMenuItem.Text = "Language";
            // 
            // eNToolStripMenuItem
            // 
            this.eNToolStripMenuItem.Name = "eNToolStripMenuItem";
            this.eNToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.eNToolStripMenuItem.Text = "EN";
            this.eNToolStripMenuItem.Click += new System.EventHandler(this.eNToolStripMenuItem_Click);
            // 
            // jPToolStripMenuItem
            // 
            this.jPToolStripMenuItem.Name = "jPToolStripMenuItem";
            this.jPToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.jPToolStripMenuItem.Text = "JP";
            this.jPToolStripMenuItem.Click += new System.EventHandler(this.jPToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Visible = false;
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Visible = false;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem,
            this.deviceManagerToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.helpToolStripMenuItem1});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "&Check for updates";
            this.checkForUpdatesToolStripMenuItem.Visible = false;
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // deviceManagerToolStripMenuItem
            // 
            this.deviceManagerToolStripMenuItem.Name = "deviceManagerToolStripMenuItem";
            this.deviceManagerToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.deviceManagerToolStripMenuItem.Text = "&Device Manager";
            this.deviceManagerToolStripMenuItem.Click += new System.EventHandler(this.deviceManagerToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.helpToolStripMenuItem1.Text = "&Help";
            this.helpToolStripMenuItem1.Visible = false;
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tP_history);
            this.tabControl1.Controls.Add(this.tP_print);
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(12, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(979, 621);
            this.tabControl1.TabIndex = 31;
            // 
            // tP_history
            // 
            this.tP_history.Controls.Add(this.label1);
            this.tP_history.Controls.Add(this.button1);
            this.tP_history.Controls.Add(this.tb_FancierShort);
            this.tP_history.Controls.Add(this.btn_save_file);
            this.tP_history.Controls.Add(this.btn_open_file);
            this.tP_history.Controls.Add(this.gb_select_fancier_race);
            this.tP_history.Controls.Add(this.gb_history_race);
            this.tP_history.Controls.Add(this.pictureBox1);
            this.tP_history.Controls.Add(this.dataGridView3);
            this.tP_history.Controls.Add(this.tb_FancierNumber);
            this.tP_history.Controls.Add(this.btn_export_to_excel);
            this.tP_history.Controls.Add(this.btn_crystal_report);
            this.tP_history.Controls.Add(this.tb_RaceID);
            this.tP_history.ImageIndex = 0;
            this.tP_history.Location = new System.Drawing.Point(4, 31);
            this.tP_history.Name = "tP_history";
            this.tP_history.Padding = new System.Windows.Forms.Padding(3);
            this.tP_history.Size = new System.Drawing.Size(971, 586);
            this.tP_history.TabIndex = 0;
            this.tP_history.Text = "History";
            this.tP_history.UseVisualStyleBackColor = true;
            this.tP_history.Click += new System.EventHandler(this.tP_history_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(693, 132);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 29);
            this.label1.TabIndex = 38;
            this.label1.Text = "Testversion";
            this.label1.Visible = false;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(877, 242);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 37;
            this.button1.Text = "Open";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tb_FancierShort
            // 
            this.tb_FancierShort.Enabled = false;
            this.tb_FancierShort.Location = new System.Drawing.Point(709, 197);
            this.tb_FancierShort.Name = "tb_FancierShort";
            this.tb_FancierShort.Size = new System.Drawing.Size(0, 20);
            this.tb_FancierShort.TabIndex = 36;
            // 
            // btn_save_file
            // 
            this.btn_save_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_save_file.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_save_file.Image = global::GaldeZo.Properties.Resources.save;
            this.btn_save_file.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_save_file.Location = new System.Drawing.Point(185, 525);
            this.btn_save_file.Name = "btn_save_file";
            this.btn_save_file.Size = new System.Drawing.Size(157, 55);
            this.btn_save_file.TabIndex = 35;
            this.btn_save_file.Text = "&Save";
            this.btn_save_file.UseVisualStyleBackColor = true;
            this.btn_save_file.Click += new System.EventHandler(this.btn_save_file_Click);
            // 
            // btn_open_file
            // 
            this.btn_open_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_open_file.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_open_file.Image = global::GaldeZo.Properties.Resources.open;
            this.btn_open_file.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_open_file.Location = new System.Drawing.Point(22, 525);
            this.btn_open_file.Name = "btn_open_file";
            this.btn_open_file.Size = new System.Drawing.Size(157, 55);
            this.btn_open_file.TabIndex = 34;
            this.btn_open_file.Text = "&Open";
            this.btn_open_file.UseVisualStyleBackColor = true;
            this.btn_open_file.Click += new System.EventHandler(this.btn_open_file_Click);
            // 
            // gb_select_fancier_race
            // 
            this.gb_select_fancier_race.Controls.Add(this.cb_race);
            this.gb_select_fancier_race.Controls.Add(this.btn_refresh);
            this.gb_select_fancier_race.Controls.Add(this.cb_fancier);
            this.gb_select_fancier_race.Controls.Add(this.lbl_race);
            this.gb_select_fancier_race.Controls.Add(this.lbl_fancier);
            this.gb_select_fancier_race.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_select_fancier_race.Location = new System.Drawing.Point(22, 15);
            this.gb_select_fancier_race.Name = "gb_select_fancier_race";
            this.gb_select_fancier_race.Size = new System.Drawing.Size(598, 111);
            this.gb_select_fancier_race.TabIndex = 33;
            this.gb_select_fancier_race.TabStop = false;
            this.gb_select_fancier_race.Text = "Selct Fancier and Race";
            // 
            // btn_refresh
            // 
            this.btn_refresh.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_refresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_refresh.Image = global::GaldeZo.Properties.Resources.refresh;
            this.btn_refresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_refresh.Location = new System.Drawing.Point(418, 30);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(157, 55);
            this.btn_refresh.TabIndex = 28;
            this.btn_refresh.Text = "&Refresh";
            this.btn_refresh.UseVisualStyleBackColor = true;
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // lbl_race
            // 
            this.lbl_race.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_race.Location = new System.Drawing.Point(10, 63);
            this.lbl_race.Name = "lbl_race";
            this.lbl_race.Size = new System.Drawing.Size(100, 23);
            this.lbl_race.TabIndex = 30;
            this.lbl_race.Text = "Race";
            // 
            // lbl_fancier
            // 
            this.lbl_fancier.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_fancier.Location = new System.Drawing.Point(10, 33);
            this.lbl_fancier.Name = "lbl_fancier";
            this.lbl_fancier.Size = new System.Drawing.Size(100, 23);
            this.lbl_fancier.TabIndex = 29;
            this.lbl_fancier.Text = "Fancier";
            // 
            // gb_history_race
            // 
            this.gb_history_race.Controls.Add(this.tb_ReleaseDate);
            this.gb_history_race.Controls.Add(this.tb_release_longitude);
            this.gb_history_race.Controls.Add(this.tb_release_latitude);
            this.gb_history_race.Controls.Add(this.tb_Recenumber);
            this.gb_history_race.Controls.Add(this.lbl_RaceName);
            this.gb_history_race.Controls.Add(this.tb_Distance);
            this.gb_history_race.Controls.Add(this.lbl_ReleasePoint);
            this.gb_history_race.Controls.Add(this.tb_FancierName);
            this.gb_history_race.Controls.Add(this.lbl_releaseLatitude);
            this.gb_history_race.Controls.Add(this.lbl_ReleaseTime);
            this.gb_history_race.Controls.Add(this.lbl_ReleaseLongitude);
            this.gb_history_race.Controls.Add(this.lbl_ReleaseDAte);
            this.gb_history_race.Controls.Add(this.lbl_RaceNumber);
            this.gb_history_race.Controls.Add(this.tb_ReleaseTime);
            this.gb_history_race.Controls.Add(this.lbl_Ditance);
            this.gb_history_race.Controls.Add(this.tb_ReleasePoint);
            this.gb_history_race.Controls.Add(this.tb_racename);
            this.gb_history_race.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_history_race.Location = new System.Drawing.Point(22, 132);
            this.gb_history_race.Name = "gb_history_race";
            this.gb_history_race.Size = new System.Drawing.Size(598, 130);
            this.gb_history_race.TabIndex = 32;
            this.gb_history_race.TabStop = false;
            this.gb_history_race.Text = "Race";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(726, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(239, 58);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            // 
            // btn_export_to_excel
            // 
            this.btn_export_to_excel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_export_to_excel.Enabled = false;
            this.btn_export_to_excel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_export_to_excel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_export_to_excel.Image = global::GaldeZo.Properties.Resources.excel;
            this.btn_export_to_excel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_export_to_excel.Location = new System.Drawing.Point(795, 525);
            this.btn_export_to_excel.Name = "btn_export_to_excel";
            this.btn_export_to_excel.Size = new System.Drawing.Size(157, 55);
            this.btn_export_to_excel.TabIndex = 23;
            this.btn_export_to_excel.Text = "&Export";
            this.btn_export_to_excel.UseVisualStyleBackColor = true;
            this.btn_export_to_excel.Click += new System.EventHandler(this.btn_export_to_excel_Click);
            // 
            // btn_crystal_report
            // 
            this.btn_crystal_report.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_crystal_report.Enabled = false;
            this.btn_crystal_report.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_crystal_report.Image = global::GaldeZo.Properties.Resources.print;
            this.btn_crystal_report.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_crystal_report.Location = new System.Drawing.Point(632, 525);
            this.btn_crystal_report.Name = "btn_crystal_report";
            this.btn_crystal_report.Size = new System.Drawing.Size(157, 55);
            this.btn_crystal_report.TabIndex = 24;
            this.btn_crystal_report.Text = "&Print";
            this.btn_crystal_report.UseVisualStyleBackColor = true;
            this.btn_crystal_report.Click += new System.EventHandler(this.btn_crystal_report_Click);
            // 
            // tP_print
            // 
            this.tP_print.Controls.Add(this.btn_print_printout);
            this.tP_print.Controls.Add(this.rtb_printout);
            this.tP_print.Controls.Add(this.btn_get_printout);
            this.tP_print.Controls.Add(this.pictureBox2);
            this.tP_print.ImageIndex = 1;
            this.tP_print.Location = new System.Drawing.Point(4, 31);
            this.tP_print.Name = "tP_print";
            this.tP_print.Padding = new System.Windows.Forms.Padding(3);
            this.tP_print.Size = new System.Drawing.Size(971, 586);
            this.tP_print.TabIndex = 1;
            this.tP_print.Text = "BRADEDEX M1 Printout";
            this.tP_print.UseVisualStyleBackColor = true;
            // 
            // btn_print_printout
            // 
            this.btn_print_printout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_print_printout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_print_printout.Image = global::GaldeZo.Properties.Resources.print;
            this.btn_print_printout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_print_printout.Location = new System.Drawing.Point(799, 527);
            this.btn_print_printout.Name = "btn_print_printout";
            this.btn_print_printout.Size = new System.Drawing.Size(157, 55);
            this.btn_print_printout.TabIndex = 35;
            this.btn_print_printout.Text = "&Print";
            this.btn_print_printout.UseVisualStyleBackColor = true;
            this.btn_print_printout.Click += new System.EventHandler(this.btn_print_printout_Click);
            // 
            // rtb_printout
            // 
            this.rtb_printout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_printout.BackColor = System.Drawing.Color.White;
            this.rtb_printout.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_printout.Location = new System.Drawing.Point(25, 70);
            this.rtb_printout.Name = "rtb_printout";
            this.rtb_printout.ReadOnly = true;
            this.rtb_printout.ShortcutsEnabled = false;
            this.rtb_printout.Size = new System.Drawing.Size(931, 451);
            this.rtb_printout.TabIndex = 34;
            this.rtb_printout.Text = "";
            // 
            // btn_get_printout
            // 
            this.btn_get_printout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_get_printout.Image = global::GaldeZo.Properties.Resources.refresh;
            this.btn_get_printout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_get_printout.Location = new System.Drawing.Point(25, 9);
            this.btn_get_printout.Name = "btn_get_printout";
            this.btn_get_printout.Size = new System.Drawing.Size(157, 55);
            this.btn_get_printout.TabIndex = 33;
            this.btn_get_printout.Text = "Read Printout";
            this.btn_get_printout.UseVisualStyleBackColor = true;
            this.btn_get_printout.Click += new System.EventHandler(this.btn_get_printout_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(728, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(239, 58);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 32;
            this.pictureBox2.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "history.png");
            this.imageList1.Images.SetKeyName(1, "print.png");
            // 
            // tmr_get_printout
            // 
            this.tmr_get_printout.Interval = 1000;
            this.tmr_get_printout.Tick += new System.EventHandler(this.tmr_get_printout_Tick);
            // 
            // historyData1
            // 
            this.historyData1.DataSetName = "HistoryData";
            this.historyData1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // frm_main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1003, 673);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip_main);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frm_main";
            this.Text = "frm_main";
            this.Load += new System.EventHandler(this.frm_main_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.statusStrip_main.ResumeLayout(false);
            this.statusStrip_main.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tP_history.ResumeLayout(false);
            this.tP_history.PerformLayout();
            this.gb_select_fancier_race.ResumeLayout(false);
            this.gb_history_race.ResumeLayout(false);
            this.gb_history_race.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tP_print.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyData1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
