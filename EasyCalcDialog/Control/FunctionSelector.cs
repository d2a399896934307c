/*
 * A two-button control that switches between a calculation mode and a symbol-selection mode. Each
 * button's click handler assigns Mode, and the Mode setter restyles both buttons: the active one
 * is flat, highlighted and out of the tab order, while the other is standard, tabbable and
 * focused. Only the click handlers raise ModeChanged, and only when the mode really changed, so
 * setting Mode from code notifies no one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EasyCalcDialog.Control
{
	/// <summary>
	/// FunctionSelector の概要の説明です。
	/// </summary>
	public class FunctionSelector : System.Windows.Forms.UserControl
	{
		public enum FunctionMode
		{
			CalcMode		= 0,
			SymbolSelectMode= 1,
		}

		public event EventHandler ModeChanged;

		private FunctionMode m_dialog_function_mode;
		private System.Windows.Forms.Button btnCalcMode;
		private System.Windows.Forms.Button btnSymbolSelectMode;
		private System.ComponentModel.Container components = null;

		public FunctionSelector()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FunctionSelector));
			this.btnCalcMode = new System.Windows.Forms.Button();
			this.btnSymbolSelectMode = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnCalcMode
			// 
			this.btnCalcMode.BackColor = System.Drawing.SystemColors.HighlightText;
			this.btnCalcMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCalcMode.Image = ((System.Drawing.Image)(resources.GetObject("btnCalcMode.Image")));
			this.btnCalcMode.Location = new System.Drawing.Point(8, 0);
			this.btnCalcMode.Name = "btnCalcMode";
			this.btnCalcMode.Size = new System.Drawing.Size(48, 32);
			this.btnCalcMode.TabIndex = 0;
			this.btnCalcMode.TabStop = false;
			this.btnCalcMode.Click += new EventHandler(this.btnCalcMode_Click);
			// 
			// btnSymbolSelectMode
			// 
			this.btnSymbolSelectMode.Image = ((System.Drawing.Image)(resources.GetObject("btnSymbolSelectMode.Image")));
			this.btnSymbolSelectMode.Location = new System.Drawing.Point(56, 0);
			this.btnSymbolSelectMode.Name = "btnSymbolSelectMode";
			this.btnSymbolSelectMode.Size = new System.Drawing.Size(48, 32);
			this.btnSymbolSelectMode.TabIndex = 1;
			this.btnSymbolSelectMode.Click += new EventHandler(this.btnSymbolSelectMode_Click);
			// 
			// FunctionSelector
			// 
			this.Controls.Add(this.btnSymbolSelectMode);
			this.Controls.Add(this.btnCalcMode);
			this.Name = "FunctionSelector";
			this.Size = new System.Drawing.Size(248, 32);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCalcMode_Click(object sender, System.EventArgs e)
		{
			// Read before the assignment, because the setter changes the field, and afterwards the
			// handler could not tell whether the click changed anything.
			FunctionMode oldMode = Mode;
			Mode = FunctionMode.CalcMode;

			if( FunctionMode.CalcMode != oldMode )
			{
				// モード変更の通知
				if( null != ModeChanged )
					ModeChanged( sender, e );
			}
		}

		private void btnSymbolSelectMode_Click(object sender, System.EventArgs e)
		{
			FunctionMode oldMode = Mode;
			Mode = FunctionMode.SymbolSelectMode;

			if( FunctionMode.SymbolSelectMode != oldMode )
			{
				// モード変更の通知
				if( null != ModeChanged )
					ModeChanged( sender, e );
			}
		}

		public FunctionMode Mode
		{
			get
			{
				return m_dialog_function_mode;
			}
			set
			{
				// The field starts as CalcMode and this early return skips restyling, so the
				// CalcMode look set in InitializeComponent must match it.
				if( m_dialog_function_mode == value )
					return;

				m_dialog_function_mode = value;

				if( FunctionMode.CalcMode == m_dialog_function_mode )
				{
					this.btnCalcMode.BackColor			= SystemColors.HighlightText;
					this.btnCalcMode.FlatStyle			= FlatStyle.Flat;
					this.btnCalcMode.TabStop			= false;

					this.btnSymbolSelectMode.BackColor	= SystemColors.Control;
					this.btnSymbolSelectMode.FlatStyle	= FlatStyle.Standard;
					this.btnSymbolSelectMode.TabStop	= true;
					// Focus goes to the other button, which is now the only one in the tab order.
					this.btnSymbolSelectMode.Focus( );
				}
				else if( FunctionMode.SymbolSelectMode == m_dialog_function_mode )
				{
					this.btnCalcMode.BackColor			= SystemColors.Control;
					this.btnCalcMode.FlatStyle			= FlatStyle.Standard;
					this.btnCalcMode.TabStop			= true;
					this.btnCalcMode.Focus( );

					this.btnSymbolSelectMode.BackColor	= SystemColors.HighlightText;
					this.btnSymbolSelectMode.FlatStyle	= FlatStyle.Flat;
					this.btnSymbolSelectMode.TabStop	= false;
				}
			}
		}
	}
}
