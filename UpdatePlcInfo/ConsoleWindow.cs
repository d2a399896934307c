/*
 * A fixed-border dialog that shows a caption and a read-only message with one button that closes
 * it. SetResource must be called before the form loads, because the Load handler copies the stored
 * caption and message into the window title and text box.
 */
using System;

namespace UpdatePlcInfo
{
  public class ConsoleWindow : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.TextBox txtMessage;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.TextBox txtDummy;

    private System.ComponentModel.Container components;

    private string _caption;
    private string _message;

    public ConsoleWindow()
    {
      //
      // WinForm デザイナ サポートに必要です。
      //
      InitializeComponent();
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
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

    #region Windows フォーム デザイナで生成されたコード
    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsoleWindow));
      this.panel1 = new System.Windows.Forms.Panel();
      this.txtMessage = new System.Windows.Forms.TextBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.txtDummy = new System.Windows.Forms.TextBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.txtMessage);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // txtMessage
      // 
      resources.ApplyResources(this.txtMessage, "txtMessage");
      this.txtMessage.Name = "txtMessage";
      this.txtMessage.ReadOnly = true;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.txtDummy);
      this.panel2.Controls.Add(this.btnOk);
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Name = "panel2";
      // 
      // txtDummy
      // 
      resources.ApplyResources(this.txtDummy, "txtDummy");
      this.txtDummy.Name = "txtDummy";
      this.txtDummy.TabStop = false;
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnOk.Name = "btnOk";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // ConsoleWindow
      // 
      this.AcceptButton = this.btnOk;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.btnOk;
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.panel2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConsoleWindow";
      this.Load += new System.EventHandler(this.ConsoleWindow_Load);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    public void SetResource( string caption, string message )
    {
      _caption = caption;
      _message = message;
    }

    private void btnOk_Click( object sender, EventArgs e )
    {
      Close();
    }

    private void ConsoleWindow_Load( object sender, EventArgs e )
    {
      // The size at load becomes the minimum, so the dialog can be enlarged but not shrunk below
      // it.
      this.MinimumSize = new System.Drawing.Size( this.Width, this.Height );

      // Gives the read-only message box the background colour of the dummy text box.
      this.txtMessage.BackColor = txtDummy.BackColor;

      this.Text = _caption;
      this.txtMessage.Text = _message;
      // Clears any selection and puts focus on the button, which is both accept and cancel button,
      // so Enter or Esc closes.
      this.txtMessage.SelectionLength = 0;
      this.btnOk.Focus();
    }
  }
}
