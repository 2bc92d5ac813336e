/*
 * Exercises the main form's tag lists and the tag generator by reading private fields and calling
 * private handlers by name through FormHelper. Tags reach the inventory either through ImportTags
 * and LoadTags or through Detect, which repeats the form's per-tag update steps. Calls that show
 * dialogs run inside FormHelper.Answering, which returns the texts shown and lets a delegate fill
 * in each dialog and choose its result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TagReaderKeyboard.Tests
{
	public class TagListTests : FormTests
	{
		/// <summary>
		/// The object cast makes the whole string array one argument; without it the array would
		/// spread into the params list as separate arguments.
		/// </summary>
		private static List<TagElement> Import(frmMain form, params string[] lines)
		{
			return (List<TagElement>)FormHelper.Call(form, "ImportTags", (object)lines);
		}

		/// <summary>
		/// Tests that check selection or row order call this before adding tags.
		/// </summary>
		private static ListView Inventory(frmMain form)
		{
			// Mono keeps selection and sorting only for a list on the visible tab.
			FormHelper.Get<TabControl>(form, "tctTabs").SelectedTab = FormHelper.Get<TabPage>(form, "tpgInventory");
			return FormHelper.Get<ListView>(form, "lvwTagInventory");
		}

		/// <summary>
		/// Summary rows are included; in the inventory list, column 1 holds the tag ID.
		/// </summary>
		private static string[] Column(ListView list, int column)
		{
			List<string> cells = new List<string>();
			foreach (ListViewItem item in list.Items) cells.Add(item.SubItems[column].Text);
			return cells.ToArray();
		}

		/// <summary>
		/// Each tag goes to the front of the history and inventory lists and to the end of the
		/// current inventory, so the newest tag is the top row.
		/// </summary>
		private static void Detect(frmMain form, params string[] ids)
		{
			List<TagElement> inventory = FormHelper.Get<List<TagElement>>(form, "m_TagInventory");
			ReaderActiveTimingBox reader = new ReaderActiveTimingBox();
			// What UpdateTags does for each new tag, as a reader reports it
			foreach (string id in ids)
			{
				TagElement tag = new TagElement(reader, id, "2.73 V", "21 °C", DateTime.Now);
				FormHelper.Get<List<TagElement>>(form, "m_TagHistory").Insert(0, tag);
				// The start number is looked up before the rows are built, so a number from an
				// active chip file already shows in them.
				FormHelper.Call(form, "UpdateTagStartNum", tag, null);
				FormHelper.Call(form, "AddTagHistoryItem", tag, 0);
				tag.IsInCurrent = true;
				FormHelper.Get<List<TagElement>>(form, "m_CurrentInventory").Add(tag);
				inventory.Insert(0, tag);
				FormHelper.Call(form, "AddTagInventoryItem", tag, 0, false);
			}
		}

		[Fact]
		public void ImportFindsColumnsAndDropsHeadersAndBadLines()
		{
			using (frmMain form = FormHelper.CreateForm())
			{
				// The header row and the empty line are dropped, AAA3 is rejected because x4 is
				// not a number in the number column, and AAA4 is kept with empty cells, giving
				// three tags.
				List<TagElement> tags = Import(form, "Tag;Number;Voltage", "AAA1;12;2.73 V", "AAA2;13;2.80", "AAA3;x4;2.80", "", "AAA4;;");
				Assert.Equal(new string[] { "AAA1", "AAA2", "AAA4" }, tags.ConvertAll(delegate(TagElement t) { return t.ID; }).ToArray());
				Assert.Equal("12", tags[0].StartNumber);
				Assert.Equal("2.73 V", tags[0].BatteryInfo);
				// An empty number cell yields null, not an empty string.
				Assert.Null(tags[2].StartNumber);

				// With tab separators and the number first, columns are found by content rather
				// than position: 101 becomes the start number and BBB1 the ID.
				tags = Import(form, "101\tBBB1\t2.50", "102\tBBB2\t2.60");
				Assert.Equal("BBB1", tags[0].ID);
				Assert.Equal("101", tags[0].StartNumber);
				Assert.Equal("2.60", tags[1].BatteryInfo);

				// Lines that are empty or hold only spaces give an empty list, not an error.
				Assert.Empty(Import(form, "", "   "));

				// An empty number cell on the last line leaves the number column to the numbers
				Assert.Equal(5, Import(form, "AAA003;3", "AAA004;4", "AAA005;50", "AAA006;6", "BBB100;").Count);
			}
		}

		[Fact]
		public void FileComparisonColumnsAndInventoryEditing()
		{
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView inventory = Inventory(form);
				Detect(form, "AAA1", "AAA9");
				// AAA1 and AAA9 are detected and the file holds AAA1 to AAA3, so AAA2 and AAA3 are
				// missing in the list and AAA9 is missing in the file.
				List<string> said = FormHelper.Answering(delegate { FormHelper.Call(form, "LoadTags", Import(form, "AAA1;1", "AAA2;2", "AAA3;3"), "a.csv", false); });
				Assert.Equal("Loaded 3 tags from a.csv.\n\n2 loaded tags were missing in list\n1 list tags were missing in loaded tags", said[0]);
				// Loading adds two summary rows at the top, with 3 loaded and 1 missing tag in the
				// file column keyed "0", which is titled with the file name.
				Assert.Equal("Total tags", inventory.Items[0].SubItems[1].Text);
				Assert.Equal("3", inventory.Items[0].SubItems["0"].Text);
				Assert.Equal("Missing tags", inventory.Items[1].SubItems[1].Text);
				Assert.Equal("1", inventory.Items[1].SubItems["0"].Text);
				Assert.Equal("a.csv", inventory.Columns[inventory.Columns.Count - 1].Text);
				// Light blue marks a tag that is both detected and loaded, khaki one that is only
				// in the file.
				Assert.Equal(Color.LightBlue, inventory.Items["AAA1"].BackColor);
				Assert.Equal(Color.Khaki, inventory.Items["AAA2"].BackColor);
				Assert.Equal("4 tags (3 different)", FormHelper.Get<ToolStripLabel>(form, "tslTagInventoryCount").Text);

				// Ctrl+A selects every row, summary rows included.
				FormHelper.Call(form, "lvwTagInventory_KeyDown", inventory, new KeyEventArgs(Keys.Control | Keys.A));
				Assert.Equal(inventory.Items.Count, inventory.SelectedItems.Count);
				inventory.SelectedItems.Clear();
				inventory.Items["AAA9"].Selected = true;
				inventory.Items["AAA2"].Selected = true;
				// The selected tags get consecutive numbers starting from the value typed into the
				// dialog, here 100 for AAA9 and 101 for AAA2.
				said = FormHelper.Answering(delegate { FormHelper.Call(form, "tmiTagInventorySetStartNum_Click", null, null); },
					delegate(Form dialog) { dialog.Controls[1].Text = "100"; return DialogResult.OK; });
				Assert.Equal(new string[] { "100", "101" }, new string[] { inventory.Items["AAA9"].SubItems["startnumber"].Text, inventory.Items["AAA2"].SubItems["startnumber"].Text });
				// Only the input dialog gets the text; a value that is not a number makes the form
				// show an error, the second collected text.
				said = FormHelper.Answering(delegate { FormHelper.Call(form, "tmiTagInventorySetStartNum_Click", null, null); },
					delegate(Form dialog) { if (dialog is InputBox) dialog.Controls[1].Text = "abc"; return DialogResult.OK; });
				Assert.Equal("Invalid number entered.", said[1]);

				// Everything but AAA1 is selected, summary rows included, yet deleting removes
				// only AAA9, AAA2 and AAA3.
				FormHelper.Call(form, "lvwTagInventory_KeyDown", inventory, new KeyEventArgs(Keys.Control | Keys.A));
				inventory.Items["AAA1"].Selected = false;
				FormHelper.Call(form, "tmiTagInventoryDeleteItem_Click", null, null);
				Assert.Null(inventory.Items["AAA2"]);
				Assert.Equal(new string[] { "Total tags", "Missing tags", "AAA1" }, Column(inventory, 1));
				// Clearing file items drops the summary rows and keeps the detected AAA1; the
				// plain clear then empties the list.
				FormHelper.Call(form, "tsbTagInventoryClearFileItems_Click", null, null);
				Assert.Equal(new string[] { "AAA1" }, Column(inventory, 1));
				FormHelper.Call(form, "tsbTagInventoryClear_Click", null, null);
				Assert.Empty(inventory.Items);
			}
		}

		[Fact]
		public void GeneratorMakesNumberedTags()
		{
			// The generator rebuilds its tag list as soon as a control changes, so m_Tags is read
			// right after setting values.
			using (TagGenerator generator = new TagGenerator())
			{
				FormHelper.Get<TextBox>(generator, "tbxPrefix").Text = "GEN";
				FormHelper.Get<NumericUpDown>(generator, "nudIndexFirst").Value = 99;
				FormHelper.Get<NumericUpDown>(generator, "nudIndexLast").Value = 101;
				FormHelper.Get<NumericUpDown>(generator, "nudStartNumFirst").Value = 7;
				FormHelper.Get<CheckBox>(generator, "chkAssignStartNums").Checked = true;
				List<TagElement> tags = FormHelper.Get<List<TagElement>>(generator, "m_Tags");
				// Indexes 99 to 101 become two-digit suffixes, so 100 and 101 wrap to 00 and 01;
				// start numbers count up from 7, giving 9 for the third tag.
				Assert.Equal(new string[] { "GEN99", "GEN00", "GEN01" }, tags.ConvertAll(delegate(TagElement t) { return t.ID; }).ToArray());
				Assert.Equal("9", tags[2].StartNumber);
				Assert.Equal("3 tags will be generated.", FormHelper.Get<Label>(generator, "lblPreview").Text);

				// A first index above the last one turns the preview into an error message.
				FormHelper.Get<NumericUpDown>(generator, "nudIndexFirst").Value = 200;
				Assert.Equal("Error. Please check your input values.", FormHelper.Get<Label>(generator, "lblPreview").Text);
			}

			using (frmMain form = FormHelper.CreateForm())
			{
				// Only the generator dialog is changed; the load summary is the second collected
				// text, and AAAAA01, the first tag after the two summary rows, shows the generated
				// ID form.
				List<string> said = FormHelper.Answering(delegate { FormHelper.Call(form, "tsbTagInventoryLoadGenerate_Click", null, null); },
					delegate(Form dialog) { if (dialog is TagGenerator) FormHelper.Get<NumericUpDown>(dialog, "nudIndexLast").Value = 3; return DialogResult.OK; });
				Assert.Equal("Loaded 3 tags from Generator.\n\n3 loaded tags were missing in list\n0 list tags were missing in loaded tags", said[1]);
				Assert.Equal("AAAAA01", FormHelper.Get<ListView>(form, "lvwTagInventory").Items[2].SubItems[1].Text);
			}
		}

		[Fact]
		public void ListsSaveWithoutSummaryRows()
		{
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView inventory = Inventory(form);
				Detect(form, "AAA1");
				FormHelper.Answering(delegate { FormHelper.Call(form, "LoadTags", Import(form, "AAA1;5", "AAA2;6"), "a.txt", false); });
				// Columns 1 to 3 of all rows, without the summary rows: AAA1 has its detected
				// battery but no start number, AAA2 its file number but no battery.
				Assert.Equal("AAA1\t\t2.73 V\nAAA2\t6\t\n", ((string)FormHelper.Call(form, "ListViewToString", inventory, "\t", 1, 3, false, false)).Replace("\r", ""));
				inventory.Items["AAA2"].Selected = true;
				// The last flag limits the output to selected rows.
				Assert.Equal("AAA2;6;\n", ((string)FormHelper.Call(form, "ListViewToString", inventory, ";", 1, 3, false, true)).Replace("\r", ""));
				// The header flag puts the column titles first.
				string history = (string)FormHelper.Call(form, "ListViewToString", FormHelper.Get<ListView>(form, "lvwTagHistory"), ";", 1, -1, true, false);
				Assert.StartsWith("Date/Time;Tag ID;", history);
				Assert.Contains(";AAA1;;2.73 V;USB Timing Box", history);
			}
		}

		[Fact]
		public void ChipFileGivesStartNumbers()
		{
			// A relative path names a file in the application folder, not in the current one.
			string chips = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "chips.txt");
			// The first line is a header; the two mappings give the status count of 2.
			File.WriteAllLines(chips, new string[] { "Chip\tNumber", "AAA1\t17", "AAA2\t18" });
			using (frmMain form = FormHelper.CreateForm())
			{
				Detect(form, "AAA1");
				FormHelper.Get<TextBox>(form, "tbxTagChipFile").Text = "chips.txt";
				FormHelper.Get<CheckBox>(form, "chkTagChipFile").Checked = true;
				// Enabling the chip file loads it at once and fills in the number of the already
				// detected AAA1.
				Assert.Equal("Status: 2 allocations active", FormHelper.Get<Label>(form, "lblTagChipFile").Text);
				Assert.Equal("17", FormHelper.Get<ListView>(form, "lvwTagHistory").Items[0].SubItems["startnumber"].Text);
				Detect(form, "AAA2");
				Assert.Equal("18", FormHelper.Get<ListView>(form, "lvwTagInventory").Items["AAA2"].SubItems["startnumber"].Text);

				// After the file is removed, a refresh reports the read failure in the status
				// label.
				File.Delete(chips);
				FormHelper.Call(form, "btnTagChipFileRefresh_Click", null, null);
				Assert.Equal("Status: Error reading chip file!", FormHelper.Get<Label>(form, "lblTagChipFile").Text);
			}
		}

		[Fact]
		public void DetectionLogWritesEachNewTag()
		{
			string log = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "log.csv");
			// Removing any earlier log makes the first three lines predictable.
			File.Delete(log);
			using (frmMain form = FormHelper.CreateForm())
			{
				FormHelper.Get<TextBox>(form, "tbxTagLogFile").Text = "log.csv";
				FormHelper.Get<CheckBox>(form, "chkTagLogFile").Checked = true;
				TagElement tag = new TagElement(new ReaderActiveTimingBox(), "AAA1", "2.73 V", null, new DateTime(2026, 1, 2, 3, 4, 5));
				FormHelper.Call(form, "LogTag", tag);
				string[] lines = File.ReadAllLines(log);
				File.Delete(log);
				Assert.Equal("sellaro TagReaderKeyboard Log", lines[0]);
				Assert.Equal("Date/Time;Tag;Battery Info;Reader Device", lines[1]);
				Assert.Equal(tag.DetectionTime + ";AAA1;2.73 V;USB Timing Box", lines[2]);

				// Logging to a folder that does not exist sets the failure status instead of
				// throwing.
				FormHelper.Get<CheckBox>(form, "chkTagLogFile").Checked = false;
				FormHelper.Get<TextBox>(form, "tbxTagLogFile").Text = "/nonexistent/log.txt";
				FormHelper.Get<CheckBox>(form, "chkTagLogFile").Checked = true;
				FormHelper.Call(form, "LogTag", tag);
				Assert.Equal("Status: Could not write to file!", FormHelper.Get<Label>(form, "lblTagLogFile").Text);
			}
		}

		[Fact]
		public void ColumnClicksCycleTheSortOrder()
		{
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView inventory = Inventory(form);
				FormHelper.Answering(delegate { FormHelper.Call(form, "LoadTags", Import(form, "B;9", "C;100", "A;10"), "a.txt", false); });
				// Each click calls the form's column-click handler directly.
				Action<int> click = delegate(int column) { FormHelper.Call(form, "lvwTag_ColumnClick", inventory, new ColumnClickEventArgs(column)); };
				// Column 2 holds the start numbers 9, 100 and 10; the first click sorts them
				// numerically ascending, giving B, A, C, and the summary rows stay on top.
				click(2);
				Assert.Equal(new string[] { "Total tags", "Missing tags", "B", "A", "C" }, Column(inventory, 1));
				// A second click on the same column sorts descending: C, A, B.
				click(2);
				Assert.Equal(new string[] { "Total tags", "Missing tags", "C", "A", "B" }, Column(inventory, 1));
				// A third click returns to load order: B, C, A.
				click(2);
				Assert.Equal(new string[] { "Total tags", "Missing tags", "B", "C", "A" }, Column(inventory, 1));
				// A different column starts again with ascending order, here by ID.
				click(1);
				Assert.Equal(new string[] { "Total tags", "Missing tags", "A", "B", "C" }, Column(inventory, 1));
			}
		}
	}
}
