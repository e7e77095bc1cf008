using System;
using System.Drawing;
using System.Windows.Forms;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// The Profiler report: the tree of stamps with their times, shown in a tree view.
	/// </summary>
	public class FormResults : Form
	{
		private TreeView mTreeView;

		/// <param name="result">The root stamp; null while stamps are still open, and then the
		/// report is empty.</param>
		public FormResults(TreeNode result)
		{
			this.Text = "Profiler";
			this.ClientSize = new Size(480, 360);
			this.StartPosition = FormStartPosition.CenterScreen;

			mTreeView = new TreeView();
			mTreeView.Dock = DockStyle.Fill;
			if (result != null)
			{
				mTreeView.Nodes.Add((TreeNode)result.Clone());
				mTreeView.ExpandAll();
			}
			this.Controls.Add(mTreeView);
		}
	}
}
