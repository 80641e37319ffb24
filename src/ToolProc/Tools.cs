/*
 * General Windows Forms helpers. InputBox shows a modal dialog with a multiline text box and
 * returns the text only when OK is clicked. SuitableSize walks a tree's nodes recursively and
 * returns the largest right and bottom edges of their bounds, which SqlForm uses to size a panel
 * to its TreeView.
 */
namespace ToolProc {
	using System.Drawing;
	using System.Windows.Forms;
	using System.Security.Principal;
	using System.Security.Permissions;
	using System.Xml.Serialization;

	public static class Tools {

		/// <summary> 指定提示訊息與預設值，傳回 OK 後的文字輸入。</summary>
		public static string InputBox(string prompt, string default_value) {
			var form = new Form();
			form.Text = prompt;
			form.ShowInTaskbar = false;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.StartPosition = FormStartPosition.CenterParent;

			var textbox = new TextBox();
			textbox.Multiline = true;
			textbox.ScrollBars = ScrollBars.Vertical;
			textbox.Font = new Font("Courier New", 9.75f);
			textbox.Dock = DockStyle.Fill;
			textbox.Text = default_value;

			var okbutton = new Button();
			okbutton.Text = "OK";
			// A button with a DialogResult closes the modal form with that result when clicked, so
			// no click handlers are needed.
			okbutton.DialogResult = DialogResult.OK;
			okbutton.Anchor = AnchorStyles.None;

			var cancelbutton = new Button();
			cancelbutton.Text = "Cancel";
			cancelbutton.DialogResult = DialogResult.Cancel;
			cancelbutton.Anchor = AnchorStyles.None;

			var panel = new TableLayoutPanel();
			panel.RowCount = 2;
			panel.ColumnCount = 2;
			// The text box spans both columns in the upper 60 percent, and OK and Cancel share the
			// lower row.
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 60.0F));
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 40.0F));
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
			panel.Controls.Add(textbox, 0, 0);
			panel.Controls.Add(okbutton, 0, 1);
			panel.Controls.Add(cancelbutton, 1, 1);
			panel.SetColumnSpan(textbox, 2);
			panel.Dock = DockStyle.Fill;

			form.Controls.Add(panel);

			string ret = null;
			// Cancel, or closing the dialog any other way, leaves ret null. A caller can therefore
			// tell that apart from an empty string confirmed with OK.
			if( form.ShowDialog() == DialogResult.OK ) {
				ret = textbox.Text;
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// after its text has been read.
			form.Dispose(); // easy GDI objects to dispose
			return ret;
		}








		public static Size SuitableSize(System.Windows.Forms.TreeView tv) {
			return SuitableSize(tv.Nodes);
		}
		/// <summary>
		/// Takes the largest Right and Bottom over every node and its descendants. Example: roots
		/// ending at 120 and 90 with a child ending at 150 give a width of 150. An empty collection
		/// gives 0x0.
		/// </summary>
		public static Size SuitableSize(TreeNodeCollection tns) {
			Size size = new Size();
			foreach(TreeNode tn in tns) {
				if( tn.Bounds.Right > size.Width ) size.Width = tn.Bounds.Right;
				if( tn.Bounds.Bottom > size.Height ) size.Height = tn.Bounds.Bottom;
				Size size2 = SuitableSize(tn.Nodes);
				if( size2.Width > size.Width ) size.Width = size2.Width;
				if( size2.Height > size.Height ) size.Height = size2.Height;
			}
			return size;
		}

	}

}
