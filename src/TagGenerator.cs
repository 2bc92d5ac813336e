/*
 * Builds a numbered list of tags from a prefix, an index range and a number format, and can give
 * each tag a consecutive start number. Each input change calls GenerateTags, which rebuilds m_Tags
 * and updates the previews. m_Lock stops the value-changed events that GenerateTags raises itself
 * from running it again. ShowTagGenerator shows the form centred on its owner and returns the list
 * on OK, or null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TagReaderKeyboard
{
	public partial class TagGenerator : Form
	{
		#region Properties
		private List<TagElement> m_Tags;
		#endregion

		#region private GenerateTags()
		private bool m_Lock = false;

		private void GenerateTags()
		{
			if (m_Lock)
				return;

			string tagPrefix = tbxPrefix.Text;
			string indexFmt = tbxIndexFmt.Text;
			bool assignStartNums = chkAssignStartNums.Checked;
			int indexFirst = Convert.ToInt32(nudIndexFirst.Value);
			int indexLast = Convert.ToInt32(nudIndexLast.Value);
			int startNumFirst = Convert.ToInt32(nudStartNumFirst.Value);
			int cutOffLength = 0;

			// An all-zero format such as 00 also cuts longer numbers down to its width. Index 100
			// becomes 00, so with prefix AAAAA the range 1 to 100 runs AAAAA01 to AAAAA00.
			if (indexFmt == new string('0', indexFmt.Length))
			{
				cutOffLength = indexFmt.Length;
			}

			m_Tags.Clear();
			try
			{
				for (int i = indexFirst; i <= indexLast; i++)
				{
					string tag = string.Format("{0:" + indexFmt + "}", i);
					if (cutOffLength > 0)
					{
						tag = tag.Substring(tag.Length - cutOffLength);
					}
					string startNum = (assignStartNums ? Convert.ToString(startNumFirst++) : null);
					m_Tags.Add(new TagElement(null, tagPrefix + tag, startNum));
				}

				// Setting nudStartNumLast fires nudStartNumEnd_ValueChanged, which sets
				// nudStartNumFirst and so fires nud_ValueChanged. The lock makes those nested
				// calls return at once.
				m_Lock = true;
				lblStartNum.Visible = assignStartNums;
				nudStartNumFirst.Visible = assignStartNums;
				nudStartNumLast.Visible = assignStartNums;

				nudStartNumLast.Value = nudStartNumFirst.Value + m_Tags.Count - 1;
				lblPreview.Text = string.Format("{0} tags will be generated.", m_Tags.Count);
				lblPreviewFirst.Text = m_Tags[0].ID;
				lblPreviewLast.Text = m_Tags[m_Tags.Count - 1].ID;
			}
			catch
			{
				// An empty range (first above last) or a last start number outside the control's
				// limits ends up here.
				lblPreview.Text = "Error. Please check your input values.";
			}

			m_Lock = false;
		}
		#endregion

		#region public TagGenerator()
		public TagGenerator()
		{
			InitializeComponent();
			m_Tags = new List<TagElement>();
			GenerateTags();
		}
		#endregion
		#region public static List<TagElement> ShowTagGenerator(Form owner)
		public static List<TagElement> ShowTagGenerator(Form owner)
		{
			TagGenerator generator = new TagGenerator();

			//Center in middle of parent
			generator.Left = owner.Left + (owner.Width - generator.Width) / 2;
			generator.Top = owner.Top + (owner.Height - generator.Height) / 2;

			List<TagElement> tags = null;
			if (generator.ShowDialog() == DialogResult.OK)
			{
				tags = generator.m_Tags;
			}
			generator.Dispose();

			return tags;
		}
		#endregion

		private void tbx_TextChanged(object sender, EventArgs e)
		{
			GenerateTags();
		}

		private void nud_ValueChanged(object sender, EventArgs e)
		{
			GenerateTags();
		}

		private void tbxPrefix_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void nudStartNumEnd_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Editing the last start number moves the first one so that there is one number
				// per tag: 100 tags and a last of 150 give a first of 51. A result below the
				// control's minimum throws, and the regenerate then resets the last value to
				// match.
				nudStartNumFirst.Value = nudStartNumLast.Value - Convert.ToDecimal(m_Tags.Count) + 1;
			}
			catch { GenerateTags(); }
		}

		private void chkAssignStartNums_CheckedChanged(object sender, EventArgs e)
		{
			GenerateTags();
		}

		private void TagGenerator_Load(object sender, EventArgs e)
		{

		}

		private void lblPreviewLast_Click(object sender, EventArgs e)
		{

		}

		private void groupBox2_Enter(object sender, EventArgs e)
		{

		}
	}
}
