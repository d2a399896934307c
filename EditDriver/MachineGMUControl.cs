/*
 * Shows a driver settings panel with one label, where every property of the label and of the panel
 * is loaded from the class's resource file; once the designer code has built the controls, the
 * constructor sets the inherited Group key to "guimachinegmu".
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// MachineGMUControl の概要の説明です。
	/// </summary>
	public class MachineGMUControl : DriverControl
	{
		private System.Windows.Forms.Label lbComment;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MachineGMUControl()
		{
			// この呼び出しは、デザイナ サポートに必要です。
			InitializeComponent();
			Group = "guimachinegmu";
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on the explicit disposal path, not from a
			// finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineGMUControl));
			this.lbComment = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbComment
			// 
			this.lbComment.AccessibleDescription = ((string)(resources.GetObject("lbComment.AccessibleDescription")));
			this.lbComment.AccessibleName = ((string)(resources.GetObject("lbComment.AccessibleName")));
			this.lbComment.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbComment.Anchor")));
			this.lbComment.AutoSize = ((bool)(resources.GetObject("lbComment.AutoSize")));
			this.lbComment.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbComment.Dock")));
			this.lbComment.Enabled = ((bool)(resources.GetObject("lbComment.Enabled")));
			this.lbComment.Font = ((System.Drawing.Font)(resources.GetObject("lbComment.Font")));
			this.lbComment.Image = ((System.Drawing.Image)(resources.GetObject("lbComment.Image")));
			this.lbComment.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbComment.ImageAlign")));
			this.lbComment.ImageIndex = ((int)(resources.GetObject("lbComment.ImageIndex")));
			this.lbComment.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbComment.ImeMode")));
			this.lbComment.Location = ((System.Drawing.Point)(resources.GetObject("lbComment.Location")));
			this.lbComment.Name = "lbComment";
			this.lbComment.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbComment.RightToLeft")));
			this.lbComment.Size = ((System.Drawing.Size)(resources.GetObject("lbComment.Size")));
			this.lbComment.TabIndex = ((int)(resources.GetObject("lbComment.TabIndex")));
			this.lbComment.Text = resources.GetString("lbComment.Text");
			this.lbComment.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbComment.TextAlign")));
			this.lbComment.Visible = ((bool)(resources.GetObject("lbComment.Visible")));
			// 
			// MachineGMUControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lbComment});
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MachineGMUControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
