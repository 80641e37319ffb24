/*
 * A user control that evaluates arithmetic typed into its upper text box and shows the decimal
 * result in a read-only box below it. Every text change runs CEval.Eval on the input, and any
 * exception counts as 0. Only when that number differs from the stored value does the control
 * update the result box and raise ValueChanged. Text reads and writes the input box directly, so
 * setting it in code goes through the same evaluation. Resize stacks both boxes at the control's
 * full width.
 */
namespace MyMoney {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using MyEval;

	public class CalInput : UserControl {
		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.IContainer components;
		private TextBox textBox_Input;
		private TextBox textBox_Result;
		private decimal _value;

		/// <summary> 清除任何使用中的資源。</summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent() {
			this.textBox_Result = new System.Windows.Forms.TextBox();
			this.textBox_Input = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox_Result
			// 
			this.textBox_Result.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox_Result.Location = new System.Drawing.Point(0, 22);
			this.textBox_Result.Name = "textBox_Result";
			this.textBox_Result.ReadOnly = true;
			this.textBox_Result.Size = new System.Drawing.Size(149, 22);
			this.textBox_Result.TabIndex = 10;
			// 
			// textBox_Input
			// 
			this.textBox_Input.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox_Input.Location = new System.Drawing.Point(0, 0);
			this.textBox_Input.Name = "textBox_Input";
			this.textBox_Input.Size = new System.Drawing.Size(149, 22);
			this.textBox_Input.TabIndex = 9;
			this.textBox_Input.Text = "0";
			this.textBox_Input.TextChanged += new System.EventHandler(this.textBox_Input_TextChanged);
			// 
			// CalInput
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox_Result);
			this.Controls.Add(this.textBox_Input);
			this.Name = "CalInput";
			this.Size = new System.Drawing.Size(149, 45);
			this.Resize += new System.EventHandler(this.CalInput_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public CalInput() {
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		private void CalInput_Resize(object sender, System.EventArgs e) {
			textBox_Input.Left = 0;
			textBox_Input.Top = 0;
			textBox_Input.Width = this.Width;
			textBox_Result.Left = 0;
			textBox_Result.Top = textBox_Input.Bottom;
			textBox_Result.Width = this.Width;
			// Height becomes the sum of the two box heights, so the control always fits exactly
			// the input box and the result box.
			this.Height = textBox_Input.Height + textBox_Result.Height;
		}

		public decimal Value {
			get { return _value; }
		}

		public event System.EventHandler ValueChanged;

		[
		Bindable(true),
		Browsable(true),
		EditorBrowsable(EditorBrowsableState.Always)
		]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text {
			get { return textBox_Input.Text; }
			set { textBox_Input.Text = value; }
		}

		private void textBox_Input_TextChanged(object sender, System.EventArgs e) {
			decimal val;
			try {
				val = CEval.Eval(textBox_Input.Text);
			} catch { // within expression editing time, it may throw exception on invalid input.
				val = 0;
			}
			// Because _value starts at 0, input that evaluates to 0, or fails, leaves the result
			// box blank and raises no event until some other value has appeared first.
			if (val != _value) {
				this._value = val;
				this.textBox_Result.Text = _value.ToString();
				if (ValueChanged != null) {
					ValueChanged(this, e);
				}
			}
		}

	}
}
